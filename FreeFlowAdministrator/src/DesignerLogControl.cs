/*
 * Binds a designer log to a grid and offers four actions on it: refresh, copy, delete the selected
 * rows and delete entries past 30 days. The same action list drives the control's own side panel
 * and is exposed through ActionList. A host can hide the panel through ActionsVisible and show the
 * actions itself. RefreshLog and DeleteOld cast the grid's data source back to DesignerLog, so
 * LoadDesignerLog must have run before any action is used.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of designer log entries. Hosts that show their own actions hide this control's
	/// actions and add ActionList to theirs.
	/// </summary>
	public class DesignerLogControl : FreeFlowAdministrator.AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid designerLogGrid;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		private UIActionList actions;

		public DesignerLogControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			actions = new UIActionList();
			actions.Add("Refresh", "Refresh the designer log", new ActionExecuteDelegate(RefreshLog));
			actions.Add("Copy to clipboard", "Copy the designer log to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			actions.Add("Delete selected entries", "Delete the selected designer log entries", new ActionExecuteDelegate(DeleteEntries));
			actions.Add("Delete old entries", "Delete any designer log entries over 30 days old", new ActionExecuteDelegate(DeleteOld));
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
			this.components = new System.ComponentModel.Container();
			this.designerLogGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.designerLogGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// designerLogGrid
			// 
			this.designerLogGrid.DataMember = "";
			this.designerLogGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.designerLogGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.designerLogGrid.Location = new System.Drawing.Point(0, 0);
			this.designerLogGrid.Name = "designerLogGrid";
			this.designerLogGrid.Size = new System.Drawing.Size(402, 448);
			this.designerLogGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(402, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 448);
			this.uiActionsControl.TabIndex = 1;
			// 
			// DesignerLogControl
			// 
			this.Controls.Add(this.designerLogGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "DesignerLogControl";
			this.Size = new System.Drawing.Size(552, 448);
			((System.ComponentModel.ISupportInitialize)(this.designerLogGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The actions of this log, for a host that shows them in its own action panel.
		/// </summary>
		public UIActionList ActionList
		{
			get { return actions; }
		}

		public bool ActionsVisible
		{
			get { return uiActionsControl.Visible; }
			set { uiActionsControl.Visible = value; }
		}

		public void LoadDesignerLog(DesignerLog log)
		{
			// Clearing the source first makes the grid rebind even when the same log object is
			// loaded again.
			designerLogGrid.DataSource = null;
			designerLogGrid.DataSource = log;

			// Columns are rebuilt after binding. The two-argument calls map a property to a
			// shorter header; for example, DetectedByMethod appears as Method.
			designerLogGrid.ClearColumns();
			designerLogGrid.AddColumn("Time");
			designerLogGrid.AddColumn("UserName", "User");
			designerLogGrid.AddColumn("Description");
			designerLogGrid.AddColumn("Details");
			designerLogGrid.AddColumn("DetectedByClass", "Class");
			designerLogGrid.AddColumn("DetectedByMethod", "Method");
			designerLogGrid.AutosizeColumns();
		}

		private string RefreshLog()
		{
			((DesignerLog)designerLogGrid.DataSource).Refresh();
			designerLogGrid.RefreshGrid();
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			designerLogGrid.CopyToClipboard();
			return null;
		}

		private string DeleteEntries()
		{
			if (MessageBox.Show("Delete the selected entries?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					// The delete runs inside the CursorHandler scope, which ends even if the
					// delete throws; in that case OnRefreshRequired is skipped.
					designerLogGrid.DeleteSelected();
					OnRefreshRequired();
				}
			}
			return null;
		}

		private string DeleteOld()
		{
			using (new CursorHandler())
			{
				int deleted = ((DesignerLog)designerLogGrid.DataSource).DeleteEntriesOlderThan(30);
				// The current row is cleared before redrawing because it may have been among the
				// removed entries. The count is returned as text, so 12 becomes "12 entries
				// deleted".
				designerLogGrid.ClearCurrentRow();
				designerLogGrid.RefreshGrid();
				OnRefreshRequired();
				return deleted.ToString() + " entries deleted";
			}
		}
	}
}
