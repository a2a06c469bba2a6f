using System;
using System.Drawing;
using System.Windows.Forms;

namespace FreeFlow.WinFormsControls.HelperClasses
{
	/// <summary>
	/// A small dialog asking for one line of text.
	/// </summary>
	public class InputBox
	{
		private InputBox() {}

		/// <summary>
		/// Returns the text entered, or null when the box is cancelled.
		/// </summary>
		public static string ShowInputBox(string prompt, string defaultValue, bool password)
		{
			return ShowInputBox(prompt, defaultValue, password, true);
		}

		/// <summary>
		/// As above; without a Cancel button the box only shows the value (OK returns it).
		/// </summary>
		public static string ShowInputBox(string prompt, string defaultValue, bool password, bool showCancel)
		{
			using (Form form = new Form())
			{
				Label label = new Label();
				TextBox textBox = new TextBox();
				Button okButton = new Button();
				Button cancelButton = new Button();

				form.Text = prompt;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.ShowInTaskbar = false;
				form.ClientSize = new Size(320, 96);

				label.Text = prompt;
				label.SetBounds(8, 8, 304, 16);
				textBox.Text = defaultValue;
				textBox.SetBounds(8, 28, 304, 20);
				if (password)
					textBox.PasswordChar = '*';

				okButton.Text = "OK";
				okButton.DialogResult = DialogResult.OK;
				okButton.SetBounds(156, 62, 75, 23);
				cancelButton.Text = "Cancel";
				cancelButton.DialogResult = DialogResult.Cancel;
				cancelButton.SetBounds(237, 62, 75, 23);
				cancelButton.Visible = showCancel;
				if (!showCancel)
					okButton.Left = cancelButton.Left;

				form.Controls.AddRange(new Control[] {label, textBox, okButton, cancelButton});
				form.AcceptButton = okButton;
				form.CancelButton = showCancel ? cancelButton : okButton;

				if (form.ShowDialog() == DialogResult.OK)
					return textBox.Text;
				return null;
			}
		}
	}
}
