using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace FreeFlow.Administration
{
	#region FolderCollection
	/// <summary>
	/// The folders of a map, of one stage of it, or the children of a folder.
	/// </summary>
	public class FolderCollection : List<Folder>, IRefreshable
	{
		private Server server;
		private string sql;
		private object[] values;

		/// <summary>
		/// The folders of the map, or of one of its stages when stageName is not null.
		/// </summary>
		internal FolderCollection(Server server, Map map, string stageName)
			: this(server, stageName == null ? "eMapName = ?" : "eMapName = ? AND eStageName = ?",
				stageName == null ? new object[] { map.Name } : new object[] { map.Name, stageName })
		{
		}

		internal FolderCollection(Server server, string where, params object[] values)
		{
			this.server = server;
			this.sql = "SELECT * FROM eFolder WHERE " + where + " ORDER BY eFolderID";
			this.values = values;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader(sql, values))
			{
				while (reader.Read())
					Add(new Folder(server, reader));
			}
		}
	}
	#endregion

	#region Folder
	/// <summary>
	/// A folder (a row of eFolder): one case going through a map. Name, subject, category and
	/// priority are kept on the object until ApplyChanges.
	/// </summary>
	public class Folder : DatabaseAware, IUpdatable, IRefreshable, IDeletable
	{
		private string folderId;
		private string name;
		private string subject;
		private string category;
		private int priority;
		private string alertMessage;
		private string mapName;
		private string stageName;
		private string originator;
		private string parentFolderId;
		private string lockedBy;
		private string lockedAction;
		private DateTime deadline;
		private DateTime updated;
		private DateTime created;
		private DateTime entryTime;
		private DateTime lockedSince;
		private bool isArchived;

		private Folder parent;
		private AlertCollection toDoList;
		private AlertCollection watchList;
		private AlertCollection deletionList;
		private SortedList customVariables;
		private DesignerLog designerLog;
		private FolderCollection childFolders;
		private AttachmentCollection attachments;
		private List<HistoryItem> history;
		private List<FolderNote> notes;
		private List<FolderFlag> waitingForFlags;
		private List<FolderTimer> waitingForTimers;

		#region Constructors
		/// <summary>
		/// Reads the folder with the given id.
		/// </summary>
		/// <exception cref="ItemDeletedException">There is no such folder</exception>
		public Folder(Server server, string folderId) : base(server)
		{
			this.folderId = folderId;
			Refresh();
		}

		internal Folder(Server server, IDataReader reader) : base(server)
		{
			Read(reader);
		}

		private void Read(IDataReader reader)
		{
			folderId = reader["eFolderID"].ToString();
			name = reader["eFolderName"].ToString();
			subject = reader["eSubject"].ToString();
			category = reader["eCategory"].ToString();
			priority = Convert.ToInt32(reader["ePriority"]);
			alertMessage = reader["eAlertMessage"].ToString();
			mapName = reader["eMapName"].ToString();
			stageName = reader["eStageName"].ToString();
			originator = reader["eOriginator"].ToString();
			parentFolderId = reader["eParentFolderID"].ToString();
			lockedBy = reader["eLockedBy"].ToString();
			lockedAction = reader["eLockedAction"].ToString();
			deadline = ReadTime(reader, "eDeadline");
			updated = ReadTime(reader, "eUpdated");
			created = ReadTime(reader, "eCreated");
			entryTime = ReadTime(reader, "eEntryTime");
			lockedSince = ReadTime(reader, "eLockedSince");
			isArchived = Convert.ToBoolean(reader["eArchived"]);
		}

		/// <summary>
		/// A null time reads as Constants.NullDateTime.
		/// </summary>
		private static DateTime ReadTime(IDataReader reader, string column)
		{
			if (reader[column] == DBNull.Value)
				return Constants.NullDateTime;
			return (DateTime)reader[column];
		}
		#endregion

		#region Properties
		public string FolderId { get { return folderId; } }
		public string AlertMessage { get { return alertMessage; } }
		public string MapName { get { return mapName; } }
		public string StageName { get { return stageName; } }
		public string Originator { get { return originator; } }
		public string ParentFolderId { get { return parentFolderId; } }
		public string LockedBy { get { return lockedBy; } }
		public string LockedAction { get { return lockedAction; } }
		public DateTime Deadline { get { return deadline; } }
		public DateTime Updated { get { return updated; } }
		public DateTime Created { get { return created; } }
		public DateTime EntryTime { get { return entryTime; } }
		public DateTime LockedSince { get { return lockedSince; } }
		public bool IsArchived { get { return isArchived; } }

		public bool IsLocked
		{
			get { return lockedBy.Trim().Length > 0; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Subject
		{
			get { return subject; }
			set { subject = value; }
		}

		public string Category
		{
			get { return category; }
			set { category = value; }
		}

		public int Priority
		{
			get { return priority; }
			set { priority = value; }
		}

		public AlertCollection ToDoList
		{
			get
			{
				if (toDoList == null)
					toDoList = new AlertCollection(Server, AlertType.ToDo, null, folderId);
				return toDoList;
			}
		}

		public AlertCollection WatchList
		{
			get
			{
				if (watchList == null)
					watchList = new AlertCollection(Server, AlertType.Watch, null, folderId);
				return watchList;
			}
		}

		public AlertCollection DeletionList
		{
			get
			{
				if (deletionList == null)
					deletionList = new AlertCollection(Server, AlertType.Deletion, null, folderId);
				return deletionList;
			}
		}

		/// <summary>
		/// The folder's row in its map's table, by column name (eFolderID left out). Empty when
		/// the map has no table.
		/// </summary>
		public SortedList CustomVariables
		{
			get
			{
				if (customVariables == null)
				{
					customVariables = new SortedList();
					string tableName = Convert.ToString(Server.ExecuteScalar("SELECT eTableName FROM eMap WHERE eMapName = ?", mapName));
					if (tableName.Trim().Length > 0)
					{
						using (IDataReader reader = Server.ExecuteReader("SELECT * FROM " + tableName + " WHERE eFolderID = ?", folderId))
						{
							if (reader.Read())
							{
								for (int i = 0; i < reader.FieldCount; i++)
								{
									if (string.Compare(reader.GetName(i), "eFolderID", true) != 0)
										customVariables[reader.GetName(i)] = reader[i];
								}
							}
						}
					}
				}
				return customVariables;
			}
		}

		public DesignerLog DesignerLog
		{
			get
			{
				if (designerLog == null)
					designerLog = new DesignerLog(Server, this);
				return designerLog;
			}
		}

		public FolderCollection ChildFolders
		{
			get
			{
				if (childFolders == null)
					childFolders = new FolderCollection(Server, "eParentFolderID = ?", folderId);
				return childFolders;
			}
		}

		public AttachmentCollection Attachments
		{
			get
			{
				if (attachments == null)
					attachments = new AttachmentCollection(Server, AttachmentType.Folder, folderId);
				return attachments;
			}
		}

		/// <summary>
		/// The folder's history (eHistory), oldest first.
		/// </summary>
		public List<HistoryItem> History
		{
			get
			{
				if (history == null)
				{
					history = new List<HistoryItem>();
					using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eHistory WHERE eFolderID = ? ORDER BY eEventTime", folderId))
					{
						while (reader.Read())
							history.Add(new HistoryItem(reader));
					}
				}
				return history;
			}
		}

		/// <summary>
		/// The notes made on the folder's actions: the history entries that carry notes.
		/// </summary>
		public List<FolderNote> Notes
		{
			get
			{
				if (notes == null)
				{
					notes = new List<FolderNote>();
					foreach (HistoryItem item in History)
					{
						if (item.Notes.Trim().Length > 0)
							notes.Add(new FolderNote(item.EventTime, item.Notes, item.Action, item.User));
					}
				}
				return notes;
			}
		}

		/// <summary>
		/// The events (eEvent) waiting for a flag to be raised.
		/// </summary>
		public List<FolderFlag> WaitingForFlags
		{
			get
			{
				if (waitingForFlags == null)
				{
					waitingForFlags = new List<FolderFlag>();
					using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eEvent WHERE eFolderID = ? AND eFlagName <> '' ORDER BY eEventTime", folderId))
					{
						while (reader.Read())
							waitingForFlags.Add(new FolderFlag(reader["eFlagName"].ToString(), reader["eActionName"].ToString(), reader["eFlagFolderID"].ToString()));
					}
				}
				return waitingForFlags;
			}
		}

		/// <summary>
		/// The events (eEvent) waiting for a time, with no flag.
		/// </summary>
		public List<FolderTimer> WaitingForTimers
		{
			get
			{
				if (waitingForTimers == null)
				{
					waitingForTimers = new List<FolderTimer>();
					using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eEvent WHERE eFolderID = ? AND (eFlagName IS NULL OR eFlagName = '') ORDER BY eEventTime", folderId))
					{
						while (reader.Read())
							waitingForTimers.Add(new FolderTimer((DateTime)reader["eEventTime"], reader["eActionName"].ToString()));
					}
				}
				return waitingForTimers;
			}
		}
		#endregion

		#region Operations
		/// <summary>
		/// The parent folder, or null when there is none or it no longer exists.
		/// </summary>
		public Folder GetParent()
		{
			if (parent == null && parentFolderId.Trim().Length > 0)
				parent = Server.GetFolder(parentFolderId);
			return parent;
		}

		/// <summary>
		/// Clears the lock, so another user can action the folder.
		/// </summary>
		public void Unlock()
		{
			Server.ExecuteNonQuery(null, "UPDATE eFolder SET eLockedBy = NULL, eLockedAction = NULL, eLockedSince = NULL WHERE eFolderID = ?", folderId);
		}

		/// <summary>
		/// Opens the folder in the web client at the given address.
		/// </summary>
		public void OpenInClient(string webDllLocation)
		{
			Process.Start(webDllLocation + "?FolderID=" + Uri.EscapeDataString(folderId));
		}

		public void ApplyChanges()
		{
			Server.ExecuteNonQuery(null, "UPDATE eFolder SET eFolderName = ?, eSubject = ?, eCategory = ?, ePriority = ? WHERE eFolderID = ?",
				name, subject, category, priority, folderId);
		}

		/// <summary>
		/// Reads the folder again and drops the cached lists.
		/// </summary>
		/// <exception cref="ItemDeletedException">The folder is no longer in the database</exception>
		public void Refresh()
		{
			using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eFolder WHERE eFolderID = ?", folderId))
			{
				if (!reader.Read())
					throw new ItemDeletedException("The folder " + folderId + " has been deleted");
				Read(reader);
			}
			parent = null;
			toDoList = null;
			watchList = null;
			deletionList = null;
			customVariables = null;
			designerLog = null;
			childFolders = null;
			attachments = null;
			history = null;
			notes = null;
			waitingForFlags = null;
			waitingForTimers = null;
		}

		/// <summary>
		/// Deletes the folder with its alerts, waiting events, folder roles, attachments and its
		/// row in the map's table, in one transaction. The history is kept.
		/// </summary>
		public void Delete()
		{
			string tableName = Convert.ToString(Server.ExecuteScalar("SELECT eTableName FROM eMap WHERE eMapName = ?", mapName));
			using (IDbTransaction transaction = Server.BeginTransaction())
			{
				Server.ExecuteNonQuery(transaction, "DELETE FROM eAlert WHERE eFolderID = ?", folderId);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eEvent WHERE eFolderID = ?", folderId);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eAssignment WHERE eFolderID = ?", folderId);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eAttachment WHERE eKey LIKE ?", (int)AttachmentType.Folder + "\t" + folderId + "\t%");
				if (tableName.Trim().Length > 0)
					Server.ExecuteNonQuery(transaction, "DELETE FROM " + tableName + " WHERE eFolderID = ?", folderId);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eFolder WHERE eFolderID = ?", folderId);
				transaction.Commit();
			}
		}
		#endregion
	}
	#endregion

	#region Folder details
	/// <summary>
	/// A note made on an action of a folder.
	/// </summary>
	public class FolderNote
	{
		private DateTime time;
		private string note;
		private string action;
		private string user;

		internal FolderNote(DateTime time, string note, string action, string user)
		{
			this.time = time;
			this.note = note;
			this.action = action;
			this.user = user;
		}

		public DateTime Time { get { return time; } }
		public string Note { get { return note; } }
		public string Action { get { return action; } }
		public string User { get { return user; } }
	}

	/// <summary>
	/// An action of a folder waiting for a flag.
	/// </summary>
	public class FolderFlag
	{
		private string flagName;
		private string actionName;
		private string flagFolderId;

		internal FolderFlag(string flagName, string actionName, string flagFolderId)
		{
			this.flagName = flagName;
			this.actionName = actionName;
			this.flagFolderId = flagFolderId;
		}

		public string FlagName { get { return flagName; } }
		public string ActionName { get { return actionName; } }
		public string FlagFolderId { get { return flagFolderId; } }
	}

	/// <summary>
	/// An action of a folder waiting for a time.
	/// </summary>
	public class FolderTimer
	{
		private DateTime time;
		private string actionName;

		internal FolderTimer(DateTime time, string actionName)
		{
			this.time = time;
			this.actionName = actionName;
		}

		public DateTime Time { get { return time; } }
		public string ActionName { get { return actionName; } }
	}
	#endregion
}
