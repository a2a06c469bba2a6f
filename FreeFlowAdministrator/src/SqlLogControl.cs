using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Every statement the server runs, in order, with the time it took. A selected statement can
	/// be sent back for execution (the window passes it to the SQL window).
	/// </summary>
	public class SqlLogControl : AdminUserControl
	{
		private System.Windows.Forms.ListView sqlListView;
		private System.Windows.Forms.ColumnHeader timeColumn;
		private System.Windows.Forms.ColumnHeader durationColumn;
		private System.Windows.Forms.ColumnHeader sqlColumn;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		public SqlLogControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Execute selected", "Run the selected statement in the SQL window", new ActionExecuteDelegate(this.ExecuteSelectedSql));
			actions.Add("Clear", "Clear the log", new ActionExecuteDelegate(this.ClearLog));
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
			this.sqlListView = new System.Windows.Forms.ListView();
			this.timeColumn = new System.Windows.Forms.ColumnHeader();
			this.durationColumn = new System.Windows.Forms.ColumnHeader();
			this.sqlColumn = new System.Windows.Forms.ColumnHeader();
			this.uiActionsControl = new UIActionsControl();
			this.SuspendLayout();
			// 
			// sqlListView
			// 
			this.sqlListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.timeColumn,
				this.durationColumn,
				this.sqlColumn});
			this.sqlListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sqlListView.FullRowSelect = true;
			this.sqlListView.HideSelection = false;
			this.sqlListView.MultiSelect = false;
			this.sqlListView.Name = "sqlListView";
			this.sqlListView.TabIndex = 0;
			this.sqlListView.View = System.Windows.Forms.View.Details;
			this.sqlListView.DoubleClick += new System.EventHandler(this.sqlListView_DoubleClick);
			// 
			// timeColumn
			// 
			this.timeColumn.Text = "Time";
			this.timeColumn.Width = 70;
			// 
			// durationColumn
			// 
			this.durationColumn.Text = "ms";
			this.durationColumn.Width = 50;
			// 
			// sqlColumn
			// 
			this.sqlColumn.Text = "SQL";
			this.sqlColumn.Width = 1000;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 1;
			// 
			// SqlLogControl
			// 
			this.Controls.Add(this.sqlListView);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "SqlLogControl";
			this.Size = new System.Drawing.Size(632, 400);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Adds a statement as it starts; AddExecuteTime then fills in its duration.
		/// </summary>
		public void AddSql(string sql)
		{
			started = DateTime.Now;
			ListViewItem item = new ListViewItem(new string[] { started.ToString("HH:mm:ss"), "", sql });
			item.Tag = sql;
			sqlListView.Items.Add(item);
		}

		/// <summary>
		/// Sets the duration of the statement added last.
		/// </summary>
		public void AddExecuteTime()
		{
			if (sqlListView.Items.Count > 0)
				sqlListView.Items[sqlListView.Items.Count - 1].SubItems[1].Text = ((int)(DateTime.Now - started).TotalMilliseconds).ToString();
		}

		public event EventHandler<SqlExecutingEventArgs> ExecuteSelected;

		private string ExecuteSelectedSql()
		{
			if (sqlListView.SelectedItems.Count == 0)
				return "Select a statement first";
			if (ExecuteSelected != null)
				ExecuteSelected(this, new SqlExecutingEventArgs((string)sqlListView.SelectedItems[0].Tag));
			return null;
		}

		private void sqlListView_DoubleClick(object sender, System.EventArgs e)
		{
			ExecuteSelectedSql();
		}

		private string ClearLog()
		{
			sqlListView.Items.Clear();
			return null;
		}

		private DateTime started;
	}
}
