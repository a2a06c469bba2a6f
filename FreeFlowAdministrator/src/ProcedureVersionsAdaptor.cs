/*
 * Presents a procedure's version collection as a node labelled with its count. It has one
 * ProcedureVersionAdaptor child for each version. The renderer is the same versions control that
 * library versions use, loaded with this collection, and its refresh requests are forwarded
 * through this adaptor. Refresh reloads the collection.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    public class ProcedureVersionsAdaptor : Adaptor, IRefreshable
    {
        private VersionCollection versions;

        public ProcedureVersionsAdaptor(VersionCollection versions)
        {
            this.versions = versions;
        }

        public override void AddChildren(TreeNode node)
        {
            // Adds one ProcedureVersionAdaptor child per version, in enumeration order. An empty
            // collection leaves the node with no children.
            foreach (Version version in this.versions)
            {
                TreeNode adaptorNode = TreeNodeFactory.CreateTreeNode(new ProcedureVersionAdaptor(version));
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
            // For example, a collection of 2 versions is labelled "Versions (2)". This is the same
            // label format LibraryVersionsAdaptor uses.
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

        public void Refresh()
        {
            this.versions.Refresh();
        }

        #endregion
    }
}
