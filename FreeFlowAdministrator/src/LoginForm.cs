/*
 * OK is the accept button, so pressing Enter runs the same connect as clicking OK. Success sets
 * DialogResult to OK. The cancel button carries DialogResult.Cancel and is the form's
 * CancelButton, so Escape also ends the dialog with Cancel.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Asks for the data source name, user and password and connects the server. A failed
	/// connect shows its message and leaves the dialog open for another try.
	/// </summary>
	public class LoginForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label dsnLabel;
		private System.Windows.Forms.TextBox dsnTextBox;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.TextBox userTextBox;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// InitializeComponent never assigns this field, so Dispose finds it null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Server server;

		public LoginForm(Server server)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this.server = server;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.dsnLabel = new System.Windows.Forms.Label();
			this.dsnTextBox = new System.Windows.Forms.TextBox();
			this.userLabel = new System.Windows.Forms.Label();
			this.userTextBox = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dsnLabel
			// 
			this.dsnLabel.Location = new System.Drawing.Point(12, 15);
			this.dsnLabel.Name = "dsnLabel";
			this.dsnLabel.Size = new System.Drawing.Size(110, 16);
			this.dsnLabel.Text = "Data source name:";
			// 
			// dsnTextBox
			// 
			this.dsnTextBox.Location = new System.Drawing.Point(125, 12);
			this.dsnTextBox.Name = "dsnTextBox";
			this.dsnTextBox.Size = new System.Drawing.Size(180, 20);
			this.dsnTextBox.TabIndex = 0;
			// 
			// userLabel
			// 
			this.userLabel.Location = new System.Drawing.Point(12, 43);
			this.userLabel.Name = "userLabel";
			this.userLabel.Size = new System.Drawing.Size(110, 16);
			this.userLabel.Text = "User:";
			// 
			// userTextBox
			// 
			this.userTextBox.Location = new System.Drawing.Point(125, 40);
			this.userTextBox.Name = "userTextBox";
			this.userTextBox.Size = new System.Drawing.Size(180, 20);
			this.userTextBox.TabIndex = 1;
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(12, 71);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(110, 16);
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(125, 68);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(180, 20);
			this.passwordTextBox.TabIndex = 2;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(149, 102);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(230, 102);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			// 
			// LoginForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(320, 137);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.dsnLabel, this.dsnTextBox, this.userLabel, this.userTextBox,
				this.passwordLabel, this.passwordTextBox, this.okButton, this.cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Log in to the FreeFlow server";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (new CursorHandler())
				{
					// Connect takes the user and password before the data source name, the reverse
					// of the form's top-to-bottom order.
					server.Connect(userTextBox.Text, passwordTextBox.Text, dsnTextBox.Text);
				}
				DialogResult = DialogResult.OK;
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, "Log in failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Focus moves to the password box so the next try can start there. The other
				// fields keep their text.
				passwordTextBox.Focus();
			}
		}
	}
}
