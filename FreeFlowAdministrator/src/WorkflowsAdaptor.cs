/*
 * Presents a WorkflowCollection as a tree node labelled with its count, adding one WorkflowAdaptor
 * child per workflow. Its renderer, a WorkflowsControl loaded with the same collection, forwards
 * RefreshRequired to TriggerRefreshRequired. Refresh passes the reload to the collection.
 */
using System;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	internal class WorkflowsAdaptor : Adaptor, FreeFlow.Administration.IRefreshable	
	{
		private FreeFlow.Administration.WorkflowCollection workflows;

		/// <summary>
		///	Creates a new instance of this class based on the given collection of Workflows.
		///	</summary>
		/// <param name="workflows">The collection of Workflow to display</param>
		public WorkflowsAdaptor(FreeFlow.Administration.WorkflowCollection workflows)
		{
			this.workflows = workflows;
		}

		public override string Text
		{
			get
			{
				return "Workflows (" + workflows.Count + ")";
			}
		}

		public override Object Object
		{
			get
			{
				return workflows;
			}
		}

		public override int ImageIndex
		{
			get
			{
				return 2;
			}
		}

		public override System.Windows.Forms.Control GetRenderer()
		{
			WorkflowsControl workflowsControl = new WorkflowsControl();
			workflowsControl.LoadWorkflows(workflows);
			// Each new control gets the handler, so every renderer made here reports refreshes
			// through this adaptor.
			workflowsControl.RefreshRequired += new EventHandler(TriggerRefreshRequired);
			return workflowsControl;
		}

		public override void AddChildren(TreeNode node)
		{
			// Children are appended in enumeration order; nodes already under node are not removed
			// first.
			foreach (FreeFlow.Administration.Workflow workflow in workflows)
			{
				TreeNode wfNode = TreeNodeFactory.CreateTreeNode(new WorkflowAdaptor(workflow));
				node.Nodes.Add(wfNode);
			}
		}

		#region IRefreshable Members

		public void Refresh()
		{
			workflows.Refresh();
		}

		#endregion
	}
}
