/*
 * Shows a user's alerts in a grid and offers two actions: opening the selected alerts' folders and
 * copying the grid. These actions are exposed through ActionList for the owner to display.
 * LoadAlerts binds the collection and rebuilds the columns. OpenSelected walks the bound rows and
 * opens one FolderForm per selected alert, and the grid's own OpenSelected event runs the same
 * code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of a user's alerts (to-do or watch list). It has no action pane of its own: the
	/// owner shows ActionList in its pane.
	/// </summary>
	public class AlertsControl : AdminUserControl
	{
		private ExtendedDataGrid alertsGrid;
		private System.ComponentModel.IContainer components;

		private UIActionList actionList;

		public AlertsControl()
		{
			InitializeComponent();

			actionList = new UIActionList();
			// Both delegates return null, so neither action reports any text.
			actionList.Add("Open selected folders", "Open the folders of the selected alerts", new ActionExecuteDelegate(OpenSelected));
			actionList.Add("Copy to clipboard", "Copy the alerts to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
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
			this.alertsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.alertsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// alertsGrid
			// 
			this.alertsGrid.AllowNavigation = false;
			this.alertsGrid.CaptionVisible = false;
			this.alertsGrid.DataMember = "";
			this.alertsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.alertsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.alertsGrid.Location = new System.Drawing.Point(0, 0);
			this.alertsGrid.Name = "alertsGrid";
			this.alertsGrid.Size = new System.Drawing.Size(495, 305);
			this.alertsGrid.TabIndex = 0;
			this.alertsGrid.OpenSelected += new System.EventHandler(this.alertsGrid_OpenSelected);
			// 
			// AlertsControl
			// 
			this.Controls.Add(this.alertsGrid);
			this.Name = "AlertsControl";
			this.Size = new System.Drawing.Size(495, 305);
			((System.ComponentModel.ISupportInitialize)(this.alertsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public UIActionList ActionList
		{
			get { return actionList; }
		}

		public void LoadAlerts(AlertCollection alerts)
		{
			alertsGrid.DataSource = null; // Needed for autosize to work properly
			alertsGrid.DataSource = alerts;
			// The columns are rebuilt on every load, so the order below is the display order each
			// time.
			alertsGrid.ClearColumns();
			alertsGrid.AddColumn("FolderName", "Folder");
			alertsGrid.AddColumn("FolderId", "Folder ID");
			alertsGrid.AddColumn("Message");
			alertsGrid.AddColumn("Subject");
			alertsGrid.AddColumn("Priority");
			alertsGrid.AddColumn("MapName", "Map");
			alertsGrid.AddColumn("StageName", "Stage");
			alertsGrid.AddColumn("Deadline");
			alertsGrid.AddColumn("Updated");
			alertsGrid.AddColumn("Category");
			alertsGrid.AutosizeColumns();
		}

		private string OpenSelected()
		{
			using (new CursorHandler())
			{
				// Rows are read through the grid's binding, so index i is the alert as bound. Each
				// selected row with a folder opens its own window.
				CurrencyManager currencyManager = (CurrencyManager)alertsGrid.BindingContext[alertsGrid.DataSource];
				for (int i = 0; i < currencyManager.Count; i++)
				{
					if (alertsGrid.IsSelected(i))
					{
						// An alert whose folder is gone has nothing to open.
						Folder folder = ((Alert)currencyManager.List[i]).GetFolder();
						if (folder != null)
						{
							FolderForm folderForm = new FolderForm();
							folderForm.LoadFolder(folder);
							folderForm.Show();
						}
					}
				}
			}
			// Returns no text, even when nothing was selected.
			return null;
		}

		private string CopyToClipboard()
		{
			alertsGrid.CopyToClipboard();
			return null;
		}

		/// <summary>
		/// A request raised by the grid itself follows the same path as the action.
		/// </summary>
		private void alertsGrid_OpenSelected(object sender, System.EventArgs e)
		{
			OpenSelected();
		}
	}
}
