/*
 * Shows one designer log entry in read-only text boxes and offers a Delete action for it.
 * LoadEntry keeps the entry it displays, and DeleteEntry deletes that same entry after
 * confirmation, then raises OnItemDeleted.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Details of one designer log entry, with a Delete action.
	/// </summary>
	public class DesignerLogEntryControl : FreeFlowAdministrator.AdminUserControl
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Borderless read-only text boxes look like labels but still let the user select and copy
		/// the values.
		/// </summary>
		private System.Windows.Forms.TextBox timeLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox userLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox sourceLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox descriptionLabel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox detectedByLabel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox detailsTextBox;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This is null until LoadEntry runs, and DeleteEntry uses it without a check, so the
		/// action needs a loaded entry.
		/// </summary>
		private DesignerLogEntry entry;

		public DesignerLogEntryControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Delete", "Delete this entry from the designer log", new ActionExecuteDelegate(DeleteEntry));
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
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.timeLabel = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.userLabel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.sourceLabel = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.descriptionLabel = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.detectedByLabel = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.detailsTextBox = new System.Windows.Forms.TextBox();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Time:";
			// 
			// timeLabel
			// 
			this.timeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.timeLabel.Location = new System.Drawing.Point(96, 8);
			this.timeLabel.Name = "timeLabel";
			this.timeLabel.ReadOnly = true;
			this.timeLabel.Size = new System.Drawing.Size(300, 13);
			this.timeLabel.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "User:";
			// 
			// userLabel
			// 
			this.userLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.userLabel.Location = new System.Drawing.Point(96, 28);
			this.userLabel.Name = "userLabel";
			this.userLabel.ReadOnly = true;
			this.userLabel.Size = new System.Drawing.Size(300, 13);
			this.userLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Source:";
			// 
			// sourceLabel
			// 
			this.sourceLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.sourceLabel.Location = new System.Drawing.Point(96, 48);
			this.sourceLabel.Name = "sourceLabel";
			this.sourceLabel.ReadOnly = true;
			this.sourceLabel.Size = new System.Drawing.Size(300, 13);
			this.sourceLabel.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Description:";
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionLabel.Location = new System.Drawing.Point(96, 68);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.ReadOnly = true;
			this.descriptionLabel.Size = new System.Drawing.Size(300, 13);
			this.descriptionLabel.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Detected by:";
			// 
			// detectedByLabel
			// 
			this.detectedByLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.detectedByLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.detectedByLabel.Location = new System.Drawing.Point(96, 88);
			this.detectedByLabel.Name = "detectedByLabel";
			this.detectedByLabel.ReadOnly = true;
			this.detectedByLabel.Size = new System.Drawing.Size(300, 13);
			this.detectedByLabel.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Details:";
			// 
			// detailsTextBox
			// 
			this.detailsTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.detailsTextBox.Location = new System.Drawing.Point(8, 128);
			this.detailsTextBox.Multiline = true;
			this.detailsTextBox.Name = "detailsTextBox";
			this.detailsTextBox.ReadOnly = true;
			this.detailsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.detailsTextBox.Size = new System.Drawing.Size(388, 264);
			this.detailsTextBox.TabIndex = 11;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(402, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 12;
			// 
			// DesignerLogEntryControl
			// 
			this.Controls.Add(this.detailsTextBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.detectedByLabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.sourceLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.userLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.timeLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "DesignerLogEntryControl";
			this.Size = new System.Drawing.Size(552, 400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadEntry(DesignerLogEntry entry)
		{
			this.entry = entry;

			// Time is formatted by ToString using the current culture.
			timeLabel.Text = entry.Time.ToString();
			userLabel.Text = entry.UserName;
			sourceLabel.Text = entry.Source;
			descriptionLabel.Text = entry.Description;
			// Class and method are joined with a dot; for example, Parser and Run give Parser.Run.
			detectedByLabel.Text = entry.DetectedByClass + "." + entry.DetectedByMethod;
			detailsTextBox.Text = entry.Details;
		}

		private string DeleteEntry()
		{
			// If the user answers No, nothing is deleted and no event is raised.
			if (MessageBox.Show("Delete this entry?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					entry.Delete();
				}
				// This is raised after the CursorHandler scope ends, and only if Delete returned
				// without throwing.
				OnItemDeleted();
			}
			return null;
		}
	}
}
