/*
 * Stands for a procedure's map collection in the tree. Its label shows the count, each map becomes
 * a child node that TreeNodeFactory builds from a MapAdaptor, and Refresh asks the collection to
 * reload itself.
 */
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    /// <summary>
    /// Tree adaptor for the maps of a procedure; one child node per map.
    /// </summary>
    public class MapsAdaptor : Adaptor, IRefreshable
    {
        private MapCollection maps;

        public MapsAdaptor(MapCollection maps)
        {
            this.maps = maps;
        }

        public override void AddChildren(TreeNode node)
        {
            foreach (Map map in maps)
            {
                node.Nodes.Add(TreeNodeFactory.CreateTreeNode(new MapAdaptor(map)));
            }
        }

        public override int ImageIndex
        {
            get { return (int)StandardImageIndex.Form; }
        }

        public override string Text
        {
            // The count is read on every call, so the label follows a Refresh; for example, three
            // maps give "Maps (3)".
            get { return "Maps (" + maps.Count + ")"; }
        }

        public override object Object
        {
            get { return maps; }
        }

        public void Refresh()
        {
            maps.Refresh();
        }
    }
}
