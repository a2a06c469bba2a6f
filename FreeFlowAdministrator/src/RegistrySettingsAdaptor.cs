using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    /// <summary>
    /// RegistrySettingsAdaptor
    /// </summary>
    public class RegistrySettingsAdaptor : Adaptor
    {
        /// <summary>
        /// RegistrySettingsAdaptor
        /// </summary>
        public RegistrySettingsAdaptor()
        {
        }

        /// <summary>
        /// Text
        /// </summary>
        public override string Text
        {
            get { return "Engine Settings (Machine)"; }
        }

        /// <summary>
        /// Object
        /// </summary>
        public override object Object
        {
            // This entry wraps no administration object, so callers reading Object get null and
            // must handle that.
            get { return null; }
        }

        /// <summary>
        /// Return an IAdministrativeControl for this adaptor.
        /// </summary>
        public override Control GetRenderer()
        {
            // A new settings panel is made on every call, with nothing passed to it.
            return new RegistrySettingsControl();
        }

        /// <summary>
        /// ImageIndex
        /// </summary>
        public override int ImageIndex
        {
            get { return 29; }
        }
    }
}
