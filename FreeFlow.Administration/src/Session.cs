using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region SessionCollection
	/// <summary>
	/// The users' sessions with the engine (eSession), by user name.
	/// </summary>
	public class SessionCollection : List<Session>, IRefreshable
	{
		private Server server;

		internal SessionCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eSession ORDER BY eUserName, eLogonTime"))
			{
				while (reader.Read())
					Add(new Session(reader));
			}
		}
	}
	#endregion

	#region Session
	/// <summary>
	/// A user's session with the engine.
	/// </summary>
	public class Session
	{
		private string sessionId;
		private string userName;
		private DateTime logonTime;
		private DateTime lastAccess;
		private string clientAddress;

		internal Session(IDataReader reader)
		{
			sessionId = reader["eSessionID"].ToString();
			userName = reader["eUserName"].ToString();
			logonTime = (DateTime)reader["eLogonTime"];
			// A session not used since logon has no last access; it reads as Constants.NullDateTime.
			if (reader["eLastAccess"] != DBNull.Value)
				lastAccess = (DateTime)reader["eLastAccess"];
			else
				lastAccess = Constants.NullDateTime;
			clientAddress = reader["eClientAddress"].ToString();
		}

		public string SessionId { get { return sessionId; } }
		public string UserName { get { return userName; } }
		public DateTime LogonTime { get { return logonTime; } }
		public DateTime LastAccess { get { return lastAccess; } }
		public string ClientAddress { get { return clientAddress; } }
	}
	#endregion
}
