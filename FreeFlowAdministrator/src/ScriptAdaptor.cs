/*
 * Shows a script as a tree item labelled with its name and the script icon, and renders it in a
 * ScriptControl loaded with that script. As an IRefreshable it refreshes by asking the script to
 * re-read itself; no deletion event is relayed from the control.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for ScriptAdaptor.
	/// </summary>
	public class ScriptAdaptor : Adaptor, IRefreshable
	{
		private Script script;

		public ScriptAdaptor(Script script)
		{
			this.script = script;
		}

		public override string Text
		{
			get
			{
				return script.Name;
			}
		}

		public override object Object
		{
			get
			{
				return script;
			}
		}

		public override int ImageIndex
		{
			get
			{
				return (int)ImageList.Script;
			}
		}

		public override Control GetRenderer()
		{
			ScriptControl scriptControl = new ScriptControl();
			scriptControl.LoadScript(script);
			return scriptControl;
		}
		#region IRefreshable Members

		public void Refresh()
		{
			// Text is read from script.Name on each call, so a name changed by the refresh shows
			// the next time Text is read.
			script.Refresh();
		}

		#endregion

	}
}
