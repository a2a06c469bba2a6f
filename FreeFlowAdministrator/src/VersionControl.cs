/*
 * Shows the details of one procedure or library version in read-only fields, with Save and Delete
 * actions. LoadVersion stores the Version and fills the eight fields. The Save action passes that
 * stored version to the static SaveVersion, which can also be called without a control. Delete
 * asks for confirmation, removes the version from the database and then raises OnItemDeleted.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Details of one procedure or library version, with Save and Delete actions.
	/// </summary>
	public class VersionControl : AdminUserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox versionLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox publishedLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox ownerLabel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox descriptionLabel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox typeLabel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox engineVersionLabel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox sizeLabel;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null until LoadVersion runs. Both actions use it.
		/// </summary>
		private FreeFlow.Administration.Version version;

		public VersionControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Save...", "Save this version to a file", new ActionExecuteDelegate(Save));
			actions.Add("Delete", "Delete this version from the database", new ActionExecuteDelegate(DeleteVersion));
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
			this.versionLabel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.publishedLabel = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.ownerLabel = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.descriptionLabel = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.typeLabel = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.engineVersionLabel = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.sizeLabel = new System.Windows.Forms.TextBox();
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
			this.label2.Text = "Version:";
			// 
			// versionLabel
			// 
			this.versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.versionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.versionLabel.Location = new System.Drawing.Point(128, 28);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.ReadOnly = true;
			this.versionLabel.Size = new System.Drawing.Size(296, 13);
			this.versionLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Published:";
			// 
			// publishedLabel
			// 
			this.publishedLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.publishedLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.publishedLabel.Location = new System.Drawing.Point(128, 48);
			this.publishedLabel.Name = "publishedLabel";
			this.publishedLabel.ReadOnly = true;
			this.publishedLabel.Size = new System.Drawing.Size(296, 13);
			this.publishedLabel.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Owner:";
			// 
			// ownerLabel
			// 
			this.ownerLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ownerLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ownerLabel.Location = new System.Drawing.Point(128, 68);
			this.ownerLabel.Name = "ownerLabel";
			this.ownerLabel.ReadOnly = true;
			this.ownerLabel.Size = new System.Drawing.Size(296, 13);
			this.ownerLabel.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Description:";
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionLabel.Location = new System.Drawing.Point(128, 88);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.ReadOnly = true;
			this.descriptionLabel.Size = new System.Drawing.Size(296, 13);
			this.descriptionLabel.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 108);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "File type:";
			// 
			// typeLabel
			// 
			this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.typeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.typeLabel.Location = new System.Drawing.Point(128, 108);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.ReadOnly = true;
			this.typeLabel.Size = new System.Drawing.Size(296, 13);
			this.typeLabel.TabIndex = 11;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Engine version:";
			// 
			// engineVersionLabel
			// 
			this.engineVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.engineVersionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.engineVersionLabel.Location = new System.Drawing.Point(128, 128);
			this.engineVersionLabel.Name = "engineVersionLabel";
			this.engineVersionLabel.ReadOnly = true;
			this.engineVersionLabel.Size = new System.Drawing.Size(296, 13);
			this.engineVersionLabel.TabIndex = 13;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 148);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 14;
			this.label8.Text = "Size (in bytes):";
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.sizeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.sizeLabel.Location = new System.Drawing.Point(128, 148);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.ReadOnly = true;
			this.sizeLabel.Size = new System.Drawing.Size(296, 13);
			this.sizeLabel.TabIndex = 15;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(442, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 424);
			this.uiActionsControl.TabIndex = 16;
			// 
			// VersionControl
			// 
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.publishedLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ownerLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.typeLabel);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.engineVersionLabel);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "VersionControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Each call replaces the stored version and overwrites all eight fields.
		/// </summary>
		public virtual void LoadVersion(FreeFlow.Administration.Version version)
		{
			this.version = version;

			nameLabel.Text = version.Name;
			versionLabel.Text = version.VersionNumber.ToString();
			publishedLabel.Text = version.PublishedTime.ToString();
			ownerLabel.Text = version.Owner;
			descriptionLabel.Text = version.Description;
			typeLabel.Text = version.Type;
			engineVersionLabel.Text = version.EworkVersion;
			sizeLabel.Text = version.Size.ToString();
		}

		/// <summary>
		/// Asks for a file name, suggesting name, version number and type (e.g. "Main3.xep"), and
		/// saves the version there.
		/// </summary>
		public static void SaveVersion(FreeFlow.Administration.Version version)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				// Name, version number and type are joined with nothing between name and number,
				// so "Lib", 12 and "dll" give "Lib12.dll".
				dlg.FileName = version.Name + version.VersionNumber + "." + version.Type;
				// For type "dll" the filter reads "dll files|*.dll|All files|*.*", so matching
				// files are the first choice and all files the second.
				dlg.Filter = version.Type + " files|*." + version.Type + "|All files|*.*";
				// Only OK saves; a cancelled dialog writes nothing. The using block disposes the
				// dialog in either case.
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					using (new CursorHandler())
					{
						version.SaveToFile(dlg.FileName);
					}
				}
			}
		}

		private string Save()
		{
			SaveVersion(version);
			return null;
		}

		private string DeleteVersion()
		{
			// A No answer leaves the version in the database and raises nothing. OnItemDeleted
			// follows only a Delete that completed.
			if (MessageBox.Show("Delete this version?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					version.Delete();
				}
				OnItemDeleted();
			}
			return null;
		}
	}
}
