/*
 * Shows a table's rows as a tree entry titled "Data" with the table icon. Each GetRenderer call
 * builds a new read-only grid bound to table.Data, with one column per DataColumn in column order.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree entry for a table's rows, shown read-only in a grid.
	/// </summary>
	public class TableDataAdaptor : Adaptor, IRefreshable
	{
		private Table table;

		public TableDataAdaptor(Table table)
		{
			this.table = table;
		}

		public override string Text
		{
			get { return "Data"; }
		}

		public override object Object
		{
			get { return table; }
		}

		public override int ImageIndex
		{
			get { return (int)IconType.ITypeTable; }
		}

		public override Control GetRenderer()
		{
			DataTable data = table.Data;
			ExtendedDataGrid grid = new ExtendedDataGrid();
			grid.ReadOnly = true;
			grid.DataSource = data;
			foreach (DataColumn column in data.Columns)
				grid.AddColumn(column.ColumnName);
			return grid;
		}

		public void Refresh()
		{
			// Only the table is refreshed here; a grid already returned by GetRenderer is not
			// rebuilt.
			table.Refresh();
		}
	}
}
