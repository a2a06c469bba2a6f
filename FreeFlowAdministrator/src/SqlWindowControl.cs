using System;
using System.Data;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// SQL typed by the user (or sent from the SQL log) run against the server; a query's rows
	/// show in the grid, any other statement reports the rows it affected.
	/// </summary>
	public class SqlWindowControl : AdminUserControl
	{
		private System.Windows.Forms.TextBox sqlTextBox;
		private System.Windows.Forms.Splitter splitter;
		private ExtendedDataGrid resultsGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		public SqlWindowControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Execute", "Run the SQL", new ActionExecuteDelegate(this.Execute));
			actions.Add("Copy to clipboard", "Copy the results to the clipboard", new ActionExecuteDelegate(this.CopyToClipboard));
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

		/// <summary>
		/// The adaptor keeps this control for its whole life, so the window must not dispose it.
		/// </summary>
		public override bool CanDispose
		{
			get { return false; }
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.sqlTextBox = new System.Windows.Forms.TextBox();
			this.splitter = new System.Windows.Forms.Splitter();
			this.resultsGrid = new ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// sqlTextBox
			// 
			this.sqlTextBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.sqlTextBox.Font = new System.Drawing.Font("Courier New", 9F);
			this.sqlTextBox.Multiline = true;
			this.sqlTextBox.Name = "sqlTextBox";
			this.sqlTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.sqlTextBox.Size = new System.Drawing.Size(482, 120);
			this.sqlTextBox.TabIndex = 0;
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter.Name = "splitter";
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// resultsGrid
			// 
			this.resultsGrid.DataMember = "";
			this.resultsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.resultsGrid.Name = "resultsGrid";
			this.resultsGrid.ReadOnly = true;
			this.resultsGrid.TabIndex = 2;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 3;
			// 
			// SqlWindowControl
			// 
			this.Controls.Add(this.resultsGrid);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.sqlTextBox);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "SqlWindowControl";
			this.Size = new System.Drawing.Size(632, 400);
			((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public Server Server
		{
			get { return server; }
			set { server = value; }
		}

		/// <summary>
		/// Puts the SQL in the window and runs it, showing the outcome in the actions panel.
		/// </summary>
		public void ExecuteSql(string sql)
		{
			sqlTextBox.Text = sql;
			uiActionsControl.SetFeedback(Execute());
		}

		private string Execute()
		{
			using (new CursorHandler())
			{
				try
				{
					using (IDataReader reader = server.ExecuteReader(sqlTextBox.Text))
					{
						if (reader.FieldCount == 0)
						{
							// Mono's grid paints the columns it last laid out, so they go while it is bound.
							resultsGrid.ClearColumns();
							resultsGrid.DataSource = null;
							return reader.RecordsAffected + " rows affected";
						}
						DataTable table = new DataTable("Results");
						table.Load(reader);
						resultsGrid.DataSource = table;
						resultsGrid.ClearColumns();
						foreach (DataColumn column in table.Columns)
							resultsGrid.AddColumn(column.ColumnName);
						resultsGrid.AutosizeColumns();
						return table.Rows.Count + " rows returned";
					}
				}
				catch (System.Data.Common.DbException exception)
				{
					return exception.Message;
				}
			}
		}

		private string CopyToClipboard()
		{
			resultsGrid.CopyToClipboard();
			return null;
		}

		private Server server;
	}
}
