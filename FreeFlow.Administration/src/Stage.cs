using System;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// Represents a stage in a map. This class is
	/// returned atomatically from the Map.Stages collection.
	/// </summary>
	public class Stage : DatabaseAware, IRefreshable
	{
		private Map map;
		private System.Collections.Generic.List<string> folderPages;

		//FreeFlow storage data
		private string name;
		private StageType stageType;
		private string todoList;
		private string watchList;
		private string whenStarted;
		private string whenCompleted;
		private int priority;
		private FolderCollection folders;
		private ActionCollection actions;
		/// <summary>
		/// -1 marks statistics not loaded yet. The getters below call map.GetStatistics when they
		/// see it, and that call must set these fields. If it leaves them at -1, the getter returns
		/// -1 and fetches again on the next read.
		/// </summary>
		internal int foldersPassThroughCount = -1;
		internal int eventCount = -1;
		/// <summary>
		/// TimeSpan.MinValue is the "not loaded" marker for the average time. A real average can
		/// never equal it.
		/// </summary>
		internal TimeSpan averageTime = TimeSpan.MinValue;

		/// <summary>
		/// Internal constructor.
		/// </summary>
		/// <param name="server">BaseServer object.</param>
		/// <param name="map">Map object.</param>
		/// <param name="reader">IDataReader object.</param>
		internal Stage(Server server, Map map, IDataReader reader) : base( server ) 
		{
			this.map = map;

			name = reader[ "eStageName" ].ToString();
			// Convert.ToInt16 throws OverflowException for values outside -32768..32767. The same
			// limit applies to the priority below.
			stageType = (StageType) Convert.ToInt16( reader[ "eStageType" ] );
			todoList = reader[ "eToDoList" ].ToString();
			watchList = reader[ "eTrackList" ].ToString();
			whenStarted = reader[ "eOnEntry" ].ToString();
			whenCompleted = reader[ "eOnExit" ].ToString();
			priority = Convert.ToInt16( reader[ "ePriority" ] );

			folderPages = new System.Collections.Generic.List<string>();
			// eFolderPages holds a comma-separated list of page names. A NULL column gives an
			// empty string and so no pages.
			foreach( string page in reader[ "eFolderPages" ].ToString().Split( ',' ) )
			{
				// Empty entries are dropped, so "a,,b," yields two pages, "a" and "b".
				if ( !string.IsNullOrEmpty( page ) )
					folderPages.Add( page );
			}
		}

		/// <summary>
		/// The name of the stage.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The type of stage.
		/// </summary>
		public StageType StageType
		{
			get { return stageType; }
		}

		/// <summary>
		/// The assigned To-Do list.
		/// </summary>
		public string ToDoList
		{
			get { return todoList; }
		}

		/// <summary>
		/// The watch list.
		/// </summary>
		public string WatchList
		{
			get { return watchList; }
		}

		/// <summary>
		/// The script to run when the stage starts.
		/// </summary>
		/// <remarks> This is a DAScript.</remarks>
		public string WhenStarted
		{
			get { return whenStarted; }
		}

		/// <summary>
		/// The script to run when the stage completes.
		/// </summary>
		/// <remarks> This is a DAScript.</remarks>
		public string WhenCompleted
		{
			get { return whenCompleted; }
		}

		/// <summary>
		/// The priority setting of the stage.
		/// </summary>
		public int Priority
		{
			get { return priority; }
		}

		/// <summary>
		/// The folders that are pre-loaded on the stage. This
		/// collection is loaded on-demand.
		/// </summary>
		public FolderCollection Folders
		{
			get
			{
				// Created on first access and cached until Refresh clears it.
				if ( folders == null )
					folders = new FolderCollection( this.Server, map, name );
				return folders;
			}
		}

		/// <summary>
		/// The actions that are performed on the stage. This collection
		/// is loaded on-demand.
		/// </summary>
		public ActionCollection Actions
		{
			get 
			{
				if ( actions == null )
					actions = new ActionCollection( this.Server, map.Name, name );
				return actions;
			}
		}

		/// <summary>
		/// The number of folder display pages for this stage.
		/// </summary>
		public int FolderPageCount
		{
			get { return folderPages.Count; }
		}

		/// <summary>
		/// Gets the name of a folder display page at the
		/// specified index.
		/// </summary>
		/// <param name="index">Numeric index, 0 to FolderPageCount - 1.</param>
		/// <returns>The name of the folder page.</returns>
		public string FolderPage( int index )
		{
			// An index outside 0..FolderPageCount-1 throws ArgumentOutOfRangeException.
			return folderPages[ index ];
		}

		#region IRefreshable implementation

		/// <summary>
		/// Refreshes the stage state.
		/// </summary>
		public void Refresh()
		{
			// Only the lazy collections and statistics are reset, so the next access reloads them.
			// Name, type, lists, scripts and folder pages keep their constructor values.
			folders = null;
			actions = null;
			foldersPassThroughCount = -1;
			eventCount = -1;	
			averageTime = TimeSpan.MinValue;
		}

		#endregion

		/// <summary>
		/// The number of folders that have passed through this stage.
		/// </summary>
		/// <remarks> If the statistics for the map have not been
		/// loaded before, this will initate a fetch of statistics
		/// for the map.</remarks>
		public int FoldersPassThroughCount
		{
			get
			{
				// Each statistic getter checks its own marker. After a Refresh, reading any one of
				// them fetches statistics for the whole map.
				if ( foldersPassThroughCount == -1 )
					map.GetStatistics();
				return foldersPassThroughCount;
			}
		}

		/// <summary>
		/// The number of events that have occured at this stage.
		/// (Same as FoldersPassThroughCount + number of folders currently 
		/// processing at the stage.)
		/// </summary>
		/// <remarks> If the statistics for the map have not been
		/// loaded before, this will initate a fetch of statistics
		/// for the map.</remarks>
		public int EventCount
		{
			get
			{
				if ( eventCount == -1 )
					map.GetStatistics();
				return eventCount;
			}
		}

		/// <summary>
		/// The average time a folder spends at this stage.
		/// </summary>
		/// <remarks> If the statistics for the map have not been
		/// loaded before, this will initate a fetch of statistics
		/// for the map.</remarks>
		public TimeSpan AverageTime
		{
			get
			{
				if ( averageTime == TimeSpan.MinValue )
					map.GetStatistics();
				return averageTime;
			}
		}
	}
}
