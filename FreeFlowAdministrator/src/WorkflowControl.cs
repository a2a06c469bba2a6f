/*
 * Shows a workflow's name and GUID above a grid of its versions, with a Delete action.
 * LoadWorkflow stores the Workflow, fills the two labels and binds the grid to workflow.Versions,
 * showing Version and Published columns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// A workflow's name, GUID and versions, with an action to delete it.
	/// </summary>
	public class WorkflowControl : AdminUserControl
	{
		private System.Windows.Forms.Panel detailsPanel;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label guidLabel;
		private ExtendedDataGrid versionsGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Null until LoadWorkflow runs. DeleteWorkflow uses it.
		/// </summary>
		private Workflow workflow;

		public WorkflowControl()
		{
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Delete", "Delete this workflow and its versions", new ActionExecuteDelegate(DeleteWorkflow));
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
			this.detailsPanel = new System.Windows.Forms.Panel();
			this.nameLabel = new System.Windows.Forms.Label();
			this.guidLabel = new System.Windows.Forms.Label();
			this.versionsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.versionsGrid)).BeginInit();
			this.detailsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// detailsPanel
			// 
			this.detailsPanel.Controls.Add(this.guidLabel);
			this.detailsPanel.Controls.Add(this.nameLabel);
			this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.detailsPanel.Name = "detailsPanel";
			this.detailsPanel.Size = new System.Drawing.Size(474, 48);
			this.detailsPanel.TabIndex = 0;
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(8, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(456, 16);
			// 
			// guidLabel
			// 
			this.guidLabel.Location = new System.Drawing.Point(8, 26);
			this.guidLabel.Name = "guidLabel";
			this.guidLabel.Size = new System.Drawing.Size(456, 16);
			// 
			// versionsGrid
			// 
			this.versionsGrid.AllowNavigation = false;
			this.versionsGrid.CaptionVisible = false;
			this.versionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.versionsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.versionsGrid.Name = "versionsGrid";
			this.versionsGrid.TabIndex = 1;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(474, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 2;
			// 
			// WorkflowControl
			// 
			this.Controls.Add(this.versionsGrid);
			this.Controls.Add(this.detailsPanel);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "WorkflowControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.versionsGrid)).EndInit();
			this.detailsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadWorkflow(Workflow workflow)
		{
			this.workflow = workflow;
			nameLabel.Text = workflow.Name;
			guidLabel.Text = workflow.Guid.ToString();
			versionsGrid.DataSource = workflow.Versions;
			versionsGrid.ClearColumns();
			versionsGrid.AddColumn("Version");
			versionsGrid.AddColumn("PublishedTime", "Published");
			versionsGrid.AutosizeColumns();
		}

		private string DeleteWorkflow()
		{
			// Only Yes deletes. No leaves the workflow and its versions untouched.
			if (MessageBox.Show("Delete this workflow?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					workflow.Delete();
				}
				OnItemDeleted();
				// The control disposes itself only after OnItemDeleted has been raised, so
				// handlers still see a live control. It must not be used once this method returns.
				Dispose();
			}
			return null;
		}
	}
}
