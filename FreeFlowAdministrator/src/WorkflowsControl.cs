/*
 * Grid of a workflow collection with Name and Guid columns and one Refresh action in the side
 * panel. LoadWorkflows stores and binds the collection and rebuilds the columns. RefreshWorkflows
 * reloads that stored collection, loads it again and then raises the refresh notification.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls;

namespace FreeFlowAdministrator
{
	public class WorkflowsControl : AdminUserControl
	{
		/// <summary>
		/// Null until LoadWorkflows runs; RefreshWorkflows depends on it.
		/// </summary>
		private FreeFlow.Administration.WorkflowCollection workflows;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private FreeFlowAdministrator.ExtendedDataGrid workflowsGrid;
		private UIActionsControl uiActionsControl;

		public WorkflowsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set up the custom actions
			UIActionList actions = new UIActionList();
			actions.Add("Refresh","Refreshes the list of workflows",new ActionExecuteDelegate(RefreshWorkflows));
			uiActionsControl.Actions = actions;
		}

		public void LoadWorkflows(FreeFlow.Administration.WorkflowCollection workflows)
		{
			this.workflows = workflows;
			// Clearing first makes the grid rebind even when RefreshWorkflows passes back the same
			// collection.
			workflowsGrid.DataSource = null;
			workflowsGrid.DataSource = workflows;

			// Clearing before adding keeps repeated loads from duplicating the two columns.
			workflowsGrid.ClearColumns();
			workflowsGrid.AddColumn("Name");
			workflowsGrid.AddColumn("Guid");
			workflowsGrid.AutosizeColumns();
		}
		private string RefreshWorkflows()
		{
			workflows.Refresh();
			LoadWorkflows(workflows);
			OnRefreshRequired();
			// Null means no feedback, so the actions panel keeps its alerts area hidden.
			return null;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.workflowsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.workflowsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// workflowsGrid
			// 
			this.workflowsGrid.AllowNavigation = false;
			this.workflowsGrid.CaptionVisible = false;
			this.workflowsGrid.DataMember = "";
			this.workflowsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workflowsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.workflowsGrid.Location = new System.Drawing.Point(0, 0);
			this.workflowsGrid.Name = "workflowsGrid";
			this.workflowsGrid.Size = new System.Drawing.Size(530, 475);
			this.workflowsGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(530, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 475);
			this.uiActionsControl.TabIndex = 1;
			// 
			// WorkflowsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.workflowsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "WorkflowsControl";
			this.Size = new System.Drawing.Size(680, 475);
			((System.ComponentModel.ISupportInitialize)(this.workflowsGrid)).EndInit();
			this.ResumeLayout(false);

		}

	}
}
