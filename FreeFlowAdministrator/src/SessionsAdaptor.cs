/*
 * Presents the session collection as a tree entry with the fixed label "Sessions". GetRenderer
 * returns a new SessionsControl loaded with the collection, and Refresh, from IRefreshable,
 * reloads it.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator 
{
	public class SessionsAdaptor : Adaptor, IRefreshable
	{
		private SessionCollection sessions;

		public SessionsAdaptor(SessionCollection sessions) 
		{
			this.sessions = sessions;
		}

		public override string Text 
		{
			get 
			{
				return "Sessions";
			}
		}

		public override Control GetRenderer() 
		{
			SessionsControl control = new SessionsControl();
			control.LoadSessions(sessions);
			return control;
		}

		public override object Object 
		{
			get 
			{
				return sessions;
			}
		}

		public void Refresh()
		{
			sessions.Refresh();
		}
	}
}
