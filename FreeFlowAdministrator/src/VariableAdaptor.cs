/*
 * Presents one column as a variable entry in the tree, labelled with the column name and using
 * image index 26. GetRenderer returns a new VariableControl loaded with that column and wires its
 * ItemDeleted event to the adaptor's TriggerItemDeleted.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator {
	public class VariableAdaptor : Adaptor 
	{
		private FreeFlow.Administration.Column variable;

		public VariableAdaptor(FreeFlow.Administration.Column variable) 
		{
			this.variable = variable;
		}

		public override string Text 
		{
			get 
			{
				return variable.Name;
			}
		}

		public override Control GetRenderer()
		{
			VariableControl control = new VariableControl();
			control.LoadVariable(variable);
			control.ItemDeleted += new EventHandler(TriggerItemDeleted);
			return control;
		}

		public override int ImageIndex 
		{
			get 
			{
				return 26;
			}
		}

		public override object Object 
		{
			get 
			{
				return variable;
			}
		}
	}
}
