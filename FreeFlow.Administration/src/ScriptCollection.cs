using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The scripts of a procedure or a map: its Script and Jscript attachments, ordered by key.
	/// </summary>
	public class ScriptCollection : List<Script>, IRefreshable
	{
		private Server server;
		private string owner;

		public ScriptCollection(Server server, Procedure procedure) : this(server, procedure.Name)
		{
		}

		internal ScriptCollection(Server server, string owner)
		{
			this.server = server;
			this.owner = owner;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT eKey FROM eAttachment WHERE eKey LIKE ? OR eKey LIKE ? ORDER BY eKey",
				(int)AttachmentType.Script + "\t" + owner + "\t%", (int)AttachmentType.Jscript + "\t" + owner + "\t%"))
			{
				while (reader.Read())
					Add(new Script(server, reader));
			}
		}
	}
}
