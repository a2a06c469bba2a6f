using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The attachments (eAttachment) of one type, or of one type and owner, ordered by key.
	/// </summary>
	public class AttachmentCollection : List<Attachment>, IRefreshable
	{
		private Server server;
		private string keyPattern;
		private string owner;

		internal AttachmentCollection(Server server, AttachmentType type)
		{
			this.server = server;
			this.keyPattern = (int)type + "\t%";
			Refresh();
		}

		internal AttachmentCollection(Server server, AttachmentType type, string owner)
		{
			this.server = server;
			this.keyPattern = (int)type + "\t" + owner + "\t%";
			this.owner = owner;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT eKey, eSize FROM eAttachment WHERE eKey LIKE ? ORDER BY eKey", keyPattern))
			{
				while (reader.Read())
				{
					Attachment attachment = new Attachment(server, reader);
					// LIKE treats _ and % in the owner as wildcards, so the owner is compared exactly.
					if (owner == null || attachment.Owner == owner)
						Add(attachment);
				}
			}
		}
	}
}
