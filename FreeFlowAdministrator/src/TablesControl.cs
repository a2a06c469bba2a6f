/*
 * Shows a table collection in a grid, with a side panel of actions, in the same way as the
 * procedures view. LoadTables stores the collection, binds it and sets up a single Name column.
 * The Refresh action refreshes that stored collection, rebinds it through LoadTables and raises
 * RefreshRequired. LoadTables has to run before Refresh is used.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	public class TablesControl : AdminUserControl
	{
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private FreeFlowAdministrator.ExtendedDataGrid tablesGrid;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public TablesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Built after InitializeComponent, since uiActionsControl only exists once that call
			// has run.
			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(this.RefreshList));
			actions.Add("Copy to clipboard", "Copy the list of tables to the clipboard", new ActionExecuteDelegate(this.CopyToClipboard));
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
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			this.tablesGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.tablesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(346, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 360);
			this.uiActionsControl.TabIndex = 0;
			// 
			// tablesGrid
			// 
			this.tablesGrid.AllowNavigation = false;
			this.tablesGrid.CaptionVisible = false;
			this.tablesGrid.DataMember = "";
			this.tablesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tablesGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.tablesGrid.Location = new System.Drawing.Point(0, 0);
			this.tablesGrid.Name = "tablesGrid";
			this.tablesGrid.Size = new System.Drawing.Size(346, 360);
			this.tablesGrid.TabIndex = 1;
			// 
			// TablesControl
			// 
			this.Controls.Add(this.tablesGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "TablesControl";
			this.Size = new System.Drawing.Size(496, 360);
			((System.ComponentModel.ISupportInitialize)(this.tablesGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void LoadTables(TableCollection tables)
		{
			this.tables = tables;

			// Clearing the source first lets the grid drop its old binding when RefreshList passes
			// the same collection back in.
			this.tablesGrid.DataSource = null;
			this.tablesGrid.DataSource = tables;
			this.tablesGrid.ClearColumns();
			this.tablesGrid.AddColumn("Name");
			this.tablesGrid.AutosizeColumns();
		}

		private string CopyToClipboard()
		{
			this.tablesGrid.CopyToClipboard();
			return null;
		}

		private string RefreshList()
		{
			this.tables.Refresh();
			LoadTables(this.tables);
			OnRefreshRequired();
			return null;
		}

		private TableCollection tables;
	}
}
