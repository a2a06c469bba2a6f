/*
 * Wraps an authentication script as a tree item whose label marks it as a guest or standard script
 * and whose renderer is an AuthenticationScriptControl loaded with it. Deletion goes straight to
 * the script, and the control's ItemDeleted event is relayed through TriggerItemDeleted so
 * listeners on the adaptor learn of deletions made in the control.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for AuthenticationScriptAdaptor.
	/// </summary>
	public class AuthenticationScriptAdaptor : Adaptor, IDeletable
	{
		private AuthenticationScript script;

		public AuthenticationScriptAdaptor(AuthenticationScript script)
		{
			this.script = script;
		}

		public override string Text
		{
			get
			{
				// A script named Login shows as "Login (guest)" or "Login (standard)".
				if (script.IsGuestScript)
				{
					return script.Name + " (guest)";
				}
				else
				{
					return script.Name + " (standard)";
				}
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
			AuthenticationScriptControl scriptControl = new AuthenticationScriptControl();
			scriptControl.LoadScript(script);
			scriptControl.ItemDeleted += new EventHandler(TriggerItemDeleted);
			return scriptControl;
		}
		#region IDeletable Members

		public void Delete()
		{
			script.Delete();
		}

		#endregion
	}
}
