using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The authentication scripts: script attachments (eAttachment) owned by "oa", by name.
	/// </summary>
	public class AuthenticationScriptCollection : List<AuthenticationScript>
	{
		private Server server;

		internal AuthenticationScriptCollection(Server server)
		{
			this.server = server;
			using (IDataReader reader = server.ExecuteReader("SELECT eKey, eContents FROM eAttachment WHERE eKey LIKE ? ORDER BY eKey", (int)AttachmentType.Script + "\toa\t%"))
			{
				while (reader.Read())
				{
					AttachmentType type;
					string owner, name;
					Attachment.ParseKey(reader["eKey"].ToString(), out type, out owner, out name);
					byte[] data = reader["eContents"] as byte[];
					Add(new AuthenticationScript(server, this, name, data));
				}
			}
		}

		/// <summary>
		/// The script named after the server's guest user, which signs in guests; null when there
		/// is none.
		/// </summary>
		public AuthenticationScript GuestUserScript
		{
			get
			{
				foreach (AuthenticationScript script in this)
				{
					if (script.Name == server.GuestUserName)
						return script;
				}
				return null;
			}
		}
	}
}
