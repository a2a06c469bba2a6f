/*
 * Presents a version collection as a node labelled with its count. It has one
 * LibraryVersionAdaptor child for each version, so each child can be deleted. The renderer is a
 * versions control loaded with the same collection, whose refresh requests are forwarded through
 * this adaptor. Refresh reloads the collection.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    public class LibraryVersionsAdaptor : Adaptor, IRefreshable
    {
        private VersionCollection versions;

        public LibraryVersionsAdaptor(VersionCollection versions)
        {
            this.versions = versions;
        }

        public override void AddChildren(TreeNode node)
        {
            // Children are LibraryVersionAdaptor nodes. This is where this class differs from
            // ProcedureVersionsAdaptor, which builds ProcedureVersionAdaptor children from the
            // same kind of collection.
            foreach (Version version in this.versions)
            {
                TreeNode adaptorNode = TreeNodeFactory.CreateTreeNode(new LibraryVersionAdaptor(version));
                node.Nodes.Add(adaptorNode);
            }
        }

        #region Overrides -----------------------------------------------------

        public override int ImageIndex
        {
            get { return (int)StandardImageIndex.Procedure; }
        }

        public override string Text
        {
            // For example, a collection holding 4 versions is labelled "Versions (4)".
            get { return "Versions (" + this.versions.Count + ")"; }
        }

        public override Control GetRenderer()
        {
            var component = new VersionsControl();
            component.LoadVersions(this.versions);
            component.RefreshRequired += this.TriggerRefreshRequired;
            return component;
        }

        public override object Object
        {
            get { return this.versions; }
        }

        #endregion

        #region Interface Methods ---------------------------------------------

        /// <summary>
        /// Reloads the collection only; the child nodes already added are not rebuilt here.
        /// </summary>
        public void Refresh()
        {
            this.versions.Refresh();
        }

        #endregion
    }
}
