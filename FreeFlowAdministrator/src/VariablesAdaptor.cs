using System;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	/// <summary>
	///	Provides an Adaptor for dealing with ColumnCollection objects (that is, instances of
	///	freeflow::administration::ColumnCollection).
	///	</summary>
	public class VariablesAdaptor : Adaptor, FreeFlow.Administration.IRefreshable	
	{
		/// <summary>
		/// The variables are held as a ColumnCollection, and each Column becomes one variable node.
		/// </summary>
		private FreeFlow.Administration.ColumnCollection variables;

		/// <summary>
		///	Creates a new instance of this class based on the given collection of Variables.
		///	</summary>
		/// <param name="variables">The collection of Column to display</param>
		public VariablesAdaptor(FreeFlow.Administration.ColumnCollection variables)
		{
			this.variables = variables;
		}

		public override void AddChildren(TreeNode node)
		{
			foreach (FreeFlow.Administration.Column variable in variables)
			{
				// Each column is wrapped in a VariableAdaptor, one node per column, in enumeration
				// order.
				TreeNode variableNode = TreeNodeFactory.CreateTreeNode(new VariableAdaptor(variable));
				node.Nodes.Add(variableNode);
			}
		}

		public override string Text
		{
			get
			{
				// The count is read on each call, e.g. "Variables (8)", so it follows the last
				// Refresh.
				return "Variables (" + variables.Count + ")";
			}
		}

		public override int ImageIndex
		{
			get
			{
				return 26;
			}
		}

		public override System.Windows.Forms.Control GetRenderer()
		{
			VariablesControl control = new VariablesControl();
			control.LoadVariables(variables);
			// Each new panel's refresh request is forwarded through this adaptor.
			control.RefreshRequired += new EventHandler(TriggerRefreshRequired);
			return control;
		}

		public override object Object
		{
			get
			{
				return variables;
			}
		}

		#region IRefreshable Members

		public void Refresh()
		{
			// Only the collection is reloaded here. Existing child nodes are not rebuilt by this
			// call.
			variables.Refresh();
		}

		#endregion
	}
}
