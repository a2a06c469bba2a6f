/*
 * Tests read and delete the server-wide lists on Server: the designer log and authentication
 * failures, authentication scripts, reports, sessions, workflows and tables. They also check that
 * RegistrySettings stores every engine setting. Lists that allow deletion are exercised through
 * their own methods and through IList, as a data grid would call them, and results are confirmed
 * by rereading after Refresh or by raw SQL counts. The registry test does not use the database: it
 * writes through one RegistrySettings instance and reads through another.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using FreeFlow.Administration;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>
	/// The server's lists: logs, authentication scripts, reports, sessions, workflows, tables,
	/// and the engine's registry settings.
	/// </summary>
	[Collection("Database")]
	public class ServerListTests
	{
		private readonly DatabaseFixture db;

		public ServerListTests(DatabaseFixture db)
		{
			this.db = db;
			db.Reseed();
		}

		[Fact]
		public void DesignerLogEntriesAreListedAndDeleted()
		{
			using (Server server = db.Connect())
			{
				DesignerLog log = server.DesignerLog;
				// The server's designer log lists entries from several sources but not
				// authentication failures, which have their own list.
				Assert.Equal(new[] { "Engine", "Designer", "Designer" }, log.Select(e => e.Source));
				// Users and folders each expose just their own entries.
				Assert.Equal(2, server.Users[0].DesignerLog.Count);
				Assert.Equal("Script error", server.GetFolder("F0001").DesignerLog.Single().Description);

				// As a grid deletes the selected row.
				((IList)log).RemoveAt(0);
				// RemoveAt deletes the entry as well as dropping it from the list.
				Assert.Equal(2, log.Count);
				// DeleteEntriesOlderThan returns how many entries it deleted; one of the two left
				// is old enough.
				Assert.Equal(1, log.DeleteEntriesOlderThan(5));
				log.Clear();
				// Clear deletes every row except authentication ones, which survive in
				// AuthenticationFailures.
				Assert.Equal(0, server.ExecuteScalar("SELECT COUNT(*) FROM eLog WHERE eSource <> 'Authentication'"));
				Assert.Equal(2, server.AuthenticationFailures.Count);
			}
		}

		[Fact]
		public void AuthenticationFailuresAreDeletedAndReadAgainAfterARefresh()
		{
			using (Server server = db.Connect())
			{
				DesignerLog failures = server.AuthenticationFailures;
				// Failures are listed by user name in order.
				Assert.Equal(new[] { "bob", "mallory" }, failures.Select(e => e.UserName));
				Assert.Equal(1, failures.DeleteEntriesOlderThan(30));
				// Deletes the remaining original failure, so only the row inserted next is left.
				failures[0].Delete();
				server.ExecuteNonQuery("INSERT INTO eLog (eSource, eUserName, eDescription) VALUES ('Authentication', 'eve', 'Logon failed')");
				// Refresh makes the server reread its lists, so the inserted row appears.
				server.Refresh();
				Assert.Equal(new[] { "eve" }, server.AuthenticationFailures.Select(e => e.UserName));
				// Clear on this list deletes every authentication row.
				server.AuthenticationFailures.Clear();
				Assert.Equal(0, server.ExecuteScalar("SELECT COUNT(*) FROM eLog WHERE eSource = 'Authentication'"));
			}
		}

		[Fact]
		public void AuthenticationScriptsAreListedAndDeleted()
		{
			using (Server server = db.Connect())
			{
				AuthenticationScriptCollection scripts = server.AuthenticationScripts;
				Assert.Equal(new[] { "LdapLogin", "guest" }, scripts.Select(s => s.Name));
				// GuestUserScript is the script named guest, and only it reports IsGuestScript.
				Assert.Equal("return user == \"guest\";", scripts.GuestUserScript.Script);
				Assert.True(scripts.GuestUserScript.IsGuestScript);
				Assert.False(scripts[0].IsGuestScript);

				// Delete removes the script from the database and from the collection.
				scripts[0].Delete();
				Assert.Single(scripts);
				server.Refresh();
				Assert.Equal(new[] { "guest" }, server.AuthenticationScripts.Select(s => s.Name));
			}
		}

		[Fact]
		public void ReportsRunAndGiveTheirResults()
		{
			using (Server server = db.Connect())
			{
				// Reading ResultsDataTable runs each report's query; every report must yield a
				// table.
				foreach (Report report in server.Reports)
					Assert.NotNull(report.ResultsDataTable);
				DataTable locked = server.Reports.Single(r => r.Name == "Locked folders").ResultsDataTable;
				// Each report gives one row here, with the folder in the "Folder ID" column.
				Assert.Equal("F0003", locked.Rows.Cast<DataRow>().Single()["Folder ID"]);
				DataTable overdue = server.Reports.Single(r => r.Name == "Overdue folders").ResultsDataTable;
				Assert.Equal("F0002", overdue.Rows.Cast<DataRow>().Single()["Folder ID"]);
			}
		}

		[Fact]
		public void SessionsAreListed()
		{
			using (Server server = db.Connect())
			{
				Assert.Equal(new[] { "alice", "bob" }, server.Sessions.Select(s => s.UserName));
				Assert.Equal("127.0.0.1", server.Sessions[0].ClientAddress);
			}
		}

		[Fact]
		public void WorkflowsAndTheirVersionsAreListedAndDeleted()
		{
			using (Server server = db.Connect())
			{
				Assert.Equal(new[] { "Invoice Matching", "Order Fulfilment" }, server.Workflows.Select(w => w.Name));
				Workflow orders = server.Workflows[1];
				Assert.Equal(new Guid("3F2504E0-4F89-11D3-9A0C-0305E82C3301"), orders.Guid);
				// Versions are strings, listed in ascending order.
				Assert.Equal(new[] { "1.0.0.0", "1.1.0.0" }, orders.Versions.Select(v => v.Version));

				orders.Delete();
				server.Workflows.Refresh();
				Assert.Equal(new[] { "Invoice Matching" }, server.Workflows.Select(w => w.Name));
				// Deleting the workflow removed its definition and instance rows, leaving one of
				// each.
				Assert.Equal(1, server.ExecuteScalar("SELECT COUNT(*) FROM eMSWorkflowDefinition"));
				Assert.Equal(1, server.ExecuteScalar("SELECT COUNT(*) FROM eMSWorkflowInstance"));
			}
		}

		[Fact]
		public void TablesTheirDataAndColumnsAreReadAndAColumnDeleted()
		{
			using (Server server = db.Connect())
			{
				// Names are lowered because the database may report them in any case.
				Assert.Contains(server.Tables, t => t.Name.ToLower() == "efolder");
				Table leave = server.Tables.Single(t => t.Name.ToLower() == "leavedata");
				Assert.Equal(2, leave.Data.Rows.Count);
				// Columns are listed in name order, including the key column efolderid.
				Assert.Equal(new[] { "days", "efolderid", "reason" }, leave.Columns.Select(c => c.Name.ToLower()));

				// Days has a constraint named as Column.ConstraintName expects; it is dropped first.
				leave.Columns.Single(c => c.Name.ToLower() == "days").Delete();
				// Refresh rereads the table's columns after the drop.
				leave.Refresh();
				Assert.Equal(new[] { "efolderid", "reason" }, leave.Columns.Select(c => c.Name.ToLower()));
			}
		}

		[Fact]
		public void EveryEngineRegistrySettingIsWrittenAndReadBack()
		{
			// No apply call follows: a second instance reads every value back, so each setter
			// stores its value.
			RegistrySettings settings = new RegistrySettings();
			settings.ScriptTimeout = 1;
			settings.JScriptNetScriptTimeout = 2;
			settings.QueryTimeout = 3;
			settings.LoginTimeout = 4;
			settings.MaximumSimultaneousAsynchronousJobs = 5;
			settings.WorkflowTimeout = 6;
			settings.EventManagerBatchSize = 7;
			settings.EventManagerPollInterval = 8;
			settings.EventManagerThreadCount = 9;
			settings.AlertGeneratorBatchSize = 10;
			settings.AlertGeneratorPollInterval = 11;
			settings.AlertGeneratorThreadCount = 12;
			// Booleans are mixed true and false so that two settings swapped or sharing a key
			// would fail.
			settings.ActivateCallerId = true;
			settings.CaseSensitiveAuthentication = true;
			settings.CaseSensitiveRoleEvaluation = false;
			settings.FireWhenChangedOnSubmit = true;
			settings.StaticRoleResolution = false;
			settings.AllowGuestUserToRaiseFlag = true;
			settings.LogEventLogEntriesToFile = true;
			settings.PrecompileJScriptNet = false;
			settings.EventManagerEnabled = true;
			settings.AlertGeneratorEnabled = false;
			settings.EngineName = "Engine1";
			settings.BaseUrl = "http://127.0.0.1/freeflow";
			settings.LogFile = "/tmp/engine.log";
			settings.EmailConnectionString = "smtp=127.0.0.1";

			RegistrySettings read = new RegistrySettings();
			// Values 1 to 12 are all different, so a setting read from another setting's key
			// fails.
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, new[] { read.ScriptTimeout, read.JScriptNetScriptTimeout,
				read.QueryTimeout, read.LoginTimeout, read.MaximumSimultaneousAsynchronousJobs, read.WorkflowTimeout,
				read.EventManagerBatchSize, read.EventManagerPollInterval, read.EventManagerThreadCount,
				read.AlertGeneratorBatchSize, read.AlertGeneratorPollInterval, read.AlertGeneratorThreadCount });
			Assert.Equal(new[] { true, true, false, true, false, true, true, false, true, false }, new[] { read.ActivateCallerId,
				read.CaseSensitiveAuthentication, read.CaseSensitiveRoleEvaluation, read.FireWhenChangedOnSubmit,
				read.StaticRoleResolution, read.AllowGuestUserToRaiseFlag, read.LogEventLogEntriesToFile,
				read.PrecompileJScriptNet, read.EventManagerEnabled, read.AlertGeneratorEnabled });
			Assert.Equal(new[] { "Engine1", "http://127.0.0.1/freeflow", "/tmp/engine.log", "smtp=127.0.0.1" },
				new[] { read.EngineName, read.BaseUrl, read.LogFile, read.EmailConnectionString });
		}
	}
}
