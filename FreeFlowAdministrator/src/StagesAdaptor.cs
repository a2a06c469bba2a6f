/*
 * Presents a stage collection as a tree node labelled with its stage count, with one StageAdaptor
 * child node per stage. The detail view is a StagesControl over the same collection, whose
 * RefreshRequired event is forwarded through TriggerRefreshRequired so that Refresh can reload the
 * stages.
 */
using System;
using FreeFlow.Administration;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
    public class StagesAdaptor : Adaptor, IRefreshable
    {
        private StageCollection stages;

        /// <summary>
        /// Internal, so only code in this assembly can construct it.
        /// </summary>
        internal StagesAdaptor(StageCollection stages)
        {
            this.stages = stages;
        }

        public override void AddChildren(TreeNode node)
        {
            TreeNode stageNode;
            foreach (Stage stage in stages)
            {
                stageNode = TreeNodeFactory.CreateTreeNode(new StageAdaptor(stage));
                node.Nodes.Add(stageNode);
            }
        }

        public override string Text
        {
            get
            {
                // Evaluated on each read, so the count follows the collection after each Refresh.
                return "Stages (" + stages.Count + ")";
            }
        }

        public override Control GetRenderer()
        {
            StagesControl sc = new StagesControl();
            sc.LoadStages(stages);
            sc.RefreshRequired += new EventHandler(TriggerRefreshRequired);
            return sc;
        }

        public override object Object
        {
            get
            {
                return stages;
            }
        }

        #region IRefreshable Members

        public void Refresh()
        {
            stages.Refresh();
        }

        #endregion
    }
}
