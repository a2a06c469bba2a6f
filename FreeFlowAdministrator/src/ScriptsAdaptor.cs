/*
 * Presents a ScriptCollection as a tree entry whose label shows the current count; for example,
 * three scripts give "Scripts (3)". AddChildren adds one child node per script, each wrapped in
 * its own ScriptAdaptor. GetRenderer builds a ScriptsControl loaded with the same collection.
 * Refresh reloads that collection in place, so later label reads and AddChildren calls see the
 * refreshed contents.
 */
using System;
using FreeFlow.Administration;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
    /// <summary>
    /// ScriptsAdaptor
    /// </summary>
    public class ScriptsAdaptor : Adaptor, IRefreshable
    {
        ScriptCollection scripts;

        /// <summary>
        /// ScriptsAdaptor - Constructor
        /// </summary>
        public ScriptsAdaptor(ScriptCollection scripts)
        {
            this.scripts = scripts;
        }

        /// <summary>
        /// Text
        /// </summary>
        public override string Text
        {
            get { return "Scripts (" + scripts.Count + ")"; }
        }

        /// <summary>
        /// Object
        /// </summary>
        public override object Object
        {
            get { return this.scripts; }
        }

        /// <summary>
        /// ImageIndex
        /// </summary>
        public override int ImageIndex
        {
            get { return 31; }
        }

        /// <summary>
        /// AddChildren
        /// </summary>
        public override void AddChildren(TreeNode node)
        {
            // Children are appended to the node's existing nodes and nothing is cleared first, so
            // calling this twice on one node duplicates entries.
            foreach (Script script in this.scripts)
            {
                TreeNode child = TreeNodeFactory.CreateTreeNode(new ScriptAdaptor(script));
                node.Nodes.Add(child);
            }
        }

        /// <summary>
        /// Return an IAdministrativeControl for this adaptor.
        /// </summary>
        public override Control GetRenderer()
        {
            ScriptsControl control = new ScriptsControl();
            control.LoadScripts(this.scripts);
            // The control's RefreshRequired event goes to TriggerRefreshRequired, so refresh
            // requests raised inside the control pass through this adaptor.
            control.RefreshRequired += new EventHandler(TriggerRefreshRequired);

            return control;
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public void Refresh()
        {
            this.scripts.Refresh();
        }
    }
}
