/*
 * Wraps one designer log entry for display in the administrator. Its icon is chosen from the
 * entry's source, its text is the entry's description, and its detail view is a new control loaded
 * with the entry. That control's delete event is passed on to the inherited TriggerItemDeleted
 * handler, and Delete removes the entry itself.
 */
using System;
using FreeFlow.Administration;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
    public class DesignerLogEntryAdaptor : Adaptor, IDeletable
    {
        private DesignerLogEntry entry;

        public DesignerLogEntryAdaptor(DesignerLogEntry entry)
        {
            this.entry = entry;
        }

        public override int ImageIndex
        {
            get
            {
                // The source match is exact and case-sensitive: "Designer" gives the logo icon,
                // and any other source falls through to the bug icons.
                switch (entry.Source)
                {
                    case ("Authentication") : return (int)ImageIndices.Lock;
                    case ("Designer") : return (int)ImageIndices.Logo;
                    // For unmatched sources, any occurrence of "%User.Error" in Details selects
                    // the error variant of the bug icon.
                    default: if (entry.Details.IndexOf("%User.Error") > -1)
                            return (int)ImageIndices.BugError;

                        return (int)ImageIndices.Bug;
                }
            }
        }

        public override Control GetRenderer()
        {
            DesignerLogEntryControl entryControl = new DesignerLogEntryControl();
            entryControl.LoadEntry(entry);
            // Each call builds and subscribes a fresh control.
            entryControl.ItemDeleted += new EventHandler(TriggerItemDeleted);

            return entryControl;
        }

        public override string Text
        {
            get
            {
                return entry.Description;
            }
        }

        public override object Object
        {
            get { return entry; }
        }

        #region IDeletable Members

        public void Delete()
        {
            entry.Delete();
        }

        #endregion
    }
}
