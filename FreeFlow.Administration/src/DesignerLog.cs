using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region DesignerLogSources
	/// <summary>
	/// The sources of designer log entries (eLog.eSource 'Designer', 'Engine', 'Authentication').
	/// </summary>
	[Flags]
	public enum DesignerLogSources
	{
		DesignerPublishing = 1,
		EngineError = 2,
		AuthenticationFailure = 4
	}
	#endregion

	#region DesignerLog
	/// <summary>
	/// Entries of the designer log (eLog), newest first: those of some sources, or those of one
	/// procedure, user or folder. Removing one through IList.RemoveAt (as a grid deletes) deletes
	/// it from the database; Clear deletes every entry of the log.
	/// </summary>
	public class DesignerLog : List<DesignerLogEntry>, IList, IRefreshable, IClearable
	{
		private Server server;
		private string where;
		private object[] values;

		public DesignerLog(Server server, DesignerLogSources sources)
		{
			List<object> names = new List<object>();
			if ((sources & DesignerLogSources.DesignerPublishing) != 0)
				names.Add("Designer");
			if ((sources & DesignerLogSources.EngineError) != 0)
				names.Add("Engine");
			if ((sources & DesignerLogSources.AuthenticationFailure) != 0)
				names.Add("Authentication");
			string marks = "?";
			for (int i = 1; i < names.Count; i++)
				marks += ", ?";
			Load(server, "eSource IN (" + marks + ")", names.ToArray());
		}

		public DesignerLog(Server server, Procedure procedure)
		{
			Load(server, "eProcedureName = ?", procedure.Name);
		}

		internal DesignerLog(Server server, User user)
		{
			Load(server, "eUserName = ?", user.Name);
		}

		internal DesignerLog(Server server, Folder folder)
		{
			Load(server, "eFolderID = ?", folder.FolderId);
		}

		internal DesignerLog(Server server, Map map)
		{
			Load(server, "eProcedureName = ?", map.ProcedureName);
		}

		private void Load(Server server, string where, params object[] values)
		{
			this.server = server;
			this.where = where;
			this.values = values;
			Refresh();
		}

		public void Refresh()
		{
			base.Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eLog WHERE " + where + " ORDER BY eTime DESC, eLogID DESC", values))
			{
				while (reader.Read())
					Add(new DesignerLogEntry(server, reader));
			}
		}

		/// <summary>
		/// Deletes every entry of this log from the database.
		/// </summary>
		public new void Clear()
		{
			server.ExecuteNonQuery(null, "DELETE FROM eLog WHERE " + where, values);
			base.Clear();
		}

		/// <summary>
		/// Deletes the entries of this log older than the given number of days.
		/// </summary>
		/// <returns>The number of entries deleted</returns>
		public int DeleteEntriesOlderThan(int days)
		{
			object[] args = new object[values.Length + 1];
			values.CopyTo(args, 0);
			args[values.Length] = DateTime.Now.AddDays(-days);
			int count = server.ExecuteNonQuery(null, "DELETE FROM eLog WHERE " + where + " AND eTime < ?", args);
			Refresh();
			return count;
		}

		void IList.RemoveAt(int index)
		{
			this[index].Delete();
			RemoveAt(index);
		}
	}
	#endregion

	#region DesignerLogEntry
	/// <summary>
	/// One entry of the designer log.
	/// </summary>
	public class DesignerLogEntry : DatabaseAware, IDeletable
	{
		private int id;
		private string source;
		private DateTime time;
		private string userName;
		private string description;
		private string details;
		private string detectedByClass;
		private string detectedByMethod;

		internal DesignerLogEntry(Server server, IDataReader reader) : base(server)
		{
			id = Convert.ToInt32(reader["eLogID"]);
			source = reader["eSource"].ToString();
			time = Convert.ToDateTime(reader["eTime"]);
			userName = reader["eUserName"].ToString();
			description = reader["eDescription"].ToString();
			details = reader["eDetails"].ToString();
			detectedByClass = reader["eDetectedByClass"].ToString();
			detectedByMethod = reader["eDetectedByMethod"].ToString();
		}

		#region Properties
		/// <summary>
		/// "Designer", "Engine" or "Authentication".
		/// </summary>
		public string Source { get { return source; } }
		public DateTime Time { get { return time; } }
		public string UserName { get { return userName; } }
		public string Description { get { return description; } }
		public string Details { get { return details; } }
		public string DetectedByClass { get { return detectedByClass; } }
		public string DetectedByMethod { get { return detectedByMethod; } }
		#endregion

		public void Delete()
		{
			Server.ExecuteNonQuery(null, "DELETE FROM eLog WHERE eLogID = ?", id);
		}
	}
	#endregion
}
