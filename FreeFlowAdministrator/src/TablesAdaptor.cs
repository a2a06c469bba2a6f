/*
 * Presents the table collection as a tree entry with one TableAdaptor child per table. Its
 * renderer is a new TablesControl whose RefreshRequired event is wired to the adaptor's
 * TriggerRefreshRequired.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator 
{
	public class TablesAdaptor : Adaptor, IRefreshable
	{
		private TableCollection tables;

		public TablesAdaptor(TableCollection tables) 
		{
			this.tables = tables;
		}

		public override string Text 
		{
			get 
			{
				// The count is read on each access, so once Refresh has loaded 12 tables the label
				// reads "Tables (12)".
				return "Tables (" + tables.Count + ")";
			}
		}

		public override object Object 
		{
			get 
			{
				return tables;
			}
		}

		public override void AddChildren(TreeNode node) 
		{
			foreach (Table table in tables)
			{
				TreeNode tableNode = TreeNodeFactory.CreateTreeNode(new TableAdaptor(table));
				node.Nodes.Add(tableNode);
			}
		}

		public override int ImageIndex 
		{
			get 
			{
				return 32;
			}
		}

		public override Control GetRenderer() 
		{
			TablesControl control = new TablesControl();
			control.LoadTables(tables);
			control.RefreshRequired += new EventHandler(TriggerRefreshRequired);
			return control;
		}

		public void Refresh()
		{
			tables.Refresh();
		}
	}
}
