/*
 * Presents one column as a tree item labelled with its name and the property icon, and renders it
 * in a ColumnControl loaded with that column. The control's ItemDeleted event is relayed through
 * TriggerItemDeleted so listeners on the adaptor hear of a deletion made inside the control.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for ColumnAdaptor.
	/// </summary>
	public class ColumnAdaptor : Adaptor
	{
		private FreeFlow.Administration.Column column;

		public ColumnAdaptor(FreeFlow.Administration.Column column)
		{
			this.column = column;
		}

		public override string Text
		{
			get
			{
				return column.Name;
			}
		}

		public override object Object
		{
			get
			{
				return column;
			}
		}

		public override int ImageIndex
		{
			get
			{
				return (int)ImageList.Property;
			}
		}

		public override Control GetRenderer()
		{
			ColumnControl columnRenderer = new ColumnControl();
			columnRenderer.LoadColumn(column);
			columnRenderer.ItemDeleted += new EventHandler(TriggerItemDeleted);
			return columnRenderer;
		}
	}
}
