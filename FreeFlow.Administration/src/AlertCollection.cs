using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The alerts of one type (to-do, watch or deletion) for a user or for a folder. Add and
	/// Remove(Alert) write to the database; IList.Remove only takes the alert off the list.
	/// </summary>
	public class AlertCollection : List<Alert>
	{
		private Server server;
		private AlertType type;

		internal AlertCollection(Server server, AlertType type, string userName, string folderId)
		{
			this.server = server;
			this.type = type;
			string sql = "SELECT * FROM eAlert WHERE eAlertType = ? AND " + (userName != null ? "eUserName = ?" : "eFolderID = ?") + " ORDER BY eUserName, eFolderID";
			using (IDataReader reader = server.ExecuteReader(sql, AlertHelper.AlertTypeString(type), userName ?? folderId))
			{
				while (reader.Read())
					base.Add(new Alert(server, reader));
			}
		}

		/// <summary>
		/// Alerts the user about the folder.
		/// </summary>
		public void Add(Folder folder, string userName)
		{
			Add(new Alert(server, folder, userName));
		}

		/// <summary>
		/// Stores the alert as one of this collection's type and adds it to the list.
		/// </summary>
		public new void Add(Alert alert)
		{
			server.ExecuteNonQuery(null,
				"INSERT INTO eAlert (eAlertType, eAlertTime, eUserName, eFolderID, eFolderName, eAlertMessage, eSubject, ePriority, eMapName, eStageName, eEngineName, eDeadline, eUpdated, eCategory, eAlertNr) " +
				"VALUES (?, " + server.GetDate + ", ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				AlertHelper.AlertTypeString(type), alert.UserName, alert.FolderId, alert.FolderName, alert.Message, alert.Subject, alert.Priority,
				alert.MapName, alert.StageName, (object)alert.EngineName ?? DBNull.Value, alert.Deadline, alert.Updated, alert.Category, alert.AlertNumber);
			base.Add(alert);
		}

		/// <summary>
		/// Deletes the alert from the database and takes it off the list.
		/// </summary>
		public new void Remove(Alert alert)
		{
			alert.Delete();
			base.Remove(alert);
		}

		public bool ContainsUser(string userName)
		{
			foreach (Alert alert in this)
			{
				if (alert.UserName == userName)
					return true;
			}
			return false;
		}
	}
}
