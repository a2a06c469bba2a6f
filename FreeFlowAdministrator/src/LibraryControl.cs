/*
 * Shows one library's name, last-published value and version count, and offers a Delete action
 * that asks for confirmation first. LoadLibrary must run before Delete, because it stores the
 * library that DeleteLibrary removes.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Details of one library, with a Delete action.
	/// </summary>
	public class LibraryControl : AdminUserControl
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Despite their Label names, the three value fields are borderless read-only TextBoxes, so
		/// their text can be selected and copied.
		/// </summary>
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox lastPublishedLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox versionsLabel;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		/// <summary>
		/// InitializeComponent never assigns this field, so Dispose finds it null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Library library;

		public LibraryControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Delete", "Delete this library and all its versions", new ActionExecuteDelegate(DeleteLibrary));
			uiActionsControl.Actions = actions;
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lastPublishedLabel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.versionsLabel = new System.Windows.Forms.TextBox();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.nameLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nameLabel.Location = new System.Drawing.Point(128, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.ReadOnly = true;
			this.nameLabel.Size = new System.Drawing.Size(296, 13);
			this.nameLabel.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Last published:";
			// 
			// lastPublishedLabel
			// 
			this.lastPublishedLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lastPublishedLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lastPublishedLabel.Location = new System.Drawing.Point(128, 28);
			this.lastPublishedLabel.Name = "lastPublishedLabel";
			this.lastPublishedLabel.ReadOnly = true;
			this.lastPublishedLabel.Size = new System.Drawing.Size(296, 13);
			this.lastPublishedLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Versions:";
			// 
			// versionsLabel
			// 
			this.versionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.versionsLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.versionsLabel.Location = new System.Drawing.Point(128, 48);
			this.versionsLabel.Name = "versionsLabel";
			this.versionsLabel.ReadOnly = true;
			this.versionsLabel.Size = new System.Drawing.Size(296, 13);
			this.versionsLabel.TabIndex = 5;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(442, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 424);
			this.uiActionsControl.TabIndex = 6;
			// 
			// LibraryControl
			// 
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lastPublishedLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.versionsLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "LibraryControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadLibrary(Library library)
		{
			this.library = library;

			nameLabel.Text = library.Name;
			lastPublishedLabel.Text = library.LastPublished.ToString();
			// Shows the number of versions, for example "3", not the versions themselves.
			versionsLabel.Text = library.Versions.Count.ToString();
		}

		private string DeleteLibrary()
		{
			if (MessageBox.Show("Delete this library?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					library.Delete();
				}
				// Reached only when the user answered Yes and Delete returned without throwing.
				// Answering No leaves the library in place and also returns null.
				OnItemDeleted();
			}
			return null;
		}
	}
}
