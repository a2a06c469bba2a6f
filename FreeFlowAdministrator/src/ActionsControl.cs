/*
 * Shows an action collection in a grid that fills the control, beside a command panel docked on
 * the right whose Refresh and Copy commands call the private handlers set up in the constructor.
 * LoadActions binds the collection, keeps it for later refreshes and rebuilds the column list.
 * RefreshList reloads that same collection, rebinds it through LoadActions and then calls
 * OnRefreshRequired.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for ActionsControl.
	/// </summary>
	public class ActionsControl : AdminUserControl
	{
		private ExtendedDataGrid actionsGrid;
		private UIActionsControl uiActionsControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ActionsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Each entry pairs a label and a description with a handler delegate; the handlers
			// return a string, and both of these return null.
			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard", "Copy the list to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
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
				{
					components.Dispose();
				}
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
			this.actionsGrid = new ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.actionsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// actionsGrid
			// 
			this.actionsGrid.AllowNavigation = false;
			this.actionsGrid.CaptionVisible = false;
			this.actionsGrid.DataMember = "";
			this.actionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.actionsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.actionsGrid.Location = new System.Drawing.Point(0, 0);
			this.actionsGrid.Name = "actionsGrid";
			this.actionsGrid.Size = new System.Drawing.Size(394, 328);
			this.actionsGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(394, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 328);
			this.uiActionsControl.TabIndex = 1;
			// 
			// ActionsControl
			// 
			this.Controls.Add(this.actionsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "ActionsControl";
			this.Size = new System.Drawing.Size(544, 328);
			((System.ComponentModel.ISupportInitialize)(this.actionsGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only LoadActions sets this field, and RefreshList reads it, so LoadActions must run
		/// before the Refresh command is used.
		/// </summary>
		FreeFlow.Administration.ActionCollection actions;
		public void LoadActions(FreeFlow.Administration.ActionCollection actions)
		{
			this.actions = actions;
			actionsGrid.DataSource = actions;
			// The columns are cleared and added again on every call, so a reload from RefreshList
			// rebuilds the same column set. Each first argument names a property of the bound
			// items.
			actionsGrid.ClearColumns();
			actionsGrid.AddColumn("Name", "Action name");
			actionsGrid.AddColumn("ActionType", "Action type");
			actionsGrid.AddColumn("ToStage", "To stage");
			actionsGrid.AddColumn("Priority");
			actionsGrid.AddColumn("AlertMessage", "Alert message");
			actionsGrid.AddColumn("WhenStarted", "When action started");
			actionsGrid.AddColumn("WhenCompleted", "When action completed");
			actionsGrid.AddColumn("RaiseFlag", "Raises flag");
			actionsGrid.AddColumn("TriggeredByFlag", "Triggered by flag");
			actionsGrid.AddColumn("AvailableTo", "Available to");
			actionsGrid.AddColumn("ChainedAction", "Chained action");
			actionsGrid.AddColumn("UserActionType", "User action type");
			actionsGrid.AddColumn("Form");
			actionsGrid.AddColumn("LoopbackOption", "Loopback option");
			actionsGrid.AddColumn("CloneFolder", "Clone folder");
			actionsGrid.AddColumn("AfterTime", "After time");
			actionsGrid.AddColumn("ReopenFolder", "Re-open folder?");
			actionsGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			// The collection is reloaded before it is rebound, so the grid holds the fresh rows by
			// the time OnRefreshRequired is called.
			actions.Refresh();
			LoadActions(actions);
			this.OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			actionsGrid.CopyToClipboard();
			return null;
		}
	}
}
