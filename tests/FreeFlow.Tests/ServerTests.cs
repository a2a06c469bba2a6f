/*
 * Tests cover the Server object itself: connecting and reading the eServer settings, a failed
 * logon, writing changed settings back, the maintenance calls that delete alerts and events
 * without a folder, old deletion alerts and unused stages, attachments stored as files or as
 * encoded scripts, and search over procedure definitions. Most tests connect with db.Connect, act
 * through Server's methods and check the counts returned or the rows left by raw SQL. Changed
 * settings are checked over a second connection, so the values come from the database rather than
 * from the object that set them.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using FreeFlow.Administration;
using Xunit;

namespace FreeFlow.Tests
{
	[Collection("Database")]
	public class ServerTests
	{
		private readonly DatabaseFixture db;

		public ServerTests(DatabaseFixture db)
		{
			this.db = db;
			db.Reseed();
		}

		[Fact]
		public void ConnectReadsEveryServerSetting()
		{
			using (Server server = db.Connect())
			{
				// All of these values are read from the database during Connect.
				Assert.True(server.LoggedIn);
				Assert.Equal(DatabaseFixture.Dsn, server.Dsn);
				Assert.Equal(DatabaseType.SqlServer, server.DatabaseType);
				Assert.Equal(SchemaVersion.Version76, server.SchemaVersion);
				Assert.Equal("FreeFlow", server.Name);
				Assert.Equal(30, server.FolderLockTimeout);
				Assert.Equal(60, server.SessionTimeout);
				Assert.Equal("guest", server.GuestUserName);
				Assert.Equal(5, server.KeepAliveInterval);
				Assert.Equal("", server.NotificationFormula);
				// eDeleteDeletionAlerts holds 0, the inverse of the setting.
				Assert.True(server.EnableDeletionAlerts);
				Assert.True(server.EnableAlertGeneration);
				Assert.Equal("", server.EventHandlerFunction);
			}
		}

		[Fact]
		public void AWrongPasswordFailsToConnect()
		{
			using (Server server = new Server())
			{
				// The driver's OdbcException reaches the caller unchanged, and LoggedIn stays
				// false after it.
				OdbcException e = Assert.Throws<OdbcException>(() => server.Connect(DatabaseFixture.User, "wrong", DatabaseFixture.Dsn));
				Assert.Contains("password authentication failed", e.Message);
				Assert.False(server.LoggedIn);
			}
		}

		[Fact]
		public void ChangedSettingsAreAppliedAndReadBack()
		{
			using (Server server = db.Connect())
			{
				// Apostrophes in the name test that quoting in the update keeps the text intact.
				server.Name = "O'Brien's server";
				server.FolderLockTimeout = 15;
				server.SessionTimeout = 90;
				server.GuestUserName = "visitor";
				server.KeepAliveInterval = 7;
				server.NotificationFormula = "%Subject";
				server.EnableDeletionAlerts = false;
				server.EnableAlertGeneration = false;
				server.EventHandlerFunction = "OnEvent";
				server.ApplyChanges();
			}
			using (Server server = db.Connect())
			{
				Assert.Equal("O'Brien's server", server.Name);
				Assert.Equal(15, server.FolderLockTimeout);
				Assert.Equal(90, server.SessionTimeout);
				Assert.Equal("visitor", server.GuestUserName);
				Assert.Equal(7, server.KeepAliveInterval);
				Assert.Equal("%Subject", server.NotificationFormula);
				Assert.False(server.EnableDeletionAlerts);
				Assert.False(server.EnableAlertGeneration);
				Assert.Equal("OnEvent", server.EventHandlerFunction);
				// Turning EnableDeletionAlerts off stores 1 in eDeleteDeletionAlerts, the inverse
				// value.
				Assert.Equal(1, Convert.ToInt32(server.ExecuteScalar("SELECT eDeleteDeletionAlerts FROM eServer")));
			}
		}

		[Fact]
		public void MaintenanceDeletesAlertsWithoutAFolder()
		{
			using (Server server = db.Connect())
			{
				// The count deleted is returned; the second call finds none left.
				Assert.Equal(1, server.DeleteAlertsWithoutFolder());
				Assert.Equal(0, server.DeleteAlertsWithoutFolder());
			}
		}

		[Fact]
		public void MaintenanceDeletesEventsWithoutAFolder()
		{
			using (Server server = db.Connect())
			{
				Assert.Equal(1, server.DeleteEventsWithoutFolder());
				// Only the events that still have a folder remain.
				Assert.Equal(2, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eEvent")));
			}
		}

		[Fact]
		public void MaintenanceDeletesOnlyDeletionAlertsOlderThanTheDaysGiven()
		{
			using (Server server = db.Connect())
			{
				// Deletion alerts are 40 and 2 days old; to-do alerts of any age stay.
				Assert.Equal(1, server.DeleteDeletionAlerts(30));
				// At 1 day the 2-day-old deletion alert now qualifies too.
				Assert.Equal(1, server.DeleteDeletionAlerts(1));
				Assert.Equal(4, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eAlert")));
			}
		}

		[Fact]
		public void MaintenanceUpdatesBlankFormsGroupsToTheProcedureName()
		{
			using (Server server = db.Connect())
			{
				// Blank-forms groups are set to the procedure name, and no row keeps the group
				// "Forms".
				server.UpdateBlankFormsGroups();
				Assert.Equal("Leave Request", server.ExecuteScalar("SELECT eGroupName FROM eStart WHERE eMapName = 'Leave'"));
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eStart WHERE eGroupName = 'Forms'")));
			}
		}

		[Fact]
		public void MaintenanceCountsRaisedFlagsPending()
		{
			using (Server server = db.Connect())
				Assert.Equal(2, server.RaisedFlagsPending);
		}

		[Fact]
		public void MaintenancePurgesStagesNoActionOrFolderUses()
		{
			using (Server server = db.Connect())
			{
				server.ExecuteNonQuery("INSERT INTO eStage (eMapName, eStageName) VALUES ('Leave', 'Unused'), ('Expense', 'Unused')");
				// Only the two unused stages go, leaving the three of Leave and two of Expense.
				Assert.Equal(2, server.PurgeStages());
				Assert.Equal(5, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eStage")));
			}
		}

		[Fact]
		public void FileAttachmentIsSetReadSavedAndDeleted()
		{
			// The bytes include 0, 255, LF and CR, so any text conversion would change them.
			byte[] data = { 0, 1, 2, 255, 10, 13 };
			// GetTempFileName creates an empty file, removed at the end.
			string file = Path.GetTempFileName();
			using (Server server = db.Connect())
			{
				server.SetAttachment(AttachmentType.FileAttachment, "data.bin", "", data);
				// Setting again replaces the attachment rather than adding a second one.
				server.SetAttachment(AttachmentType.FileAttachment, "data.bin", "", data);
				Assert.Equal(data, server.GetAttachment(AttachmentType.FileAttachment, "data.bin", ""));
				server.SaveAttachmentToFile(AttachmentType.FileAttachment, "data.bin", "", file);
				Assert.Equal(data, File.ReadAllBytes(file));
				server.DeleteAttachment(AttachmentType.FileAttachment, "data.bin", "");
				Assert.Null(server.GetAttachment(AttachmentType.FileAttachment, "data.bin", ""));
				// After the delete, GetAttachment returns null and saving to a file throws
				// FreeFlowException.
				Assert.Throws<FreeFlowException>(() => server.SaveAttachmentToFile(AttachmentType.FileAttachment, "data.bin", "", file));
			}
			File.Delete(file);
		}

		[Fact]
		public void ScriptIsStoredEncodedAndReadBackAsWritten()
		{
			// A non-ASCII character checks that the text survives the encoding round trip.
			byte[] script = Encoding.UTF8.GetBytes("function f() { return 'é'; }");
			using (Server server = db.Connect())
			{
				server.SetAttachment(AttachmentType.Jscript, "Totals", "Expense Claim", script);
				Assert.Equal(script, server.GetAttachment(AttachmentType.Jscript, "Totals", "Expense Claim"));
				// The key is 5, the procedure name and the script name, joined by tabs.
				byte[] stored = (byte[])server.ExecuteScalar("SELECT eContents FROM eAttachment WHERE eKey = '5\tExpense Claim\tTotals'");
				// The stored contents, read as UTF-16, begin with a fixed GUID in braces, so the
				// script is not stored as the UTF-8 bytes given.
				Assert.StartsWith("{501F235F-75F0-4964-9A79-AE6350BB918C}", Encoding.Unicode.GetString(stored));
				// The seeded script ends in a UTF-16 null, which is dropped too.
				Assert.Equal("function validate() { return %Days > 0; }",
					Encoding.UTF8.GetString(server.GetAttachment(AttachmentType.Jscript, "Validation", "Leave Request")));
				server.DeleteAttachment(AttachmentType.Jscript, "Totals", "Expense Claim");
				Assert.Null(server.GetAttachment(AttachmentType.Jscript, "Totals", "Expense Claim"));
			}
		}

		[Fact]
		public void SearchFindsTextInFieldsActionsFormsAndStages()
		{
			using (Server server = db.Connect())
			{
				DataTable found = server.Search("Notify");
				// Each row is joined with "|" and the rows are sorted, so the order of results
				// does not matter.
				string[] rows = found.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).OrderBy(s => s).ToArray();
				Assert.Equal(new[] {
					"Leave Request|Leave|Action|Approve|On Commit|Notify(%Originator)",
					"Leave Request|Leave|Stage|Approved|On Entry|Notify(%Originator)",
					"Leave Request|Leave|Stage|Submitted|On Entry|Notify(%Manager)" }, rows);
				// Form fields are searched too; the component name joins form and field with a
				// backslash.
				DataRow field = server.Search("Max=").Rows[0];
				Assert.Equal("LeaveForm\\Days", field["Component Name"]);
				// Search text containing an apostrophe finds nothing and does not break the query.
				Assert.Equal(0, server.Search("it's nowhere").Rows.Count);
			}
		}
	}
}
