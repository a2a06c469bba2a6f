/*
 * Presents a folder collection as one tree node, with a child FolderAdaptor node for each folder
 * and a label carrying the collection's count. Its renderer is a folders control loaded with the
 * same collection. The control's refresh requests are forwarded through this adaptor, and Refresh
 * reloads the collection.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    public class FoldersAdaptor : Adaptor, IRefreshable
    {
        private FolderCollection folders;

        public FoldersAdaptor(FolderCollection folders)
        {
            this.folders = folders;
        }

        public override void AddChildren(TreeNode node)
        {
            // Adds one child per folder in the collection's enumeration order, with no cap. An
            // empty collection leaves the node with no children.
            foreach (Folder folder in this.folders)
            {
                TreeNode adaptorNode = TreeNodeFactory.CreateTreeNode(new FolderAdaptor(folder));
                node.Nodes.Add(adaptorNode);
            }
        }

        #region Overrides -----------------------------------------------------

        public override int ImageIndex
        {
            get { return (int)StandardImageIndex.Folder; }
        }

        public override string Text
        {
            // For example, a collection of 3 folders is labelled "Folders (3)".
            get { return "Folders (" + this.folders.Count + ")"; }
        }

        public override Control GetRenderer()
        {
            var component = new FoldersControl();
            component.LoadFolders(this.folders);
            // Wired after LoadFolders, so only refresh requests raised once loading has finished
            // reach this adaptor.
            component.RefreshRequired += this.TriggerRefreshRequired;
            return component;
        }

        public override object Object
        {
            get { return this.folders; }
        }

        #endregion

        #region Interface Methods ---------------------------------------------

        public void Refresh()
        {
            this.folders.Refresh();
        }

        #endregion
    }
}
