/*
 * Presents a designer log as a tree node whose children are entry nodes for at most the first 100
 * entries, while its label shows the full count. Its renderer is a log control, and the control's
 * refresh requests are passed back through this adaptor. Refresh and Clear act directly on the
 * wrapped log.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    public class DesignerLogAdaptor : Adaptor, IRefreshable, IClearable
    {
        private DesignerLog log;

        public DesignerLogAdaptor(DesignerLog log)
        {
            this.log = log;
        }

        public override void AddChildren(TreeNode node)
        {
            // Caps the child list at 100 entries, taken from index 0 upward. For example, a log of
            // 250 entries yields nodes for indices 0 to 99, while Text still reads "Designer Log
            // (250)". A log of 40 entries yields all 40.
            int count = this.log.Count;
            if (count > 100)
            {
                count = 100;
            }

            for (int index = 0; index < count; index++)
            {
                TreeNode adaptorNode = TreeNodeFactory.CreateTreeNode(new DesignerLogEntryAdaptor(this.log[index]));
                node.Nodes.Add(adaptorNode);
            }
        }

        #region Overrides -----------------------------------------------------

        public override int ImageIndex
        {
            get { return (int)StandardImageIndex.DesignerLog; }
        }

        public override string Text
        {
            get { return "Designer Log (" + this.log.Count + ")"; }
        }

        public override Control GetRenderer()
        {
            var component = new DesignerLogControl();
            // Subscribes before LoadDesignerLog runs, so a RefreshRequired raised while the
            // control loads is also forwarded.
            component.RefreshRequired += this.TriggerRefreshRequired;
            component.LoadDesignerLog(this.log);
            return component;
        }

        public override object Object
        {
            get { return this.log; }
        }

        #endregion

        #region Interface Methods ---------------------------------------------

        /// <summary>
        /// Only reloads the underlying log; the tree nodes already built are not changed here.
        /// </summary>
        public void Refresh()
        {
            this.log.Refresh();
        }

        public void Clear()
        {
            this.log.Clear();
        }

        #endregion
    }
}
