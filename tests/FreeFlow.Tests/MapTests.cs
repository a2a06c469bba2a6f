/*
 * Tests exercise the Map administration objects against the database behind DatabaseFixture:
 * reading a map's settings, folders, variables and stages, renaming and deleting a map, purging
 * unused stages, stage and action statistics, and reading and editing actions. Each test opens its
 * own Server with db.Connect inside a using block, finds the "Leave" map by name, and checks the
 * results through the object model and through raw SQL run by ExecuteScalar. The constructor
 * reseeds, so every test starts from the same rows and the counts asserted here depend on that
 * data.
 */
using System;
using System.Linq;
using FreeFlow.Administration;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>Maps, their stages and actions.</summary>
	[Collection("Database")]
	public class MapTests
	{
		/// <summary>
		/// Injected by xUnit under the "Database" collection; tests in one collection never run in
		/// parallel, so they never touch the database at the same time.
		/// </summary>
		private readonly DatabaseFixture db;

		public MapTests(DatabaseFixture db)
		{
			this.db = db;
			// xUnit builds a new instance for each test, so this reseed runs before every test and
			// a rename or delete in one test cannot leak into the next.
			db.Reseed();
		}

		/// <summary>
		/// Single throws if no map, or more than one map, is named "Leave", so a change in the data
		/// fails the test here.
		/// </summary>
		private static Map Leave(Server server)
		{
			return server.Maps.Single(m => m.Name == "Leave");
		}

		[Fact]
		public void AMapShowsItsDetailsFoldersAndVariables()
		{
			using (Server server = db.Connect())
			{
				// Procedures come in name order, so index 0 is Expense Claim, whose only map is
				// Expense.
				Assert.Equal(new[] { "Expense" }, server.Procedures[0].Maps.Select(m => m.Name));
				Map map = Leave(server);
				Assert.Equal("Leave Request", map.ProcedureName);
				Assert.Equal("LV", map.Prefix);
				Assert.Equal("LeaveData", map.TableName);
				Assert.Equal(3, map.CurrentFolderSuffix);
				Assert.False(map.IsAdministration);
				Assert.True(server.Maps.Single(m => m.Name == "Expense").DelegateEvents);
				// F0002 is archived.
				Assert.Equal(2, map.Folders.Count);
				Assert.Equal(1, map.ActiveFolderCount);
				// Names are lowered so the check does not depend on the case in which the database
				// reports column names.
				Assert.Equal(new[] { "days", "reason" }, map.Variables.Select(c => c.Name.ToLower()));
				Assert.Equal(new[] { "F0001" }, map.Stages.Single(s => s.Name == "Submitted").Folders.Select(f => f.FolderId));
			}
		}

		[Fact]
		public void ARenameIsAppliedToTheMapItsFoldersAndItsAttachments()
		{
			using (Server server = db.Connect())
			{
				Map map = Leave(server);
				map.Name = "Holiday";
				map.ApplyChanges();
				// Refresh rereads the map after ApplyChanges; finding three stages shows they were
				// renamed along with the map.
				map.Refresh();
				Assert.Equal(3, map.Stages.Count);
				Assert.Equal("Holiday", server.GetFolder("F0001").MapName);
				// No action row keeps the old map name.
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eAction WHERE eMapName = 'Leave'")));
			}
			// A second connection reads the attachments from the database, so nothing cached by
			// the first Server can satisfy the check.
			using (Server server = db.Connect())
			{
				Map map = server.Maps.Single(m => m.Name == "Holiday");
				Assert.Equal(new[] { "calendar.txt" }, map.Attachments.Select(a => a.FileName));
			}
		}

		[Fact]
		public void DeletingAMapRemovesItsStagesAndActions()
		{
			using (Server server = db.Connect())
			{
				Leave(server).Delete();
				// Refresh rereads the map list, so the next assertion sees the database after
				// Delete.
				server.Refresh();
				Assert.Equal(new[] { "Expense" }, server.Maps.Select(m => m.Name));
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eStage WHERE eMapName = 'Leave'")));
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eAction WHERE eMapName = 'Leave'")));
			}
		}

		[Fact]
		public void PurgingRemovesOnlyStagesNoActionOrFolderUses()
		{
			using (Server server = db.Connect())
			{
				// Old is used by nothing, and Parked is given folder F0002 on the next line, so
				// only Old can be purged and PurgeStages returns 1.
				server.ExecuteNonQuery("INSERT INTO eStage (eMapName, eStageName) VALUES ('Leave', 'Old'), ('Leave', 'Parked')");
				server.ExecuteNonQuery("UPDATE eFolder SET eStageName = 'Parked' WHERE eFolderID = 'F0002'");
				Map map = Leave(server);
				Assert.Equal(1, map.PurgeStages());
				// Stages are listed in name order; Parked stays because a folder is at it.
				Assert.Equal(new[] { "Approved", "Parked", "Rejected", "Submitted" }, map.Stages.Select(s => s.Name));
			}
		}

		[Fact]
		public void StatisticsCountFoldersAndTimeAtStagesAndActions()
		{
			using (Server server = db.Connect())
			{
				Stage submitted = Leave(server).Stages.Single(s => s.Name == "Submitted");
				// F0002 left after 4 days; F0001 is still there (its note left it in place).
				Assert.Equal(1, submitted.FoldersPassThroughCount);
				Assert.Equal(2, submitted.EventCount);
				// Only F0002 has passed through, so the average is its four days.
				Assert.Equal(TimeSpan.FromDays(4), submitted.AverageTime);
				FreeFlow.Administration.Action approve = submitted.Actions.Single(a => a.Name == "Approve");
				Assert.Equal(1, approve.EventCount);
				FreeFlow.Administration.Action create = Leave(server).CreationActions.Single();
				// Both folders were started through the single creation action.
				Assert.Equal(2, create.FoldersPassThroughCount);
			}
		}

		[Fact]
		public void ActionsOfAStageAndCreationActionsAreRead()
		{
			using (Server server = db.Connect())
			{
				// A blank-padded to-stage is the same stage.
				server.ExecuteNonQuery("UPDATE eAction SET eToStage = 'Submitted  ' WHERE eActionName = 'Escalate'");
				Map map = Leave(server);
				ActionCollection actions = map.Stages.Single(s => s.Name == "Submitted").Actions;
				// Actions keep this order, so the indexes below pick "Add Note" (2) and "Escalate"
				// (3).
				Assert.Equal(new[] { "Approve", "Reject", "Add Note", "Escalate" }, actions.Select(a => a.Name));
				Assert.Equal(UserActionType.NoteAction, actions[2].UserActionType);
				Assert.Equal(LoopbackOption.LeaveIt, actions[2].LoopbackOption);
				// Escalate's to-stage is Submitted itself, padded with blanks, so it loops back to
				// its own stage.
				Assert.Equal(LoopbackOption.RebuildToDoList, actions[3].LoopbackOption);

				FreeFlow.Administration.Action create = map.CreationActions.Single();
				Assert.Equal("New Leave", create.Name);
				Assert.Equal("Ask for days off", create.Description);
				create.Group = "Leave forms";
				create.ApplyChanges();
				Assert.Equal("Leave forms", server.ExecuteScalar("SELECT eGroupName FROM eStart WHERE eActionName = 'New Leave'"));
				// Group is set only on creation actions; setting it on a stage action throws
				// ArgumentException.
				Assert.Throws<ArgumentException>(() => actions[0].Group = "Other");
			}
		}
	}
}
