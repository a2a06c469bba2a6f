/*
 * Wraps one published WorkflowVersion as a tree entry: the version string is its label, it shows
 * the activity icon, and deleting the entry deletes the version itself.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree entry for one published version of a workflow.
	/// </summary>
	public class WorkflowVersionAdaptor : Adaptor, IDeletable
	{
		private WorkflowVersion version;

		public WorkflowVersionAdaptor(WorkflowVersion version)
		{
			this.version = version;
		}

		public override string Text
		{
			get { return version.Version; }
		}

		public override object Object
		{
			get { return version; }
		}

		public override int ImageIndex
		{
			get { return (int)ImageList.Activity; }
		}

		public void Delete()
		{
			version.Delete();
		}
	}
}
