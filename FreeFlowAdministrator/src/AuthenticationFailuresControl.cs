/*
 * Shows a designer log of authentication failures in a grid, with a side panel of actions to
 * refresh it, copy it, delete selected entries or delete entries over 30 days old. LoadDesignerLog
 * must run before any action is used, because the refresh and delete-old actions cast the grid's
 * DataSource back to a DesignerLog and call it. Every action returns a string to the actions
 * panel: null, or for delete-old a count message. Both delete paths call OnRefreshRequired so the
 * hosting code can reload.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for AuthenticationFailuresControl.
	/// </summary>
	public class AuthenticationFailuresControl : FreeFlowAdministrator.AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid designerLogGrid;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
        private System.ComponentModel.IContainer components;

		public AuthenticationFailuresControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
	
			// Each action pairs a caption and a description with a handler; the handlers take no
			// arguments and return a string.
			UIActionList actions = new UIActionList();

			actions.Add("Refresh", "Refresh the authentication error list", new ActionExecuteDelegate(RefreshFailures));
			actions.Add("Copy to clipboard", "Copy the authentication error list to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			actions.Add("Delete selected entries", "Delete the selected authentication errors", new ActionExecuteDelegate(DeleteFailures));
			actions.Add("Delete old entries", "Delete any authentication errors over 30 days old", new ActionExecuteDelegate(DeleteOld));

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
            this.designerLogGrid.AllowNavigation = false;
            this.designerLogGrid.CaptionVisible = false;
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
            // AuthenticationFailuresControl
            // 
            this.Controls.Add(this.designerLogGrid);
            this.Controls.Add(this.uiActionsControl);
            this.Name = "AuthenticationFailuresControl";
            this.Size = new System.Drawing.Size(552, 448);
            ((System.ComponentModel.ISupportInitialize)(this.designerLogGrid)).EndInit();
            this.ResumeLayout(false);

        }

		public void LoadDesignerLog(DesignerLog log)
		{
			// The log becomes the grid's data source, then the columns are rebuilt to show chosen
			// fields of its entries, some under shorter headings.
			designerLogGrid.DataSource = log;

			// Clearing first stops a second call from stacking a new set of columns on the old
			// ones.
			designerLogGrid.ClearColumns();
			
			designerLogGrid.AddColumn("Time");
			designerLogGrid.AddColumn("UserName", "User");
			designerLogGrid.AddColumn("Description");
			designerLogGrid.AddColumn("Details");
			designerLogGrid.AddColumn("DetectedByClass", "Class");
			designerLogGrid.AddColumn("DetectedByMethod", "Method");

			designerLogGrid.AutosizeColumns();
		}

		private string RefreshFailures()
		{
			// Relies on LoadDesignerLog having set a DesignerLog as the data source; with no
			// source the cast yields null and the next call throws.
			DesignerLog failuresList = (DesignerLog)designerLogGrid.DataSource;
			failuresList.Refresh();
			// The log re-reads its entries first, then the grid redraws from the updated data.
			designerLogGrid.RefreshGrid();
			return null;
		}

		private string CopyToClipboard()
		{
			designerLogGrid.CopyToClipboard();
			return null;
		}

		private string DeleteFailures()
		{
			// Nothing is deleted unless the user answers Yes; either way the action reports null.
			if (MessageBox.Show("Delete the selected entries?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					designerLogGrid.DeleteSelected();
					// The host is told to refresh so other views match the shortened log.
					OnRefreshRequired();
				}
			}
		
			return null;
		}

		private string DeleteOld()
		{
			using (new CursorHandler())
			{
				DesignerLog failuresList = (DesignerLog)designerLogGrid.DataSource;
				// The log deletes the entries itself and returns how many went, so 5 removed
				// entries yields "5 entries deleted".
				int deleted = failuresList.DeleteEntriesOlderThan(30);
				// The current row is cleared before redrawing, so the grid keeps no position on an
				// entry that was removed.
				designerLogGrid.ClearCurrentRow();
				designerLogGrid.RefreshGrid();
				OnRefreshRequired();
				return deleted.ToString() + " entries deleted";
			}
		}
	}
}
