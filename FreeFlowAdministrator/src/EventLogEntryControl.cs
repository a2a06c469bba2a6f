/*
 * Shows one Windows event log entry, with a summary label docked at the top and the full message
 * in a scrolling read-only box that fills the rest.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// The details of one event log entry.
	/// </summary>
	public class EventLogEntryControl : AdminUserControl
	{
		private System.Windows.Forms.Label detailsLabel;
		private System.Windows.Forms.TextBox messageTextBox;
		private System.ComponentModel.IContainer components;

		public EventLogEntryControl()
		{
			InitializeComponent();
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
			this.detailsLabel = new System.Windows.Forms.Label();
			this.messageTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// detailsLabel
			// 
			this.detailsLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.detailsLabel.Name = "detailsLabel";
			this.detailsLabel.Padding = new System.Windows.Forms.Padding(4);
			this.detailsLabel.Size = new System.Drawing.Size(624, 96);
			// 
			// messageTextBox
			// 
			this.messageTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messageTextBox.Multiline = true;
			this.messageTextBox.Name = "messageTextBox";
			this.messageTextBox.ReadOnly = true;
			this.messageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.messageTextBox.TabIndex = 0;
			// 
			// EventLogEntryControl
			// 
			this.Controls.Add(this.messageTextBox);
			this.Controls.Add(this.detailsLabel);
			this.Name = "EventLogEntryControl";
			this.Size = new System.Drawing.Size(624, 400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadEntry(EventLogEntry entry)
		{
			// Builds six lines joined by Environment.NewLine, one for each property, with
			// InstanceId supplying the Event ID line.
			detailsLabel.Text =
				"Time: " + entry.TimeWritten.ToString() + Environment.NewLine +
				"Type: " + entry.EntryType.ToString() + Environment.NewLine +
				"Source: " + entry.Source + Environment.NewLine +
				"Category: " + entry.Category + Environment.NewLine +
				"Event ID: " + entry.InstanceId.ToString() + Environment.NewLine +
				"Computer: " + entry.MachineName;
			// The message goes in the scrollable box because it can run to many lines.
			messageTextBox.Text = entry.Message;
		}
	}
}
