/*
 * Presents a FormCollection as a tree node whose label carries the form count. AddChildren adds
 * one FormAdaptor child per form. Its renderer is a FormsControl whose RefreshRequired is
 * forwarded through TriggerRefreshRequired, and Refresh passes the reload to the collection.
 */
using System;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	public class FormsAdaptor : Adaptor, FreeFlow.Administration.IRefreshable
	{
		private FreeFlow.Administration.FormCollection forms;

		/// <summary>
		///	Creates a new instance of this class based on the given collection of Forms.
		///	</summary>
		/// <param name="forms">The collection of Form to display</param>
		public FormsAdaptor(FreeFlow.Administration.FormCollection forms)
		{
			this.forms = forms;
		}

		public override void AddChildren(TreeNode node)
		{
			foreach (FreeFlow.Administration.Form form in forms)
			{
				TreeNode formNode = TreeNodeFactory.CreateTreeNode(new FormAdaptor(form));
				node.Nodes.Add(formNode);
			}
		}

		public override int ImageIndex
		{
			get
			{
				return 4;
			}
		}

		public override string Text
		{
			get
			{
				// The count is read on each call, so three forms give "Forms (3)".
				return "Forms (" + forms.Count + ")";
			}
		}

		public override System.Windows.Forms.Control GetRenderer()
		{
			FormsControl formsControl = new FormsControl();
			formsControl.LoadForms(forms);
			formsControl.RefreshRequired += new EventHandler(TriggerRefreshRequired);
			return formsControl;
		}

		public override object Object
		{
			get
			{
				return forms;
			}
		}

		#region IRefreshable Members

		public void Refresh()
		{
			forms.Refresh();
		}

		#endregion
	}
}
