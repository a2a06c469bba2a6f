/*
 * Lists a column collection as variables in a grid, with refresh and copy-to-clipboard actions
 * beside it. LoadVariables stores the collection in a field that RefreshList reuses, so it must
 * run before Refresh is used. Refreshing re-reads the collection, rebinds the grid through
 * LoadVariables and raises OnRefreshRequired for the host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for VariablesControl.
	/// </summary>
	public class VariablesControl : AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid variablesGrid;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set only by LoadVariables; RefreshList calls it without a null check.
		/// </summary>
		private FreeFlow.Administration.ColumnCollection variables;

		public VariablesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
	
			UIActionList actions = new UIActionList();

			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard", "Copy the list of variables to the clipboard", new ActionExecuteDelegate(CopyToClipboard));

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
            this.variablesGrid = new FreeFlowAdministrator.ExtendedDataGrid();
            this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
            ((System.ComponentModel.ISupportInitialize)(this.variablesGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // variablesGrid
            // 
            this.variablesGrid.AllowNavigation = false;
            this.variablesGrid.CaptionVisible = false;
            this.variablesGrid.DataMember = "";
            this.variablesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variablesGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.variablesGrid.Location = new System.Drawing.Point(0, 0);
            this.variablesGrid.Name = "variablesGrid";
            this.variablesGrid.Size = new System.Drawing.Size(354, 296);
            this.variablesGrid.TabIndex = 0;
            // 
            // uiActionsControl
            // 
            this.uiActionsControl.Actions = null;
            this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.uiActionsControl.Location = new System.Drawing.Point(354, 0);
            this.uiActionsControl.Name = "uiActionsControl";
            this.uiActionsControl.Size = new System.Drawing.Size(150, 296);
            this.uiActionsControl.TabIndex = 1;
            // 
            // VariablesControl
            // 
            this.Controls.Add(this.variablesGrid);
            this.Controls.Add(this.uiActionsControl);
            this.Name = "VariablesControl";
            this.Size = new System.Drawing.Size(504, 296);
            ((System.ComponentModel.ISupportInitialize)(this.variablesGrid)).EndInit();
            this.ResumeLayout(false);

        }

		public void LoadVariables(FreeFlow.Administration.ColumnCollection variables)
		{
			this.variables = variables;

			// Clearing the source first makes the grid rebind even when the same collection object
			// is passed again, as RefreshList does.
			variablesGrid.DataSource = null;
			variablesGrid.DataSource = variables;

			// Columns are rebuilt on each load so repeated calls do not add duplicates; Type is
			// shown under the heading ".NET type".
			variablesGrid.ClearColumns();

			variablesGrid.AddColumn("Name");
			variablesGrid.AddColumn("Type", ".NET type");
			variablesGrid.AddColumn("DatabaseType", "Database type");
			variablesGrid.AddColumn("Size");

			variablesGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			variables.Refresh();
			// Going through LoadVariables rebinds the refreshed collection and rebuilds the
			// columns.
			LoadVariables(variables);
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			variablesGrid.CopyToClipboard();
			return null;
		}
	}
}
