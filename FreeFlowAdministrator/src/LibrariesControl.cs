/*
 * Shows a library collection in a grid beside an actions panel that offers Refresh and Copy to
 * clipboard. LoadLibraries stores the collection, rebinds the grid and rebuilds its columns,
 * adding a procedure count column only for newer schemas. RefreshList reloads that stored
 * collection, runs LoadLibraries again and then raises the refresh notification, so LoadLibraries
 * must have run before Refresh is clicked.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	public class LibrariesControl : AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid librariesGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set by LoadLibraries and reused by RefreshList; null until the first load.
		/// </summary>
		private FreeFlow.Administration.LibraryCollection libraries;

		public LibrariesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set up the custom actions
			UIActionList actions = new UIActionList();

			// Each action's delegate returns feedback text; these return null, so the actions
			// panel keeps its alerts area hidden.
			actions.Add("Refresh","Refresh the list",new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard","Copy the list of libraries to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			uiActionsControl.Actions = actions;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.librariesGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.librariesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// librariesGrid
			// 
			this.librariesGrid.AllowNavigation = false;
			this.librariesGrid.CaptionVisible = false;
			this.librariesGrid.DataMember = "";
			this.librariesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.librariesGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.librariesGrid.Location = new System.Drawing.Point(0, 0);
			this.librariesGrid.Name = "librariesGrid";
			this.librariesGrid.Size = new System.Drawing.Size(362, 312);
			this.librariesGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(362, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 312);
			this.uiActionsControl.TabIndex = 1;
			// 
			// LibrariesControl
			// 
			this.Controls.Add(this.librariesGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "LibrariesControl";
			this.Size = new System.Drawing.Size(512, 312);
			((System.ComponentModel.ISupportInitialize)(this.librariesGrid)).EndInit();
			this.ResumeLayout(false);

		}

		public void LoadLibraries(LibraryCollection libraries)
		{
			this.libraries = libraries;

			// Clearing the source first makes the grid rebind even when RefreshList passes back
			// the same collection.
			librariesGrid.DataSource = null;
			librariesGrid.DataSource = libraries;

			// Columns are cleared on every load so repeated loads do not add them twice.
			librariesGrid.ClearColumns();
			librariesGrid.AddColumn("Name","Name");
			librariesGrid.AddColumn("LastPublished","Last published");

			// The procedure count column is shown only when the server schema version is Version70 or
			// higher.
			if (libraries.Server.SchemaVersion >= SchemaVersion.Version70)
			{
				librariesGrid.AddColumn("ProcedureCount","Number of procedures");
			}

			librariesGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			libraries.Refresh();
			LoadLibraries(libraries);
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			librariesGrid.CopyToClipboard();
			return null;

		}

	}
}
