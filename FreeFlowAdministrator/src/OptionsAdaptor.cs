/*
 * Shows the server options as a tree entry labelled "Options" with image 30 and no backing object.
 * Selecting it builds an OptionsControl loaded from the constructor's server.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for OptionsAdaptor.
	/// </summary>
	public class OptionsAdaptor : Adaptor
	{
		private Server server;
		public OptionsAdaptor(Server server)
		{
			this.server = server;
		}        
		#region Adaptor Members
		public override string Text
		{
			get
			{
				return "Options";
			}
		}
		public override object Object
		{
			get
			{
				return null;
			}
        }
		public override int ImageIndex
		{
			get {return 30;}
        }
		#endregion
		/// <summary>
		/// A new control is built and loaded on every call.
		/// </summary>
		public override Control GetRenderer()
		{
			OptionsControl control = new OptionsControl();
			control.LoadForServer(this.server);
			return control;
		}
	}
}
