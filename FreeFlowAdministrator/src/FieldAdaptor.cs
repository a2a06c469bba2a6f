using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Adaptor for one field. It overrides no AddChildren and does not subscribe to any refresh
	/// event of its control.
	/// </summary>
	public class FieldAdaptor : Adaptor
	{
		private FreeFlow.Administration.Field field;

		/// <summary>
		///	Creates a new instance of this class based on the given field.
		///	</summary>
		/// <param name="field">The field to display</param>
		public FieldAdaptor(FreeFlow.Administration.Field field)
		{
			this.field = field;
		}

		public override int ImageIndex
		{
			get
			{
				return 10;
			}
		}

		public override string Text
		{
			get
			{
				// The node text is the bare field name, with no count suffix.
				return field.Name;
			}
		}

		public override Control GetRenderer()
		{
			FieldControl fieldControl = new FieldControl();
			fieldControl.LoadField(field);
			return fieldControl;
		}

		public override object Object
		{
			get
			{
				return field;
			}
		}
	}
}
