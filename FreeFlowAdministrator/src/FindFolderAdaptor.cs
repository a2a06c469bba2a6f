/*
 * Supplies a node labelled "Find Folder" with the folder image, backed by the server given at
 * construction. Its renderer is a find-folder control loaded with that server.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    public class FindFolderAdaptor : Adaptor
    {
        private Server server;

        public FindFolderAdaptor(Server server)
        {
            this.server = server;
        }

        #region Overrides -----------------------------------------------------

        public override string Text
        {
            get { return "Find Folder"; }
        }

        public override int ImageIndex
        {
            get { return (int)StandardImageIndex.Folder; }
        }

        /// <summary>
        /// Builds a new control on each call. No control events are wired, so this node forwards no
        /// refresh or delete requests.
        /// </summary>
        public override Control GetRenderer()
        {
            var component = new FindFolderControl();
            component.LoadServer(this.server);
            return component;
        }

        public override object Object
        {
            get { return this.server; }
        }

        #endregion
    }
}
