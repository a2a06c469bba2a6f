/*
 * Presents one administration form as a tree entry named after the form, with image index 3.
 * AddChildren adds one child node per field, each built by TreeNodeFactory from a FieldAdaptor.
 * GetRenderer returns a new FormControl loaded with the form.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator 
{
	public class FormAdaptor : Adaptor 
	{
		private FreeFlow.Administration.Form form;
		
		
		public FormAdaptor(FreeFlow.Administration.Form form) 
		{
			this.form = form;
		}

		public override void AddChildren(TreeNode node) 
		{
			// A form with no fields adds no child nodes.
			foreach (FreeFlow.Administration.Field field in form.Fields)
			{
				TreeNode fieldNode = TreeNodeFactory.CreateTreeNode(new FieldAdaptor(field));
				node.Nodes.Add(fieldNode);
			}
		}

		public override Control GetRenderer() 
		{
			FormControl formControl = new FormControl();
			formControl.LoadForm(form);
			return formControl;
		}

		public override int ImageIndex 
		{
			get 
			{
				return 3;
			}
		}

		public override string Text 
		{
			get 
			{
				return form.Name;
			}
		}

		public override object Object 
		{
			get 
			{
				return form;
			}
		}
	}
}
