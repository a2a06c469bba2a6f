/*
 * Tree adaptor for one workflow: the node shows the workflow's name, gets a single child node for
 * its versions, and renders a WorkflowControl whose ItemDeleted event is forwarded to the adaptor.
 * Delete deletes the workflow itself.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	public class WorkflowAdaptor: Adaptor, IDeletable
	{
		Workflow wf;

		public WorkflowAdaptor(Workflow wf)
		{
			this.wf = wf;
		}

		public override string Text
		{
			get { return wf.Name; }
		}

		public override object Object
		{
			get { return wf; }
		}

		public override int ImageIndex
		{
			get { return 2; }
		}

		public override Control GetRenderer()
		{
			WorkflowControl control = new WorkflowControl();
			control.LoadWorkflow(wf);
			control.ItemDeleted += new System.EventHandler(TriggerItemDeleted);
			return control;
		}

		public override void AddChildren (TreeNode node)
		{
			TreeNode versionsNode = TreeNodeFactory.CreateTreeNode(new WorkflowVersionsAdaptor(wf.Versions));
			
			node.Nodes.Add(versionsNode);
		}

		#region IDeletable Members

		public void Delete()
		{
			wf.Delete();
		}

		#endregion
	}
}
