/*
 * Shows a server's sessions in a grid, with Refresh and Copy to clipboard actions. LoadSessions
 * must run before Refresh is used, because RefreshList reuses the collection that LoadSessions
 * stored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of the sessions open on the server.
	/// </summary>
	public class SessionsControl : AdminUserControl
	{
		private ExtendedDataGrid sessionsGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		private SessionCollection sessions;

		public SessionsControl()
		{
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list of sessions", new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard", "Copy the list of sessions to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			uiActionsControl.Actions = actions;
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
			this.sessionsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.sessionsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// sessionsGrid
			// 
			this.sessionsGrid.AllowNavigation = false;
			this.sessionsGrid.CaptionVisible = false;
			this.sessionsGrid.DataMember = "";
			this.sessionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sessionsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.sessionsGrid.Location = new System.Drawing.Point(0, 0);
			this.sessionsGrid.Name = "sessionsGrid";
			this.sessionsGrid.Size = new System.Drawing.Size(474, 400);
			this.sessionsGrid.TabIndex = 0;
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
			// SessionsControl
			// 
			this.Controls.Add(this.sessionsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "SessionsControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.sessionsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadSessions(SessionCollection sessions)
		{
			this.sessions = sessions;

			// Clearing the data source first means that passing the same collection again, as
			// RefreshList does, still goes through a fresh binding.
			sessionsGrid.DataSource = null;
			sessionsGrid.DataSource = sessions;
			// Only these five properties are shown, each with its own header text.
			sessionsGrid.ClearColumns();
			sessionsGrid.AddColumn("UserName", "User");
			sessionsGrid.AddColumn("LogonTime", "Logged on");
			sessionsGrid.AddColumn("LastAccess", "Last access");
			sessionsGrid.AddColumn("ClientAddress", "Client address");
			sessionsGrid.AddColumn("SessionId", "Session ID");
			sessionsGrid.AutosizeColumns();
		}

		/// <summary>
		/// The order matters: the collection is refreshed first, the grid is rebuilt from it, and
		/// only then is OnRefreshRequired called.
		/// </summary>
		private string RefreshList()
		{
			sessions.Refresh();
			LoadSessions(sessions);
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			sessionsGrid.CopyToClipboard();
			return null;
		}
	}
}
