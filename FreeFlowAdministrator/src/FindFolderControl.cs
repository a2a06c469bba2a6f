/*
 * Looks up a single folder on the server from the ID typed in the text box. If it exists, it opens
 * in a new FolderForm; if not, a message is returned. The "Find folder" action and the Enter key
 * both run FindFolder, and the Enter key hands its result to the actions control as feedback.
 * LoadServer must be called before either, because the server field is used without a check.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Finds a folder of the server by its ID and opens it in a folder window.
	/// </summary>
	public class FindFolderControl : AdminUserControl
	{
		private System.Windows.Forms.Label folderIdLabel;
		private System.Windows.Forms.TextBox folderIdTextBox;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		private Server server;

		public FindFolderControl()
		{
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Find folder", "Open the folder with this ID", new ActionExecuteDelegate(FindFolder));
			uiActionsControl.Actions = actions;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.folderIdLabel = new System.Windows.Forms.Label();
			this.folderIdTextBox = new System.Windows.Forms.TextBox();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			this.SuspendLayout();
			// 
			// folderIdLabel
			// 
			this.folderIdLabel.Location = new System.Drawing.Point(8, 12);
			this.folderIdLabel.Name = "folderIdLabel";
			this.folderIdLabel.Size = new System.Drawing.Size(64, 16);
			this.folderIdLabel.Text = "Folder ID:";
			// 
			// folderIdTextBox
			// 
			this.folderIdTextBox.Location = new System.Drawing.Point(80, 8);
			this.folderIdTextBox.Name = "folderIdTextBox";
			this.folderIdTextBox.Size = new System.Drawing.Size(240, 20);
			this.folderIdTextBox.TabIndex = 0;
			this.folderIdTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.folderIdTextBox_KeyDown);
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(474, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 1;
			// 
			// FindFolderControl
			// 
			this.Controls.Add(this.folderIdLabel);
			this.Controls.Add(this.folderIdTextBox);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "FindFolderControl";
			this.Size = new System.Drawing.Size(624, 400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadServer(Server server)
		{
			this.server = server;
		}

		private string FindFolder()
		{
			Folder folder;
			using (new CursorHandler())
			{
				// The typed text is trimmed before the lookup, so "  42 " is looked up as "42".
				folder = server.GetFolder(folderIdTextBox.Text.Trim());
			}
			// For the input above, a null result gives "There is no folder with ID '42'". Opening
			// the form returns null.
			if (folder == null)
			{
				return "There is no folder with ID '" + folderIdTextBox.Text.Trim() + "'";
			}
			FolderForm folderForm = new FolderForm();
			folderForm.LoadFolder(folder);
			folderForm.Show();
			return null;
		}

		private void folderIdTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				uiActionsControl.SetFeedback(FindFolder());
			}
		}
	}
}
