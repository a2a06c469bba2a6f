/*
 * Turns an EventLog into a tree node. Its label shows the entry count, its children are at most
 * 100 entry nodes, and its panel is a new EventLogControl loaded with the same log.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree node for the machine's event log; the newest 100 entries become child nodes.
	/// </summary>
	public class EventLogAdaptor : Adaptor, IRefreshable
	{
		private EventLog log;

		public EventLogAdaptor(EventLog log)
		{
			this.log = log;
		}

		public override string Text
		{
			get { return "Event Log (" + log.Count + ")"; }
		}

		public override object Object
		{
			get { return log; }
		}

		public override int ImageIndex
		{
			get { return 15; }
		}

		public override void AddChildren(TreeNode node)
		{
			// EventLog stores entries newest first, so the lowest indices hold the newest entries.
			// A log of 250 entries gives 100 children, and one of 40 gives 40.
			int count = Math.Min(log.Count, 100);
			for (int index = 0; index < count; index++)
			{
				node.Nodes.Add(TreeNodeFactory.CreateTreeNode(new EventLogEntryAdaptor(log[index])));
			}
		}

		public override Control GetRenderer()
		{
			EventLogControl control = new EventLogControl();
			control.LoadEventLog(log);
			control.RefreshRequired += new EventHandler(TriggerRefreshRequired);
			return control;
		}

		public void Refresh()
		{
			log.Refresh();
		}
	}
}
