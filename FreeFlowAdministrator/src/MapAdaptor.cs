/*
 * Presents a map as a tree node whose children depend on whether the map is an administration map.
 * The label is the map's name, and the image differs by map kind. Its renderer is a map control
 * whose delete and refresh requests are both forwarded through this adaptor. Refresh and Delete
 * act on the map itself.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    public class MapAdaptor : Adaptor, IRefreshable, IDeletable
    {
        private Map map;

        public MapAdaptor(Map map)
        {
            this.map = map;
        }

        public override void AddChildren(TreeNode node)
        {
            // An administration map gets only an admin forms node, built from its creation
            // actions. The other branch shows those creation actions as an actions node instead.
            if (this.map.IsAdministration)
            {
                TreeNode adminFormsNode = TreeNodeFactory.CreateTreeNode(new AdminFormsAdaptor(this.map.CreationActions));
                node.Nodes.Add(adminFormsNode);
            }
            else
            {
                // For a non-administration map, the actions and stages nodes are always added,
                // even when they are empty. Folders and forms are added only when non-empty.
                TreeNode actionsNode = TreeNodeFactory.CreateTreeNode(new ActionsAdaptor(this.map.CreationActions));
                node.Nodes.Add(actionsNode);

                TreeNode stagesNode = TreeNodeFactory.CreateTreeNode(new StagesAdaptor(this.map.Stages));
                node.Nodes.Add(stagesNode);

                if (this.map.Folders.Count > 0)
                {
                    TreeNode foldersNode = TreeNodeFactory.CreateTreeNode(new FoldersAdaptor(this.map.Folders));
                    node.Nodes.Add(foldersNode);
                }

                if (this.map.Forms.Count > 0)
                {
                    TreeNode formsNode = TreeNodeFactory.CreateTreeNode(new FormsAdaptor(this.map.Forms));
                    node.Nodes.Add(formsNode);
                }
            }

            // Variables, scripts and the designer log apply to both kinds of map, and each gets a
            // node only when it has at least one item.
            if (this.map.Variables.Count > 0)
            {
                TreeNode variablesNode = TreeNodeFactory.CreateTreeNode(new VariablesAdaptor(this.map.Variables));
                node.Nodes.Add(variablesNode);
            }

            if (this.map.Scripts.Count > 0)
            {
                TreeNode scriptsNode = TreeNodeFactory.CreateTreeNode(new ScriptsAdaptor(this.map.Scripts));
                node.Nodes.Add(scriptsNode);
            }

            if (this.map.DesignerLog.Count > 0)
            {
                TreeNode logNode = TreeNodeFactory.CreateTreeNode(new DesignerLogAdaptor(this.map.DesignerLog));
                node.Nodes.Add(logNode);
            }
        }

        #region Overrides -----------------------------------------------------

        public override int ImageIndex
        {
            get
            {
                // Uses the same IsAdministration test as AddChildren, so the icon matches the kind
                // of children shown.
                if (this.map.IsAdministration)
                {
                    return (int)StandardImageIndex.AdminForm;
                }
                else
                {
                    return (int)StandardImageIndex.Form;
                }
            }
        }

        public override string Text
        {
            get { return this.map.Name; }
        }

        public override object Object
        {
            get { return this.map; }
        }

        public override Control GetRenderer()
        {
            var component = new MapControl();
            component.LoadMap(this.map);
            // Both events are wired so that the control can report a deletion and request a
            // refresh through this node.
            component.ItemDeleted += this.TriggerItemDeleted;
            component.RefreshRequired += this.TriggerRefreshRequired;
            return component;
        }

        #endregion

        #region Interface methods

        public void Refresh()
        {
            this.map.Refresh();
        }

        public void Delete()
        {
            this.map.Delete();
        }

        #endregion
    }
}
