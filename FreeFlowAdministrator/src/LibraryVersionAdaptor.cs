/*
 * Wraps a single library version as a leaf node labelled with its version number and shown with
 * the procedure image. Its renderer is a library version control. When that control raises
 * ItemDeleted, the event is forwarded through this adaptor. Delete acts on the version itself.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    public class LibraryVersionAdaptor : Adaptor, IDeletable
    {
        private Version version;

        public LibraryVersionAdaptor(Version version)
        {
            this.version = version;
        }

        #region Overrides -----------------------------------------------------

        public override int ImageIndex
        {
            get { return (int)StandardImageIndex.Procedure; }
        }

        public override string Text
        {
            // The label is only the version number converted to text, without any prefix.
            get { return this.version.VersionNumber.ToString(); }
        }

        public override Control GetRenderer()
        {
            var component = new LibraryVersionControl();
            component.LoadVersion(this.version);
            // Forwarding ItemDeleted lets a deletion made from the control be reported through
            // this node.
            component.ItemDeleted += this.TriggerItemDeleted;
            return component;
        }

        public override object Object
        {
            get { return this.version; }
        }

        #endregion

        #region Interface Methods ---------------------------------------------

        public void Delete()
        {
            this.version.Delete();
        }

        #endregion
    }
}
