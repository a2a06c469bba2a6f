/*
 * Shows a workflow's published versions in a grid that fills the control, with a side panel on the
 * right holding a single action that copies the grid to the clipboard. LoadVersions binds a
 * collection and rebuilds the four columns on every call, so the control can be reloaded for
 * another workflow.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of a workflow's published versions.
	/// </summary>
	public class WorkflowVersionsControl : AdminUserControl
	{
		private ExtendedDataGrid versionsGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		public WorkflowVersionsControl()
		{
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Copy to clipboard", "Copy the list of versions to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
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
			this.versionsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.versionsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// versionsGrid
			// 
			this.versionsGrid.AllowNavigation = false;
			this.versionsGrid.CaptionVisible = false;
			this.versionsGrid.DataMember = "";
			this.versionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.versionsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.versionsGrid.Location = new System.Drawing.Point(0, 0);
			this.versionsGrid.Name = "versionsGrid";
			this.versionsGrid.Size = new System.Drawing.Size(474, 400);
			this.versionsGrid.TabIndex = 0;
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
			// WorkflowVersionsControl
			// 
			this.Controls.Add(this.versionsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "WorkflowVersionsControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.versionsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadVersions(WorkflowVersionCollection versions)
		{
			// The grid's source is cleared before the new collection is assigned, so the old
			// binding is dropped first.
			versionsGrid.DataSource = null;
			versionsGrid.DataSource = versions;
			// Columns are rebuilt after binding to map property names to captions, for example
			// PublishedTime is shown as Published.
			versionsGrid.ClearColumns();
			versionsGrid.AddColumn("Version");
			versionsGrid.AddColumn("PublishedTime", "Published");
			versionsGrid.AddColumn("FullyQualifiedTypeName", "Type");
			versionsGrid.AddColumn("FullyQualifiedAssemblyName", "Assembly");
			versionsGrid.AutosizeColumns();
		}

		private string CopyToClipboard()
		{
			versionsGrid.CopyToClipboard();
			return null;
		}
	}
}
