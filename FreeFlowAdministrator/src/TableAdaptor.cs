/*
 * Represents a Table in the tree: the caption is the table name, Refresh reloads the table, and
 * AddChildren hangs one node for its columns and one for its data under the table's node, each
 * made by TreeNodeFactory from its own adaptor.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
   public class TableAdaptor : Adaptor, IRefreshable
   {
      private Table table;

    public TableAdaptor(Table table)
      {
         this.table = table;
      }
        
      public override string Text
      {
         get
         {
                return table.Name;
         }
        }

        public override object Object
        {
            get
            {
                return table;
            }
        }

        public override int ImageIndex
        {
            get
            {
                return (int)IconType.ITypeTable;
            }
        }

        public void Refresh()
        {
            table.Refresh();
        }


        /// <summary>
        /// Each call appends two nodes with no check for existing ones, columns first so they sit
        /// above the data node.
        /// </summary>
        public override void AddChildren(TreeNode node)
        {
            //Add Columns Node
            TreeNode childNode = TreeNodeFactory.CreateTreeNode(new ColumnsAdaptor(table.Columns));
            node.Nodes.Add(childNode);

            // The data adaptor gets the whole table rather than only its Columns.
            childNode = TreeNodeFactory.CreateTreeNode(new TableDataAdaptor(table));
            node.Nodes.Add(childNode);
        }
   }
}
