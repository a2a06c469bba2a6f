/*
 * Shows a folder collection in a grid, with Refresh, Open selected folders and Copy to clipboard
 * actions that all return null. LoadFolders must run first, because it stores the collection that
 * RefreshList refreshes and rebinds and that OpenSelected reads through the grid. A host can add
 * actions to the same list through ActionList, or hide the side panel through ActionsVisible.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of folders (at a map or stage, or a folder's children), with actions to refresh the
	/// list and open the selected folders.
	/// </summary>
	public class FoldersControl : AdminUserControl
	{
		private ExtendedDataGrid foldersGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		private FolderCollection folders;
		private UIActionList actionList;

		public FoldersControl()
		{
			InitializeComponent();

			actionList = new UIActionList();
			actionList.Add("Refresh", "Refresh the list of folders", new ActionExecuteDelegate(RefreshList));
			actionList.Add("Open selected folders", "Open the selected folders", new ActionExecuteDelegate(OpenSelected));
			actionList.Add("Copy to clipboard", "Copy the list of folders to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			uiActionsControl.Actions = actionList;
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
			this.foldersGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.foldersGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// foldersGrid
			// 
			this.foldersGrid.AllowNavigation = false;
			this.foldersGrid.CaptionVisible = false;
			this.foldersGrid.DataMember = "";
			this.foldersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.foldersGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.foldersGrid.Location = new System.Drawing.Point(0, 0);
			this.foldersGrid.Name = "foldersGrid";
			this.foldersGrid.Size = new System.Drawing.Size(474, 400);
			this.foldersGrid.TabIndex = 0;
			this.foldersGrid.OpenSelected += new System.EventHandler(this.foldersGrid_OpenSelected);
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
			// FoldersControl
			// 
			this.Controls.Add(this.foldersGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "FoldersControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.foldersGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public UIActionList ActionList
		{
			get { return actionList; }
		}

		public bool ActionsVisible
		{
			get { return uiActionsControl.Visible; }
			set { uiActionsControl.Visible = value; }
		}

		public void LoadFolders(FolderCollection folders)
		{
			this.folders = folders;

			foldersGrid.DataSource = null; // Needed for autosize to work properly
			foldersGrid.DataSource = folders;
			// This runs on every load, each refresh included, so the column set is rebuilt from
			// ClearColumns each time.
			foldersGrid.ClearColumns();
			foldersGrid.AddColumn("FolderId", "Folder ID");
			foldersGrid.AddColumn("Name");
			foldersGrid.AddColumn("MapName", "Map");
			foldersGrid.AddColumn("StageName", "Stage");
			foldersGrid.AddColumn("Subject");
			foldersGrid.AddColumn("Priority");
			foldersGrid.AddColumn("Created");
			foldersGrid.AddColumn("LockedBy", "Locked by");
			foldersGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			using (new CursorHandler())
			{
				// The same collection object is refreshed and then rebound. The grid is reloaded
				// before OnRefreshRequired is called.
				folders.Refresh();
				LoadFolders(folders);
			}
			OnRefreshRequired();
			return null;
		}

		private string OpenSelected()
		{
			using (new CursorHandler())
			{
				// The currency manager for the bound collection gives the row count and the row
				// objects. Grid row i is taken as item i of its List, and each selected row opens
				// its own FolderForm, so three selected rows open three windows.
				CurrencyManager currencyManager = (CurrencyManager)foldersGrid.BindingContext[foldersGrid.DataSource];
				for (int i = 0; i < currencyManager.Count; i++)
				{
					if (foldersGrid.IsSelected(i))
					{
						FolderForm folderForm = new FolderForm();
						folderForm.LoadFolder((Folder)currencyManager.List[i]);
						folderForm.Show();
					}
				}
			}
			return null;
		}

		private string CopyToClipboard()
		{
			foldersGrid.CopyToClipboard();
			return null;
		}

		/// <summary>
		/// The grid's OpenSelected event runs the same action and drops its return value.
		/// </summary>
		private void foldersGrid_OpenSelected(object sender, System.EventArgs e)
		{
			OpenSelected();
		}
	}
}
