/*
 * Holds one alert for a user on a folder, built either from an alert row or from a folder plus a
 * user name. The folder itself is loaded by id only when GetFolder is first called, and then
 * cached. Delete removes alerts by user name and folder id.
 */
using System;
using System.Data;

namespace FreeFlow.Administration
{
	public class Alert : DatabaseAware, IDeletable 
	{
		private string userName;

		private string folderName;
		private string folderId;
		/// <summary>
		/// Cache for GetFolder. Neither constructor sets it, so the first call queries the server
		/// even when the alert was built from a Folder.
		/// </summary>
		private Folder folder;

		private string message;
		private string subject;
		private int priority;

		private string mapName;
		private string stageName;
		private string engineName;

		private DateTime deadline;
		private DateTime updated;
		private string category;

		private int alertNumber;

		#region Constructors 

		internal Alert(Server server, IDataReader reader) : base(server) 
		{
			this.folderName = reader["eFolderName"].ToString();
			this.folderId = reader["eFolderID"].ToString();

			this.message = reader["eAlertMessage"].ToString();
			this.subject = reader["eSubject"].ToString();
			this.priority = Convert.ToInt32(reader["ePriority"]);

			this.mapName = reader["eMapName"].ToString();
			this.stageName = reader["eStageName"].ToString();
			this.engineName = reader["eEngineName"].ToString();

			// Cast directly, so the deadline column must hold a date; a DBNull here throws
			// InvalidCastException.
			this.deadline = (DateTime)reader["eDeadline"];

			// A missing update time becomes Constants.NullDateTime rather than DateTime's default.
			if (reader["eUpdated"] != DBNull.Value)
				this.updated = (DateTime)reader["eUpdated"];
			else
				this.updated = Constants.NullDateTime;

			this.userName = reader["eUserName"].ToString();
			this.category = reader["eCategory"].ToString();

			// A missing number leaves alertNumber at 0.
			if (reader["eAlertNr"] != DBNull.Value)
				this.alertNumber = Convert.ToInt32(reader["eAlertNr"]);
		}

		/// <summary>
		/// Builds an alert from a folder's current values. The engine name is not set and stays
		/// null, and the alert number is fixed at 1.
		/// </summary>
		internal Alert(Server server, Folder folder, string userName) : base(server) 
		{
			this.userName = userName;

			this.folderName = folder.Name;
			this.folderId =  folder.FolderId;
			this.message = folder.AlertMessage;
			this.subject = folder.Subject;
			this.priority = folder.Priority;

			this.mapName = folder.MapName;
			this.stageName = folder.StageName;

			this.deadline = folder.Deadline;
			this.updated = folder.Updated;
			this.category = folder.Category;

			this.alertNumber = 1;
		}

		#endregion Constructors

		public string UserName 
		{
			get { return this.userName; }
		}

		public string FolderName 
		{
			get { return this.folderName; }
		}

		public string FolderId 
		{
			get { return this.folderId; }
		}

		public Folder GetFolder()
		{
			// If the server returns null, the field stays null and the next call fetches again.
			if (this.folder == null)
				this.folder = this.Server.GetFolder(this.folderId);
			return this.folder;
		}

		public string Message 
		{
			get { return this.message; }
		}

		public string Subject 
		{
			get { return this.subject; }
		}

		public int Priority 
		{
			get { return this.priority; }
		}

		public string MapName 
		{
			get { return this.mapName; }
		}

		public string StageName 
		{
			get { return this.stageName; }
		}

		public string EngineName 
		{
			get { return this.engineName; }
		}

		public DateTime Deadline 
		{
			get { return this.deadline; }
		}

		public DateTime Updated 
		{
			get { return this.updated; }
		}

		public string Category 
		{
			get { return this.category; }
		}

		public int AlertNumber 
		{
			get { return this.alertNumber; }
		}

		public void Delete()
		{
			// Matches on user and folder id only, so it removes every alert row for that pair,
			// whatever its alert number.
			this.Server.ExecuteNonQuery(
				String.Format(
				"DELETE FROM eAlert WHERE eUserName = '{0}' AND eFolderID = '{1}'", 
				SqlEscape(this.userName), 
				SqlEscape(this.folderId)));
		}

		public override string ToString()
		{
			return this.userName;
		}
	}
}
