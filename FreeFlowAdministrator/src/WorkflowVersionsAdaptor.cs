/*
 * Groups a workflow version collection under one tree node whose label carries the version count,
 * adds one child node per version, and renders the whole collection in a WorkflowVersionsControl.
 * No deletion event is relayed from the control.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for WorkflowVersionsAdaptor.
	/// </summary>
	public class WorkflowVersionsAdaptor : Adaptor
	{
		private WorkflowVersionCollection versions;

		public WorkflowVersionsAdaptor(WorkflowVersionCollection versions)
		{
			this.versions = versions;
		}

		public override string Text
		{
			get
			{
				// The count is read each time Text is read, so three versions show as "Versions
				// (3)".
				return "Versions (" + versions.Count + ")";
			}
		}

		public override object Object
		{
			get
			{
				return versions;
			}
		}

		public override int ImageIndex
		{
			get
			{
				return (int)ImageList.Activity;
			}
		}

		public override void AddChildren(TreeNode node)
		{
			// Children follow the collection's enumeration order; an empty collection adds no
			// child nodes.
			foreach (WorkflowVersion version in versions)
			{
				TreeNode versionNode = TreeNodeFactory.CreateTreeNode(new WorkflowVersionAdaptor(version));
				node.Nodes.Add(versionNode);
			}
		}

		public override Control GetRenderer()
		{
			WorkflowVersionsControl versionsControl = new WorkflowVersionsControl();
			versionsControl.LoadVersions(versions);
			return versionsControl;
		}
	}
}
