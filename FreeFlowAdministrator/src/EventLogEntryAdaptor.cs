using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace FreeFlowAdministrator
{
	internal class EventLogEntryAdaptor : Adaptor
	{
		private EventLogEntry entry;

		/// <summary>
		///	Creates a new instance of this class based on the given event log entry.
		///	</summary>
		/// <param name="entry">The event log entry to display</param>
		public EventLogEntryAdaptor(EventLogEntry entry)
		{
			this.entry = entry;
		}

		public override string Text
		{
			get
			{
				// The whole entry message becomes the node text.
				return entry.Message;
			}
		}

		public override object Object
		{
			get
			{
				return entry;
			}
		}

		public override Control GetRenderer()
		{
			EventLogEntryControl entryControl = new EventLogEntryControl();
			entryControl.LoadEntry(entry);
			return entryControl;
		}

		public override int ImageIndex
		{
			get
			{
				// Error and any other type, such as audit success or failure, share image 15.
				// Warnings use 38 and information entries use 37.
				switch (entry.EntryType)
				{
					case EventLogEntryType.Error:
						return 15;
					case EventLogEntryType.Warning:
						return 38;
					case EventLogEntryType.Information:
						return 37;
					default:
						return 15;
				}
			}
		}
	}
}
