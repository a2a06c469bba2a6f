/*
 * Shows an event log in a grid, with a right-hand panel offering Refresh and Copy to clipboard
 * actions that call back into this control. LoadEventLog binds the log and sets up its columns.
 * The Refresh action rereads whatever log is bound there and rebinds the grid, so LoadEventLog
 * must run before that action is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	public class EventLogControl : AdminUserControl
	{

		private System.ComponentModel.IContainer components;
		private ExtendedDataGrid eventLogGrid;
		private UIActionsControl uiActionsControl;

		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the grid and the actions panel are
			// child controls and are disposed by base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.eventLogGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.eventLogGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// eventLogGrid
			// 
			this.eventLogGrid.AllowNavigation = false;
			this.eventLogGrid.CaptionVisible = false;
			this.eventLogGrid.DataMember = "";
			this.eventLogGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.eventLogGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.eventLogGrid.Location = new System.Drawing.Point(0, 0);
			this.eventLogGrid.Name = "eventLogGrid";
			this.eventLogGrid.Size = new System.Drawing.Size(599, 419);
			this.eventLogGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(599, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 419);
			this.uiActionsControl.TabIndex = 1;
			// 
			// EventLogControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.eventLogGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "EventLogControl";
			this.Size = new System.Drawing.Size(749, 419);
			((System.ComponentModel.ISupportInitialize)(this.eventLogGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		///	Creates a new instance of this control.
		///	</summary>
		public EventLogControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the event log", new ActionExecuteDelegate(RefreshLog));
			actions.Add("Copy to clipboard", "Copy the contents of the event log to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			this.uiActionsControl.Actions = actions;
		}


		public void LoadEventLog(EventLog log)
		{
			this.eventLogGrid.DataSource = log;
			// Columns are reset after the log is bound, so each AddColumn rebinds it, and the
			// autosizing below measures the bound rows.
			this.eventLogGrid.ClearColumns();
			this.eventLogGrid.AddColumn("TimeWritten", "Time");
			this.eventLogGrid.AddColumn("EntryType", "Type");
			this.eventLogGrid.AddColumn("Source");
			this.eventLogGrid.AddColumn("Category");
			this.eventLogGrid.AddColumn("Message");

			this.eventLogGrid.AutosizeColumns();
			this.eventLogGrid.AutosizeRows();
		}

		private string RefreshLog()
		{
			using (CursorHandler cursorManager = new CursorHandler())
			{
				EventLog log = (EventLog)eventLogGrid.DataSource;
				// The log rereads itself before the grid rebinds. The using block disposes the
				// CursorHandler even if either step throws.
				log.Refresh();
				eventLogGrid.RefreshGrid();
				OnRefreshRequired();
			}
			return null;
		}

		private string CopyToClipboard()
		{
			eventLogGrid.CopyToClipboard();
			return null;
		}
	}
}
