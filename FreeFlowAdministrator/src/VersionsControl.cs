/*
 * Lists the versions of a procedure or library in a grid beside a command panel with four
 * commands: refresh, copy, save selected and delete selected. LoadVersions binds the collection
 * and keeps it for RefreshList. SaveSelected counts the selected rows through the grid's
 * CurrencyManager and saves them either to a chosen folder or as a single version. Deleting and
 * refreshing both end with OnRefreshRequired.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for VersionsControl.
	/// </summary>
	public class VersionsControl : AdminUserControl
	{
		private ExtendedDataGrid versionsGrid;
		private UIActionsControl uiActionsControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VersionsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard", "Copy the list to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			actions.Add("Save selected versions...", "Save the selected versions of the procedure/library", new ActionExecuteDelegate(SaveSelected));
			actions.Add("Delete selected versions", "Delete the selected versions of the procedure/library from the database", new ActionExecuteDelegate(DeleteVersions));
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
			this.versionsGrid = new ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.versionsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// versionsGrid
			// 
			this.versionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.versionsGrid.Location = new System.Drawing.Point(0, 0);
			this.versionsGrid.Name = "versionsGrid";
			this.versionsGrid.Size = new System.Drawing.Size(474, 408);
			this.versionsGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(474, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 408);
			this.uiActionsControl.TabIndex = 2;
			// 
			// VersionsControl
			// 
			this.Controls.Add(this.versionsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "VersionsControl";
			this.Size = new System.Drawing.Size(624, 408);
			((System.ComponentModel.ISupportInitialize)(this.versionsGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		FreeFlow.Administration.VersionCollection versions;
		public void LoadVersions(FreeFlow.Administration.VersionCollection versions)
		{
			this.versions = versions;
			// Clearing DataSource first makes the next assignment a real change even when
			// RefreshList passes the same collection object again.
			versionsGrid.DataSource = null;
			versionsGrid.DataSource = versions;
			versionsGrid.ClearColumns();
			versionsGrid.AddColumn("PublishedTime", "Published");
			versionsGrid.AddColumn("VersionNumber", "Version");
			versionsGrid.AddColumn("Owner");
			versionsGrid.AddColumn("Description");
			versionsGrid.AddColumn("Type", "File type");
			versionsGrid.AddColumn("EworkVersion", "Metastorm BPM version");
			versionsGrid.AddColumn("Size", "Size (in bytes)");
			versionsGrid.AutosizeColumns();
		}

		private string SaveSelected()
		{
			// A CurrentRowIndex of -1 means the grid has no current row, for example when the list
			// is empty, and then nothing is saved.
			if (versionsGrid.CurrentRowIndex > -1)
			{
				int selectedCount = 0;
				// The CurrencyManager for the bound list supplies the row count, and IsSelected(i)
				// and mgr.List[i] use the same index i.
				CurrencyManager mgr = (CurrencyManager) versionsGrid.BindingContext[versionsGrid.DataSource];
				for (int i = 0; i < mgr.Count; i++)
				{
					if (versionsGrid.IsSelected(i))
						selectedCount++;
				}

				// With three rows selected, the user picks a folder and each selected row is
				// written there. With one row or none selected, the else branch saves mgr.Current,
				// the current row, through VersionControl.SaveVersion.
				if (selectedCount > 1)
				{
					using (FolderBrowserDialog dlg = new FolderBrowserDialog())
					{
						if (dlg.ShowDialog() == DialogResult.OK)
						{
							using (new FreeFlow.WinFormsControls.HelperClasses.CursorHandler())
							{
								for (int i = 0; i < mgr.Count; i++)
								{
									if (versionsGrid.IsSelected(i))
									{
										FreeFlow.Administration.Version ver = (FreeFlow.Administration.Version) mgr.List[i];
										// The file name joins name, version number and type with
										// no separator before the number, so name "Order", version
										// 3 and type "ext" give "Order3.ext".
										ver.SaveToFile(System.IO.Path.Combine(dlg.SelectedPath, ver.Name + ver.VersionNumber + "." + ver.Type));
									}
								}
							}
						}
					}
				}
				else
				{
					FreeFlow.Administration.Version ver = (FreeFlow.Administration.Version) mgr.Current;
					VersionControl.SaveVersion(ver);
				}
			}
			return null;
		}

		private string DeleteVersions()
		{
			// Only a Yes answer deletes, and the refresh call runs only after DeleteSelected
			// returns.
			if (MessageBox.Show("Delete the selected versions?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new FreeFlow.WinFormsControls.HelperClasses.CursorHandler())
				{
					versionsGrid.DeleteSelected();
					this.OnRefreshRequired();
				}
			}
			return null;
		}

		private string RefreshList()
		{
			versions.Refresh();
			LoadVersions(versions);
			this.OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			versionsGrid.CopyToClipboard();
			return null;
		}
	}
}
