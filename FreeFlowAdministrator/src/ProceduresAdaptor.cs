/*
 * Represents a procedure collection as a tree node, with one child node for each procedure, built
 * by wrapping it in a ProcedureAdaptor. Its label shows the collection's count. Its detail view is
 * a ProceduresControl whose RefreshRequired event is forwarded to the inherited trigger. Refresh
 * reloads the collection.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    public class ProceduresAdaptor : Adaptor, IRefreshable
    {
        private ProcedureCollection procedures;

        public ProceduresAdaptor(ProcedureCollection procedures)
        {
            this.procedures = procedures;
        }

        /// <summary>
        /// Children reflect the collection at call time; calling again on the same node adds
        /// duplicates, since existing nodes are not cleared.
        /// </summary>
        public override void AddChildren(TreeNode node)
        {
            TreeNode child;

            foreach (Procedure procedure in procedures)
            {
                child = TreeNodeFactory.CreateTreeNode(new ProcedureAdaptor(procedure));
                node.Nodes.Add(child);
            }
        }

        public override int ImageIndex
        {
            get { return (int)ImageIndices.Procedures; }
        }

        public override string Text
        {
            // For example, three procedures give "Procedures (3)".
            get { return "Procedures (" + procedures.Count + ")"; }
        }

        public override Control GetRenderer()
        {
            ProceduresControl procControl = new ProceduresControl();
            procControl.LoadProcedures(procedures);
            procControl.RefreshRequired +=new EventHandler(TriggerRefreshRequired);

            return procControl;
        }


        public override object Object
        {
            get { return procedures; }
        }

        #region IRefreshable Members

        public void Refresh()
        {
            // Only the collection is reloaded here; tree nodes already built are left unchanged.
            procedures.Refresh();
        }

        #endregion
    }
}
