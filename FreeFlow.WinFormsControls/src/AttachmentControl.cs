/*
 * Shows an attachment field's value as a list of file names, one entry per ';'-separated part, and
 * writes the list back as a ';'-joined value. Fill replaces the list from the field, the Add
 * button appends a picked file, and FillField rebuilds the value from the list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// The names of an attachment field's files (its value, one name after another, ';' between)
	/// with an Add button that picks a file; ReadOnly hides the button.
	/// </summary>
	public class AttachmentControl : UserControl, IFillable
	{
		private const char Separator = ';';
		private ListBox fileList;
		private Button addButton;

		public AttachmentControl()
		{
			fileList = new ListBox();
			fileList.Dock = DockStyle.Fill;
			// Lets the list fill the exact docked height instead of snapping to a whole number of
			// items.
			fileList.IntegralHeight = false;
			addButton = new Button();
			addButton.Text = "Add...";
			addButton.Dock = DockStyle.Right;
			addButton.Width = 64;
			addButton.Click += new EventHandler(addButton_Click);
			Controls.Add(fileList);
			Controls.Add(addButton);
		}

		public bool ReadOnly
		{
			get { return !addButton.Visible; }
			set { addButton.Visible = !value; }
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// Only the file name is listed, without its folder.
					fileList.Items.Add(Path.GetFileName(dialog.FileName));
				}
			}
		}

		public void Render(Field field)
		{
		}

		public void Fill(Field field)
		{
			if (field != null)
			{
				fileList.Items.Clear();
				// An empty value leaves the list empty instead of holding one blank entry.
				if (!String.IsNullOrEmpty(field.Value))
					fileList.Items.AddRange(field.Value.Split(Separator));
			}
		}

		public void FillField(Field field)
		{
			if (field != null)
			{
				string[] names = new string[fileList.Items.Count];
				fileList.Items.CopyTo(names, 0);
				field.Value = String.Join(Separator.ToString(), names);
			}
		}
	}
}
