/*
 * Presents one procedure version as a tree leaf labelled with its version number; its renderer is
 * a VersionControl loaded with that version. A deletion can start in the tree through Delete, or
 * in the renderer, whose ItemDeleted event is forwarded to this adaptor's TriggerItemDeleted.
 */
#region

using System.Windows.Forms;
using FreeFlow.Administration;

#endregion

namespace FreeFlowAdministrator
{
    /// <summary>
    /// Adaptor for one procedure version; it is a leaf and only supports deletion.
    /// </summary>
    public class ProcedureVersionAdaptor : Adaptor, IDeletable
    {
        private Version version;

        public ProcedureVersionAdaptor(Version version)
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
            get { return this.version.VersionNumber.ToString(); }
        }

        public override Control GetRenderer()
        {
            var component = new VersionControl();
            component.LoadVersion(this.version);
            component.ItemDeleted += this.TriggerItemDeleted;
            return component;
        }

        public override object Object
        {
            get { return this.version; }
        }

        #endregion

        #region Interface Methods ---------------------------------------------

        /// <summary>
        /// Deletes at once without asking, so any confirmation has to happen before this is called.
        /// </summary>
        public void Delete()
        {
            this.version.Delete();
        }

        #endregion
    }
}
