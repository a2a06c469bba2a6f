/*
 * Builds an AdaptorTreeNode from an adaptor's caption and image, stores the adaptor in Tag, and
 * subscribes the node to the adaptor's added, deleted and refresh events.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    public sealed class TreeNodeFactory
    {
        private TreeNodeFactory() {}

        public static TreeNode CreateTreeNode(Adaptor adaptor)
        {
            AdaptorTreeNode node = new AdaptorTreeNode(adaptor.Text);
            node.ImageIndex = adaptor.ImageIndex;
            node.SelectedImageIndex = adaptor.ImageIndex;
            node.Tag = adaptor;
            // The node's handlers read Tag, so the adaptor must be stored before any event fires.
            adaptor.ItemAdded += new EventHandler(node.AdaptorAdded);
            adaptor.ItemDeleted += new EventHandler(node.AdaptorDeleted);
            adaptor.RefreshRequired +=new EventHandler(node.RefreshRequired);
            return node;
        }
    }
}
