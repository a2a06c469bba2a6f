using System;
using System.Collections;
using System.Diagnostics;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// The entries of one Windows event log of this machine, newest first, as a list a grid can
	/// bind to. Refresh reads them again.
	/// </summary>
	public class EventLog : CollectionBase
	{
		private string logName;

		public EventLog(string logName)
		{
			this.logName = logName;
			Refresh();
		}

		public EventLogEntry this[int index]
		{
			get { return (EventLogEntry)InnerList[index]; }
		}

		public void Refresh()
		{
			InnerList.Clear();
			using (System.Diagnostics.EventLog log = new System.Diagnostics.EventLog(logName))
			{
				EventLogEntryCollection entries = log.Entries;
				for (int i = entries.Count - 1; i >= 0; i--)
				{
					InnerList.Add(entries[i]);
				}
			}
		}
	}
}
