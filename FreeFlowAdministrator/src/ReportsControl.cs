/*
 * Lists a report collection in a grid that shows only the Name and Description columns, with an
 * action that copies the grid's contents to the clipboard. LoadReports can be called again with
 * new data, because it rebinds the grid and rebuilds the columns each time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of the reports by name and description; each report runs from its own node.
	/// </summary>
	public class ReportsControl : AdminUserControl
	{
		private ExtendedDataGrid reportsGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		public ReportsControl()
		{
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Copy to clipboard", "Copy the list of reports to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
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
			this.reportsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.reportsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// reportsGrid
			// 
			this.reportsGrid.AllowNavigation = false;
			this.reportsGrid.CaptionVisible = false;
			this.reportsGrid.DataMember = "";
			this.reportsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.reportsGrid.Location = new System.Drawing.Point(0, 0);
			this.reportsGrid.Name = "reportsGrid";
			this.reportsGrid.Size = new System.Drawing.Size(474, 400);
			this.reportsGrid.TabIndex = 0;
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
			// ReportsControl
			// 
			this.Controls.Add(this.reportsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "ReportsControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.reportsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadReports(ReportCollection reports)
		{
			// Clearing the source first makes the grid rebind even when the same collection is
			// passed again, so refreshed contents appear.
			reportsGrid.DataSource = null;
			reportsGrid.DataSource = reports;
			reportsGrid.ClearColumns();
			reportsGrid.AddColumn("Name");
			reportsGrid.AddColumn("Description");
			reportsGrid.AutosizeColumns();
		}

		private string CopyToClipboard()
		{
			reportsGrid.CopyToClipboard();
			return null;
		}
	}
}
