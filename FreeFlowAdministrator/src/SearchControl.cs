/*
 * Runs a text search on a server and shows the returned table in a read-only grid, with Search and
 * Copy to clipboard actions beside it. LoadServer has to supply the server before Search is used,
 * because Search reads the stored server directly. Each action returns a message string, or null
 * when it has none.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Finds text in the procedures' formulas and scripts (Server.Search) and lists the matches.
	/// </summary>
	public class SearchControl : AdminUserControl
	{
		private System.Windows.Forms.Panel searchPanel;
		private System.Windows.Forms.Label searchLabel;
		private System.Windows.Forms.TextBox searchTextBox;
		private ExtendedDataGrid resultsGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		public SearchControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Each entry pairs a caption and a description with the method it runs.
			UIActionList actions = new UIActionList();
			actions.Add("Search", "Search the procedures for the text", new ActionExecuteDelegate(this.Search));
			actions.Add("Copy to clipboard", "Copy the matches to the clipboard", new ActionExecuteDelegate(this.CopyToClipboard));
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
		private void InitializeComponent()
		{
			this.searchPanel = new System.Windows.Forms.Panel();
			this.searchLabel = new System.Windows.Forms.Label();
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.resultsGrid = new ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
			this.searchPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// searchPanel
			// 
			this.searchPanel.Controls.Add(this.searchTextBox);
			this.searchPanel.Controls.Add(this.searchLabel);
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.Size = new System.Drawing.Size(482, 32);
			this.searchPanel.TabIndex = 0;
			// 
			// searchLabel
			// 
			this.searchLabel.Location = new System.Drawing.Point(8, 8);
			this.searchLabel.Name = "searchLabel";
			this.searchLabel.Size = new System.Drawing.Size(80, 16);
			this.searchLabel.Text = "Search for:";
			// 
			// searchTextBox
			// 
			this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.searchTextBox.Location = new System.Drawing.Point(88, 6);
			this.searchTextBox.Name = "searchTextBox";
			this.searchTextBox.Size = new System.Drawing.Size(386, 20);
			this.searchTextBox.TabIndex = 0;
			// 
			// resultsGrid
			// 
			this.resultsGrid.DataMember = "";
			this.resultsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.resultsGrid.Name = "resultsGrid";
			this.resultsGrid.ReadOnly = true;
			this.resultsGrid.TabIndex = 1;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 2;
			// 
			// SearchControl
			// 
			this.Controls.Add(this.resultsGrid);
			this.Controls.Add(this.searchPanel);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "SearchControl";
			this.Size = new System.Drawing.Size(632, 400);
			((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
			this.searchPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadServer(Server server)
		{
			this.server = server;
		}

		private string Search()
		{
			DataTable results;
			using (new CursorHandler())
			{
				results = server.Search(searchTextBox.Text);
			}
			// The grid is rebound first, then its columns are rebuilt from the result table's own
			// columns, so whatever columns the search returns are the ones shown.
			resultsGrid.DataSource = results;
			resultsGrid.ClearColumns();
			foreach (DataColumn column in results.Columns)
				resultsGrid.AddColumn(column.ColumnName);
			resultsGrid.AutosizeColumns();
			// For a result of 3 rows this returns "3 matches found".
			return results.Rows.Count + " matches found";
		}

		private string CopyToClipboard()
		{
			resultsGrid.CopyToClipboard();
			return null;
		}

		private Server server;
	}
}
