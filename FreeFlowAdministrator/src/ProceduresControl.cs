/*
 * Shows a procedure collection in a grid, with a side panel of actions. A caller passes the
 * collection to LoadProcedures, which stores it, binds it and sets up the columns. The Refresh
 * action refreshes that stored collection, binds it again and raises RefreshRequired, while the
 * copy action hands off to the grid. LoadProcedures has to run before Refresh is used, since the
 * refresh reads the stored field.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	public class ProceduresControl : FreeFlowAdministrator.AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid proceduresGrid;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ProceduresControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Built after InitializeComponent, since uiActionsControl only exists once that call
			// has run.
			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(this.RefreshList));
			actions.Add("Copy to clipboard", "Copy the list of procedures to the clipboard", new ActionExecuteDelegate(this.CopyToClipboard));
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
			this.components = new System.ComponentModel.Container();
			this.proceduresGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.proceduresGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// proceduresGrid
			// 
			this.proceduresGrid.AllowNavigation = false;
			this.proceduresGrid.CaptionVisible = false;
			this.proceduresGrid.DataMember = "";
			this.proceduresGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.proceduresGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.proceduresGrid.Location = new System.Drawing.Point(0, 0);
			this.proceduresGrid.Name = "proceduresGrid";
			this.proceduresGrid.Size = new System.Drawing.Size(426, 424);
			this.proceduresGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(426, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 424);
			this.uiActionsControl.TabIndex = 1;
			// 
			// ProceduresControl
			// 
			this.Controls.Add(this.proceduresGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "ProceduresControl";
			this.Size = new System.Drawing.Size(576, 424);
			((System.ComponentModel.ISupportInitialize)(this.proceduresGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void LoadProcedures(ProcedureCollection procedures)
		{
			this.procedures = procedures;

			// Clearing the source first makes the grid let go of its old binding, which matters
			// when RefreshList passes the same collection object back in.
			proceduresGrid.DataSource = null;
			proceduresGrid.DataSource = procedures;
			proceduresGrid.ClearColumns();
			proceduresGrid.AddColumn("Name", "Name");
			proceduresGrid.AddColumn("LastPublished", "Last published");
			proceduresGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			this.procedures.Refresh();
			LoadProcedures(this.procedures);
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			this.proceduresGrid.CopyToClipboard();
			return null;
		}

		private ProcedureCollection procedures;
	}
}
