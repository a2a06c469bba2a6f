/*
 * Presents an action collection as a node in the administrator's tree. The label shows the action
 * count, each action becomes a child node built from an ActionAdaptor, and the detail view is an
 * ActionsControl loaded with the same collection. The control's RefreshRequired event is routed to
 * TriggerRefreshRequired, so edits made in the view can prompt the tree to call Refresh and reload
 * the collection.
 */
using System;
using FreeFlow.Administration;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
    public class ActionsAdaptor : Adaptor, IRefreshable
    {
        private ActionCollection actions;

        public ActionsAdaptor(ActionCollection actions)
        {
            this.actions = actions;
        }

        public override string Text
        {
            get
            {
                // Count is read on every call, so the label follows the collection after each
                // Refresh.
                return "Actions (" + actions.Count + ")";
            }
        }

        public override void AddChildren(TreeNode node)
        {
            TreeNode actionNode;
            foreach (FreeFlow.Administration.Action action in actions)
            {
                actionNode = TreeNodeFactory.CreateTreeNode(new ActionAdaptor(action));
                node.Nodes.Add(actionNode);
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 14;
            }
        }

        public override Control GetRenderer()
        {
            ActionsControl ac = new ActionsControl();
            ac.LoadActions(actions);
            // A new control is built and subscribed on each call.
            ac.RefreshRequired += new EventHandler(TriggerRefreshRequired);
            return ac;
        }

        public override object Object
        {
            get
            {
                return actions;
            }
        }

        #region IRefreshable Members

        public void Refresh()
        {
            actions.Refresh();
        }

        #endregion
    }
}
