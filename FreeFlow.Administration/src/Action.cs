/*
 * Builds a read-only description of one map action from a single data-reader row. It turns the
 * marker values "?" and "!" in the page column into a user action kind. It also works out a
 * loopback option from the to-stage column, then fills an empty to-stage with the from-stage. Only
 * a creation user action (empty from-stage and User type) lets its group be changed and written
 * back; for any other action, Group's setter and ApplyChanges throw. The statistic counts start at
 * -1 and are filled on demand by the owning map.
 */
using System;
using System.Data;

namespace FreeFlow.Administration
{
	public class Action : DatabaseAware, IUpdatable 
	{
		/// <summary>
		/// Shared by the Group setter and ApplyChanges, which both reject any action that is not a
		/// creation user action.
		/// </summary>
		private const string exceptionMessage = "This is not a creation user action";

		// Used to limit the get statistics done in the derived property get's.
		internal int foldersPassThroughCount = -1;
		/// <summary>
		/// While either count is -1, reading its property calls map.GetStatistics; if that call
		/// leaves the field at -1, the property returns -1 and the next read calls it again.
		/// </summary>
		internal int eventCount = -1;

		#region member variables

		/// <summary>
		/// Owning map, used here only to request statistics.
		/// </summary>
		private Map map;

		private string name;
		private int priority;
			
		private string fromStage;
		private string toStage;
		private string form;
		private string mapName;
		private ActionType actionType;
		private bool cloneFolder;
		private string alertMessage;
		private string chainedAction;
		private bool reopenFolder;
		private string triggeredByFlag;
		private string raiseFlag;
		private string availableTo;
		private string whenStarted;
		private string whenCompleted;
		private string afterTime;

		private LoopbackOption loopbackOption = LoopbackOption.None;

		private FieldUsageCollection fieldUsage;
		private UserActionType userActionType;

		private string group;
		private string description;
		#endregion member variables

		#region	Constructors

		internal Action(Server server, Map map, IDataReader reader) : base (server)
		{
			this.map = map;

			this.name = reader["eActionName"].ToString();
			// The priority comes from the ID column through Convert.ToInt16, so a value outside
			// the Int16 range throws OverflowException.
			this.priority = Convert.ToInt16(reader["eActionID"]);
			
			// Trimmed so that a blank-padded stage name reads as empty, which IsCreation treats as
			// a creation action, and compares equal in the loopback test below.
			this.fromStage = reader["eStageName"].ToString().Trim();
			this.toStage = reader["eToStage"].ToString().Trim();
			this.form = reader["eUserPage"].ToString();

			// "?" and "!" are markers rather than form names: each is cleared to empty and picks
			// the Initiation or Note kind. Any other value, including empty, is kept as the form
			// and gives UserAction.
			if (this.form == "?")
			{
				this.form = string.Empty;
				this.userActionType = UserActionType.InitiationAction;
			}
			else if (this.form == "!")
			{
				this.form = string.Empty;
				this.userActionType = UserActionType.NoteAction;
			}
			else
				this.userActionType = UserActionType.UserAction;
			this.mapName = reader["eMapName"].ToString();
			this.actionType = (ActionType)Convert.ToInt16(reader["eActionType"]);
			// A DBNull leaves cloneFolder at its default of false; eChain below is handled the
			// same way.
			if (reader["eDoCopy"] != DBNull.Value)
				this.cloneFolder = Convert.ToBoolean(reader["eDoCopy"]);
			this.alertMessage = reader["eAlertMessage"].ToString();
			this.chainedAction = reader["eChainedAction"].ToString();
			if (reader["eChain"] != DBNull.Value)
				this.reopenFolder = Convert.ToBoolean(reader["eChain"]);
			this.triggeredByFlag =reader["eFlag"].ToString();
			this.raiseFlag = reader["eRaiseFlag"].ToString();
			this.availableTo =reader["eUserAccess"].ToString();
			this.whenStarted = reader["eOnInvoke"].ToString();
			this.whenCompleted = reader["eOnCommit"].ToString();
			this.afterTime =reader["eAfterTime"].ToString();

			// Loopback - depends on "eToStage"
			if (this.toStage == this.fromStage)
				this.loopbackOption = LoopbackOption.RebuildToDoList;
			else if (string.IsNullOrEmpty(this.toStage))
			{
				// This column is read only when the to-stage is empty. The value 1 gives
				// RemoveFromToDoList, and any other value gives LeaveIt.
				if (Convert.ToInt16(reader["eRemoveFromToDoList"]) == 1)
					this.loopbackOption = LoopbackOption.RemoveFromToDoList;
				else
					this.loopbackOption = LoopbackOption.LeaveIt;
				// Example: from "Review" and to "" gives LeaveIt or RemoveFromToDoList, with
				// ToStage "Review". From "" and to "" matches the equality branch first and gives
				// RebuildToDoList.
				this.toStage = this.fromStage;
			}

			// Field usage is built from the same reader row, so the reader must still be on it.
			this.fieldUsage = new FieldUsageCollection(reader);

			// For any other action, group and description stay null.
			if (this.IsCreation && this.actionType == ActionType.User)
			{
				this.group = reader["eGroupName"].ToString();
				this.description = reader["eDescription"].ToString();
			}
		}

		#endregion	Constructors

		#region	Properties

		public string Name 
		{
			get { return this.name; }
		}

		public int Priority 
		{
			get { return this.priority; }
		}

		public string FromStage
		{
			get { return this.fromStage; }
		}

		public string ToStage
		{
			get { return this.toStage; }
		}

		public bool IsLoopback
		{
			// Compares the stages after the constructor has filled an empty to-stage, so it is
			// also true for rows whose to-stage was empty.
			get { return this.fromStage == this.toStage; }
		}

		public bool IsCreation
		{
			// An action is a creation when its trimmed from-stage is empty.
			get { return string.IsNullOrEmpty(this.fromStage); }
		}

		public string Form 
		{
			get { return this.form; }
		}

		public string MapName 
		{
			get { return this.mapName; }
		}

		public ActionType ActionType 
		{
			get { return this.actionType; }
		}

		public bool CloneFolder 
		{
			get { return this.cloneFolder; }
		}

		public string AlertMessage 
		{
			get { return this.alertMessage; }
		}

		public string ChainedAction
		{
			get { return this.chainedAction; }
		}

		public bool ReopenFolder
		{
			get { return this.reopenFolder; }
		}

		public string TriggeredByFlag
		{
			get { return this.triggeredByFlag; }
		}

		public string RaiseFlag
		{
			get { return this.raiseFlag; }
		}

		public string AvailableTo
		{
			get { return this.availableTo; }
		}

		public string WhenStarted
		{
			get { return this.whenStarted; }
		}

		public string WhenCompleted
		{
			get { return this.whenCompleted; }
		}

		public string AfterTime
		{
			get { return this.afterTime; }
		} 

		public LoopbackOption LoopbackOption 
		{
			get { return this.loopbackOption; }
		}

		public FieldUsageCollection FieldUsage
		{
			get { return this.fieldUsage; }
		}

		public UserActionType UserActionType 
		{
			get { return this.userActionType; }
		}
	
		public string Group 
		{
			get { return this.group; }
			set 
			{
				// Same test as in the constructor and ApplyChanges; any other action throws
				// ArgumentException, and the group is left unchanged.
				if (this.IsCreation && this.actionType == ActionType.User) 
				{
					this.group = value;
				} 
				else 
				{
					throw new ArgumentException(Action.exceptionMessage);
				}
			}
		}

		public string Description 
		{
			get { return this.description; }
		}

		#endregion	Properties

		#region	Methods

		public void ApplyChanges() 
		{
			// Writes the in-memory group to the eStart row matched by map name and action name; no
			// other field is saved.
			if (this.IsCreation && this.actionType == ActionType.User)
			{
				this.Server.ExecuteNonQuery(
					string.Format(
						"UPDATE eStart SET eGroupName = '{0}' WHERE eMapName = '{1}' AND eActionName = '{2}'",
						SqlEscape(this.group), SqlEscape(this.mapName), SqlEscape(this.name)));
			} 
			else 
			{
				throw new FreeFlowException(Action.exceptionMessage);
			}
		}

		#endregion	Methods

		#region Statistics

		public int FoldersPassThroughCount
		{
			get
			{
				// The first read triggers a statistics pass over the whole map.
				if (this.foldersPassThroughCount == -1) 
					this.map.GetStatistics();
				return this.foldersPassThroughCount;
			}
		}

		public int EventCount
		{
			get
			{
				if (this.eventCount == -1) 
					this.map.GetStatistics();
				return this.eventCount;
			}
		}

		#endregion
	}
}
