/*
 * Shows a map's stages in a data grid next to an action panel with Refresh and Copy to clipboard.
 * LoadStages keeps the StageCollection it is given and rebinds the grid to it. RefreshList
 * refreshes that same stored collection, rebinds it and then raises OnRefreshRequired, so
 * LoadStages must run before either action is used.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of the stages of a map, with their statistics.
	/// </summary>
	public class StagesControl : FreeFlowAdministrator.AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid stagesGrid;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set only by LoadStages and null until then. RefreshList dereferences it.
		/// </summary>
		private StageCollection stages;

		public StagesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard", "Copy the list of stages to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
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
			this.stagesGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.stagesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// stagesGrid
			// 
			this.stagesGrid.DataMember = "";
			this.stagesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stagesGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.stagesGrid.Location = new System.Drawing.Point(0, 0);
			this.stagesGrid.Name = "stagesGrid";
			this.stagesGrid.Size = new System.Drawing.Size(474, 400);
			this.stagesGrid.TabIndex = 0;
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
			// StagesControl
			// 
			this.Controls.Add(this.stagesGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "StagesControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.stagesGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadStages(StageCollection stages)
		{
			this.stages = stages;

			// Clearing the source first means the same collection is still assigned afresh when it
			// is passed again, as RefreshList does.
			stagesGrid.DataSource = null;
			stagesGrid.DataSource = stages;
			// Columns are cleared and re-added after each bind, in the order listed here.
			stagesGrid.ClearColumns();
			stagesGrid.AddColumn("Name", "Stage name");
			stagesGrid.AddColumn("StageType", "Stage type");
			stagesGrid.AddColumn("Priority");
			stagesGrid.AddColumn("ToDoList", "To-do list");
			stagesGrid.AddColumn("FoldersPassThroughCount", "Folders passed");
			stagesGrid.AddColumn("EventCount", "Events");
			stagesGrid.AddColumn("AverageTime", "Average time");
			stagesGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			stages.Refresh();
			LoadStages(stages);
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			stagesGrid.CopyToClipboard();
			return null;
		}
	}
}
