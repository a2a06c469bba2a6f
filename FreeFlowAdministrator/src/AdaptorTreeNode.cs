/*
 * Tree node that mirrors an Adaptor held in its Tag, kept in step by handlers TreeNodeFactory
 * attaches to the adaptor's events. A deletion detaches the node and, when both node and parent
 * carry adaptors, removes the wrapped object from the parent's list and refreshes the parent
 * caption; an addition or refresh rebuilds this node's children from the adaptor.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using FreeFlow.WinFormsControls;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
    [Serializable()]
    public class AdaptorTreeNode : TreeNode
    {
        /// <summary>
        /// Deserialization constructor, needed so the [Serializable] TreeNode subclass can be
        /// rebuilt from serialized data.
        /// </summary>
        protected AdaptorTreeNode(SerializationInfo info, StreamingContext context) : base(info, context) {}
        public AdaptorTreeNode(string text) : base(text){}
        public void RemoveAndRefreshParent()
        {
            using (CursorHandler cursorHandler = new CursorHandler())
            {
                // The backing object is detached only when node and parent both hold adaptors;
                // otherwise just the tree node is removed.
                if (this.Parent != null && this.Parent.Tag is Adaptor && this.Tag is Adaptor)
                {
                    object item = ((Adaptor)this.Tag).Object;
                    Adaptor parentAdaptor = (Adaptor) this.Parent.Tag;
                    if (parentAdaptor.Object is System.Collections.IList)
                        ((System.Collections.IList)parentAdaptor.Object).Remove(item);
                    // The parent caption is re-read after the list changes, so any text derived
                    // from its contents reflects the removal.
                    this.Parent.Text = parentAdaptor.Text;
                }
                // Mono's TreeView.Nodes.Remove only finds top-level nodes, so the node removes
                // itself from whichever collection holds it.
                this.Remove();
            }
        }

        internal void AdaptorDeleted(object sender, EventArgs e)
        {
            this.RemoveAndRefreshParent();
        }

        private void RefreshChildren()
        {
            // Repainting is suspended while children are cleared and rebuilt, and the finally
            // block restores it even if AddChildren throws.
            this.TreeView.BeginUpdate();
            try
            {
                if (this.Tag is Adaptor)
                {
                    Adaptor adaptor = (Adaptor)this.Tag;
                    this.Text = adaptor.Text;
                    // Children are rebuilt from scratch; without Clear, the old nodes would stay
                    // beside whatever AddChildren adds.
                    this.Nodes.Clear();
                    adaptor.AddChildren(this);
                }
            }
            finally
            {
                this.TreeView.EndUpdate();
            }
        }

        internal void RefreshRequired(object sender, EventArgs e)
        {
            this.RefreshChildren();
        }

        internal void AdaptorAdded(object sender, EventArgs e)
        {
            this.RefreshChildren();
            // Selects the last child after the rebuild, relying on the new item being placed at
            // the end.
            this.TreeView.SelectedNode = this.Nodes[this.Nodes.Count - 1];
        }
    }
}
