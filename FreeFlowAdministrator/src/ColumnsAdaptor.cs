using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree entry over a table's columns; one child per column. It has no panel of its own.
	/// </summary>
	public class ColumnsAdaptor : Adaptor, IRefreshable
	{
		private ColumnCollection columns;

		public ColumnsAdaptor(ColumnCollection columns)
		{
			this.columns = columns;
		}

		public override string Text
		{
			get { return "Columns (" + columns.Count + ")"; }
		}

		public override object Object
		{
			get { return columns; }
		}

		public override int ImageIndex
		{
			get { return (int)StandardImageIndex.Folder; }
		}

		public override void AddChildren(TreeNode node)
		{
			foreach (Column column in columns)
				node.Nodes.Add(TreeNodeFactory.CreateTreeNode(new ColumnAdaptor(column)));
		}

		public void Refresh()
		{
			columns.Refresh();
		}
	}
}
