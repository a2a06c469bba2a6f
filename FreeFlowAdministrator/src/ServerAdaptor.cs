/*
 * Represents a server as a tree entry whose text, image and panel all come from that server.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree entry for the server itself; its panel is the server settings.
	/// </summary>
	public class ServerAdaptor : Adaptor, IRefreshable
	{
		private Server server;

		public ServerAdaptor(Server server)
		{
			this.server = server;
		}

		public override string Text
		{
			get { return server.Name; }
		}

		public override object Object
		{
			get { return server; }
		}

		public override int ImageIndex
		{
			get { return (int)ImageIndices.Logo; }
		}

		/// <summary>
		/// A new settings control is built and loaded on every call.
		/// </summary>
		public override Control GetRenderer()
		{
			ServerSettingsControl control = new ServerSettingsControl();
			control.LoadServerSettings(server);
			return control;
		}

		/// <summary>
		/// Refreshing is passed straight to the held server.
		/// </summary>
		public void Refresh()
		{
			server.Refresh();
		}
	}
}
