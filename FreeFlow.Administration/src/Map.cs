using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region Enumerations
	/// <summary>
	/// The kind of a stage (eStage.eStageType).
	/// </summary>
	public enum StageType
	{
		Normal,
		InputQueue,
		Resequencer,
		PrintAggregator,
		Join,
		PrintElementRouter,
		CDScanner
	}

	/// <summary>
	/// The kind of an action (eAction.eActionType).
	/// </summary>
	public enum ActionType
	{
		User
	}

	/// <summary>
	/// What an action that leaves the folder at its stage does with the to-do list.
	/// </summary>
	public enum LoopbackOption
	{
		None,
		RebuildToDoList,
		RemoveFromToDoList,
		LeaveIt
	}
	#endregion

	#region MapCollection
	/// <summary>
	/// The maps of the database, or of one procedure (eMap), ordered by name.
	/// </summary>
	public class MapCollection : List<Map>, IRefreshable
	{
		private Server server;
		private string procedureName;

		public MapCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public MapCollection(Server server, string procedureName)
		{
			this.server = server;
			this.procedureName = procedureName;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = procedureName == null
				? server.ExecuteReader("SELECT * FROM eMap ORDER BY eMapName")
				: server.ExecuteReader("SELECT * FROM eMap WHERE eProcedureName = ? ORDER BY eMapName", procedureName))
			{
				while (reader.Read())
					Add(new Map(server, reader));
			}
		}
	}
	#endregion

	#region Map
	/// <summary>
	/// A map of a procedure: its stages, the actions between them, and the folders going
	/// through it. Only the name can be changed; ApplyChanges renames the map everywhere.
	/// </summary>
	public class Map : DatabaseAware, IRefreshable, IDeletable, IUpdatable
	{
		#region member variables
		private string name;
		private string oldName;
		private string procedureName;
		private string subject;
		private string prefix;
		private string limitAccessTo;
		private string tableName;
		private int suffixSize;
		private int currentFolderSuffix;
		private bool delegateEvents;
		private bool delegateEventsBeforeLocal;
		private bool isAdministration;

		private StageCollection stages;
		private ActionCollection creationActions;
		private FolderCollection folders;
		private FormCollection forms;
		private ColumnCollection variables;
		private ScriptCollection scripts;
		private DesignerLog designerLog;
		private AttachmentCollection attachments;
		/// <summary>
		/// Action collections whose actions read their statistics from this map.
		/// </summary>
		internal List<ActionCollection> actionCollections = new List<ActionCollection>();
		#endregion

		internal Map(Server server, IDataReader reader) : base(server)
		{
			Read(reader);
		}

		private void Read(IDataReader reader)
		{
			name = oldName = reader["eMapName"].ToString();
			procedureName = reader["eProcedureName"].ToString();
			subject = reader["eSubject"].ToString();
			prefix = reader["ePrefix"].ToString();
			limitAccessTo = reader["eLimitAccessTo"].ToString();
			tableName = reader["eTableName"].ToString();
			suffixSize = Convert.ToInt32(reader["eSuffixSize"]);
			currentFolderSuffix = Convert.ToInt32(reader["eCurrentSuffix"]);
			isAdministration = Convert.ToBoolean(reader["eIsAdministration"]);
			// Event delegation came with schema 7.5, as the map's details show it.
			if (Server.SchemaVersion >= SchemaVersion.Version75)
			{
				delegateEvents = Convert.ToBoolean(reader["eDelegateEvents"]);
				delegateEventsBeforeLocal = Convert.ToBoolean(reader["eDelegateEventsBeforeLocal"]);
			}
		}

		#region Properties
		/// <summary>
		/// The name of the map. A new name is written by ApplyChanges.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string ProcedureName { get { return procedureName; } }
		public string Subject { get { return subject; } }
		/// <summary>
		/// The prefix of the folder names of the map.
		/// </summary>
		public string Prefix { get { return prefix; } }
		public string LimitAccessTo { get { return limitAccessTo; } }
		/// <summary>
		/// The table holding the map's variables, one row per folder.
		/// </summary>
		public string TableName { get { return tableName; } }
		public int SuffixSize { get { return suffixSize; } }
		public int CurrentFolderSuffix { get { return currentFolderSuffix; } }
		public bool DelegateEvents { get { return delegateEvents; } }
		public bool DelegateEventsBeforeLocal { get { return delegateEventsBeforeLocal; } }
		/// <summary>
		/// An administration map offers forms only, and has no stages.
		/// </summary>
		public bool IsAdministration { get { return isAdministration; } }

		/// <summary>
		/// The number of folders of the map that are not archived.
		/// </summary>
		public int ActiveFolderCount
		{
			get { return Convert.ToInt32(Server.ExecuteScalar("SELECT COUNT(*) FROM eFolder WHERE eMapName = ? AND eArchived = 0", oldName)); }
		}
		#endregion

		#region Collections
		public StageCollection Stages
		{
			get
			{
				if (stages == null)
					stages = new StageCollection(Server, this);
				return stages;
			}
		}

		/// <summary>
		/// The actions that create a folder: those with no from-stage.
		/// </summary>
		public ActionCollection CreationActions
		{
			get
			{
				if (creationActions == null)
					creationActions = new ActionCollection(Server, this, null);
				return creationActions;
			}
		}

		public FolderCollection Folders
		{
			get
			{
				if (folders == null)
					folders = new FolderCollection(Server, this, null);
				return folders;
			}
		}

		/// <summary>
		/// The forms of the map's procedure.
		/// </summary>
		public FormCollection Forms
		{
			get
			{
				if (forms == null)
					forms = new FormCollection(Server, procedureName);
				return forms;
			}
		}

		/// <summary>
		/// The variables of the map: the columns of its table, without the folder ID.
		/// </summary>
		public ColumnCollection Variables
		{
			get
			{
				if (variables == null)
					variables = new ColumnCollection(Server, tableName, false);
				return variables;
			}
		}

		public ScriptCollection Scripts
		{
			get
			{
				if (scripts == null)
					scripts = new ScriptCollection(Server, oldName);
				return scripts;
			}
		}

		/// <summary>
		/// The designer log of the map's procedure.
		/// </summary>
		public DesignerLog DesignerLog
		{
			get
			{
				if (designerLog == null)
					designerLog = new DesignerLog(Server, this);
				return designerLog;
			}
		}

		public AttachmentCollection Attachments
		{
			get
			{
				if (attachments == null)
					attachments = new AttachmentCollection(Server, AttachmentType.Map, oldName);
				return attachments;
			}
		}
		#endregion

		#region Operations
		/// <summary>
		/// Reads the statistics of the stages and actions of the map from the folders' history:
		/// how many folders left each stage and how long they stayed there, and how many folders
		/// took each action and how often.
		/// </summary>
		public void GetStatistics()
		{
			Dictionary<string, List<string>> stageFolders = new Dictionary<string, List<string>>();
			Dictionary<string, TimeSpan> stageTime = new Dictionary<string, TimeSpan>();
			Dictionary<string, int> stageTimed = new Dictionary<string, int>();
			Dictionary<string, List<string>> actionFolders = new Dictionary<string, List<string>>();
			Dictionary<string, int> actionEvents = new Dictionary<string, int>();

			using (IDataReader reader = Server.ExecuteReader("SELECT H.eFolderID, H.eFromStage, H.eToStage, H.eActionName, H.eEntryTime, H.eEventTime FROM eHistory H, eFolder F WHERE H.eFolderID = F.eFolderID AND F.eMapName = ? ORDER BY H.eFolderID, H.eEventTime", oldName))
			{
				string folderId = null;
				// When the current folder entered each stage.
				Dictionary<string, DateTime> entered = new Dictionary<string, DateTime>();
				while (reader.Read())
				{
					if (folderId != reader["eFolderID"].ToString())
					{
						folderId = reader["eFolderID"].ToString();
						entered.Clear();
					}
					string action = reader["eActionName"].ToString();
					if (!actionFolders.ContainsKey(action))
					{
						actionFolders[action] = new List<string>();
						actionEvents[action] = 0;
					}
					if (!actionFolders[action].Contains(folderId))
						actionFolders[action].Add(folderId);
					actionEvents[action]++;

					string from = reader["eFromStage"].ToString().Trim();
					string to = reader["eToStage"].ToString().Trim();
					DateTime time = Convert.ToDateTime(reader["eEventTime"]);
					// A loopback leaves the folder where it is.
					if (to.Length == 0 || to == from)
						continue;
					if (from.Length > 0)
					{
						if (!stageFolders.ContainsKey(from))
						{
							stageFolders[from] = new List<string>();
							stageTime[from] = TimeSpan.Zero;
							stageTimed[from] = 0;
						}
						if (!stageFolders[from].Contains(folderId))
							stageFolders[from].Add(folderId);
						if (entered.ContainsKey(from))
						{
							stageTime[from] += time - entered[from];
							stageTimed[from]++;
						}
					}
					entered[to] = reader["eEntryTime"] == DBNull.Value ? time : Convert.ToDateTime(reader["eEntryTime"]);
				}
			}

			Dictionary<string, int> present = new Dictionary<string, int>();
			using (IDataReader reader = Server.ExecuteReader("SELECT eStageName, COUNT(*) FROM eFolder WHERE eMapName = ? AND eArchived = 0 GROUP BY eStageName", oldName))
			{
				while (reader.Read())
					present[reader[0].ToString().Trim()] = Convert.ToInt32(reader[1]);
			}

			foreach (Stage stage in Stages)
			{
				string key = stage.Name.Trim();
				stage.foldersPassThroughCount = stageFolders.ContainsKey(key) ? stageFolders[key].Count : 0;
				stage.eventCount = stage.foldersPassThroughCount + (present.ContainsKey(key) ? present[key] : 0);
				stage.averageTime = stageTimed.ContainsKey(key) && stageTimed[key] > 0 ? TimeSpan.FromTicks(stageTime[key].Ticks / stageTimed[key]) : TimeSpan.Zero;
			}
			foreach (ActionCollection collection in actionCollections)
			{
				foreach (Action action in collection)
				{
					action.foldersPassThroughCount = actionFolders.ContainsKey(action.Name) ? actionFolders[action.Name].Count : 0;
					action.eventCount = actionEvents.ContainsKey(action.Name) ? actionEvents[action.Name] : 0;
				}
			}
		}

		/// <summary>
		/// Deletes the old stages of the map: those no action leads from or to any more, and
		/// where no folder is left.
		/// </summary>
		/// <returns>The number of stages purged</returns>
		public int PurgeStages()
		{
			int count = Server.ExecuteNonQuery(null,
				"DELETE FROM eStage WHERE eMapName = ? " +
				"AND eStageName NOT IN (SELECT eStageName FROM eAction WHERE eMapName = ? AND eStageName IS NOT NULL) " +
				"AND eStageName NOT IN (SELECT eToStage FROM eAction WHERE eMapName = ? AND eToStage IS NOT NULL) " +
				"AND eStageName NOT IN (SELECT eStageName FROM eFolder WHERE eMapName = ? AND eStageName IS NOT NULL)",
				oldName, oldName, oldName, oldName);
			stages = null;
			return count;
		}

		/// <summary>
		/// Deletes the map, its stages, actions and attachments.
		/// </summary>
		public void Delete()
		{
			using (IDbTransaction trans = Server.BeginTransaction())
			{
				Delete(trans);
				trans.Commit();
			}
		}

		/// <summary>
		/// Deletes the map, its stages, actions and attachments within a transaction.
		/// </summary>
		public void Delete(IDbTransaction transaction)
		{
			Server.ExecuteNonQuery(transaction, "DELETE FROM eAction WHERE eMapName = ?", oldName);
			Server.ExecuteNonQuery(transaction, "DELETE FROM eStage WHERE eMapName = ?", oldName);
			Server.ExecuteNonQuery(transaction, "DELETE FROM eStart WHERE eMapName = ?", oldName);
			Server.ExecuteNonQuery(transaction, "DELETE FROM eAttachment WHERE eKey LIKE ?", (int)AttachmentType.Map + "\t" + oldName + "\t%");
			Server.ExecuteNonQuery(transaction, "DELETE FROM eMap WHERE eMapName = ?", oldName);
		}

		/// <summary>
		/// Writes a new name of the map to the map and to everything that names it.
		/// </summary>
		public void ApplyChanges()
		{
			if (name == oldName)
				return;
			using (IDbTransaction trans = Server.BeginTransaction())
			{
				foreach (string table in new string[] { "eMap", "eStage", "eAction", "eStart", "eFolder", "eAlert", "eEvent" })
					Server.ExecuteNonQuery(trans, "UPDATE " + table + " SET eMapName = ? WHERE eMapName = ?", name, oldName);
				string oldKey = (int)AttachmentType.Map + "\t" + oldName + "\t";
				Server.ExecuteNonQuery(trans, "UPDATE eAttachment SET eKey = ? + SUBSTRING(eKey, ?, 400) WHERE SUBSTRING(eKey, 1, ?) = ?",
					(int)AttachmentType.Map + "\t" + name + "\t", oldKey.Length + 1, oldKey.Length, oldKey);
				trans.Commit();
			}
			oldName = name;
		}

		/// <summary>
		/// Reads the map again, and drops its collections so they are read again on next use.
		/// </summary>
		public void Refresh()
		{
			using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eMap WHERE eMapName = ?", oldName))
			{
				if (!reader.Read())
					throw new ItemDeletedException("The map " + oldName + " has been deleted");
				Read(reader);
			}
			stages = null;
			creationActions = null;
			folders = null;
			forms = null;
			variables = null;
			scripts = null;
			designerLog = null;
			attachments = null;
			actionCollections.Clear();
		}

		/// <summary>
		/// Resets the folder suffix, so new folders are numbered from 1 again.
		/// </summary>
		public void ResetFolderSuffix()
		{
			Server.ExecuteNonQuery(null, "UPDATE eMap SET eCurrentSuffix = 0 WHERE eMapName = ?", oldName);
		}
		#endregion
	}
	#endregion

	#region StageCollection
	/// <summary>
	/// The stages of a map (eStage), ordered by name.
	/// </summary>
	public class StageCollection : List<Stage>, IRefreshable
	{
		private Server server;
		private Map map;

		internal StageCollection(Server server, Map map)
		{
			this.server = server;
			this.map = map;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eStage WHERE eMapName = ? ORDER BY eStageName", map.Name))
			{
				while (reader.Read())
					Add(new Stage(server, map, reader));
			}
		}
	}
	#endregion

	#region ActionCollection
	/// <summary>
	/// The actions of a map that leave one stage, or that create a folder (no stage), in
	/// action ID order.
	/// </summary>
	public class ActionCollection : List<Action>, IRefreshable
	{
		private Server server;
		private Map map;
		private string stageName;

		public ActionCollection(Server server, string mapName, string stageName)
			: this(server, ReadMap(server, mapName), stageName)
		{
		}

		internal ActionCollection(Server server, Map map, string stageName)
		{
			this.server = server;
			this.map = map;
			this.stageName = stageName == null ? "" : stageName.Trim();
			map.actionCollections.Add(this);
			Refresh();
		}

		private static Map ReadMap(Server server, string mapName)
		{
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eMap WHERE eMapName = ?", mapName))
			{
				if (!reader.Read())
					throw new ItemDeletedException("The map " + mapName + " has been deleted");
				return new Map(server, reader);
			}
		}

		public void Refresh()
		{
			Clear();
			// A creation action's group and description are kept with its entry in eStart.
			using (IDataReader reader = server.ExecuteReader("SELECT A.*, S.eGroupName, S.eDescription FROM eAction A LEFT JOIN eStart S ON S.eMapName = A.eMapName AND S.eActionName = A.eActionName WHERE A.eMapName = ? ORDER BY A.eActionID", map.Name))
			{
				while (reader.Read())
				{
					Action action = new Action(server, map, reader);
					if (action.FromStage == stageName)
						Add(action);
				}
			}
		}
	}
	#endregion

	#region FieldUsageCollection
	/// <summary>
	/// How an action's form uses each field, read from eAction.eFieldUsage as
	/// "field=usage" pairs separated by semicolons.
	/// </summary>
	public class FieldUsageCollection : Dictionary<string, FieldUsage>
	{
		internal FieldUsageCollection(IDataReader reader)
		{
			foreach (string pair in reader["eFieldUsage"].ToString().Split(';'))
			{
				int index = pair.IndexOf('=');
				if (index > 0)
					this[pair.Substring(0, index)] = (FieldUsage)Enum.Parse(typeof(FieldUsage), pair.Substring(index + 1), true);
			}
		}
	}
	#endregion
}
