/*
 * Tests the Administrator's tree adaptors and panels against a database that the shared fixture
 * reseeds before each test, so every test starts from the same users, folders, scripts, reports
 * and workflows. Most tests build a node from an adaptor and compare the labels of its children,
 * which the Children helper collects by asking the adaptor to fill a fresh node. Deleting and
 * clearing go through the adaptors and are then checked on the node label or through a second
 * connection. The event-log and registry-settings tests do not use the database and prepare their
 * own environment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlowAdministrator;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>
	/// The Administrator's nodes and panels for users, folders, authentication, reports,
	/// workflows, the event log and the engine's registry settings, as the main window builds them.
	/// </summary>
	[Collection("Database")]
	public class AdministratorScreenTests
	{
		private readonly DatabaseFixture db;

		public AdministratorScreenTests(DatabaseFixture db)
		{
			this.db = db;
			// xUnit creates a new instance of the class for each test, so this reseed runs before
			// every test and deletions made by one test do not carry over to the next.
			db.Reseed();
		}

		private static string[] Children(Adaptor adaptor)
		{
			TreeNode node = TreeNodeFactory.CreateTreeNode(adaptor);
			adaptor.AddChildren(node);
			// Only the child node texts are returned, in the order the adaptor added them.
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		[Fact]
		public void TheUsersNodeCountsAndListsEveryUser()
		{
			using (Server server = db.Connect())
			{
				UsersAdaptor users = new UsersAdaptor(server.Users);
				Assert.Equal("Users (4)", users.Text);
				Assert.Equal(new[] { "alice", "bob", "carol", "guest" }, Children(users));
			}
		}

		[Fact]
		public void AFoundFolderShowsItsChildFolders()
		{
			using (Server server = db.Connect())
			{
				Folder folder = server.GetFolder("F0001");
				Assert.Equal("LV0001", new FolderAdaptor(folder).Text);
				FoldersAdaptor children = new FoldersAdaptor(folder.ChildFolders);
				Assert.Equal("Folders (1)", children.Text);
				Assert.Equal(new[] { "EX0001" }, Children(children));
				// Looking up a folder ID that does not exist gives null rather than throwing.
				Assert.Null(server.GetFolder("F4242"));
			}
		}

		[Fact]
		public void AnAuthenticationScriptDeletedInTheTreeLeavesTheOtherCounted()
		{
			using (Server server = db.Connect())
			using (TreeView tree = new TreeView())
			{
				AuthenticationScriptsAdaptor scripts = new AuthenticationScriptsAdaptor(server.AuthenticationScripts);
				TreeNode node = TreeNodeFactory.CreateTreeNode(scripts);
				tree.Nodes.Add(node);
				scripts.AddChildren(node);
				Assert.Equal(new[] { "LdapLogin (standard)", "guest (guest)" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));

				AdaptorTreeNode ldap = (AdaptorTreeNode)node.Nodes[0];
				((IDeletable)ldap.Tag).Delete();
				ldap.RemoveAndRefreshParent();
				Assert.Equal("Authentication Scripts (1)", node.Text);
				// A second connection confirms that the deletion reached the database, not just
				// the first Server's collection.
				using (Server again = db.Connect())
				{
					Assert.Equal("guest", again.AuthenticationScripts.Single().Name);
				}
			}
		}

		[Fact]
		public void ClearingTheAuthenticationFailuresEmptiesTheirNode()
		{
			using (Server server = db.Connect())
			{
				AuthenticationFailuresAdaptor failures = new AuthenticationFailuresAdaptor(server.AuthenticationFailures);
				Assert.Equal("Authentication Failures (2)", failures.Text);
				failures.Clear();
				Assert.Equal("Authentication Failures (0)", failures.Text);
			}
		}

		[Fact]
		public void AReportRunsFromItsNode()
		{
			using (Server server = db.Connect())
			{
				ReportsAdaptor reports = new ReportsAdaptor(server.Reports);
				Assert.Contains("Locked folders", Children(reports));
				Report locked = server.Reports.Single(r => r.Name == "Locked folders");
				using (Control panel = new ReportAdaptor(locked).GetRenderer())
				{
					Assert.Equal("F0003", locked.ResultsDataTable.Rows[0]["Folder ID"].ToString().Trim());
				}
			}
		}

		[Fact]
		public void AWorkflowNodeHoldsItsVersions()
		{
			using (Server server = db.Connect())
			{
				Workflow order = server.Workflows.Single(w => w.Name == "Order Fulfilment");
				WorkflowVersionsAdaptor versions = new WorkflowVersionsAdaptor(order.Versions);
				Assert.Equal(new[] { "Versions (2)" }, Children(new WorkflowAdaptor(order)));
				Assert.Equal(new[] { "1.0.0.0", "1.1.0.0" }, Children(versions));
			}
		}

		[Fact]
		public void EntriesWrittenToTheEventLogAreListedAfterARefresh()
		{
			// Mono keeps the Windows event log in a folder (the start script sets the same).
			if (Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE") == null)
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "freeflow-eventlog"));
			// CreateEventSource throws if the source already exists, so the check lets the test
			// run again without failing.
			if (!System.Diagnostics.EventLog.SourceExists("FreeFlow Tests"))
				System.Diagnostics.EventLog.CreateEventSource("FreeFlow Tests", "Application");

			FreeFlowAdministrator.EventLog log = new FreeFlowAdministrator.EventLog("Application");
			EventLogAdaptor adaptor = new EventLogAdaptor(log);
			// The count is read before writing so the expected label is before + 1; for example, 5
			// entries give "Event Log (6)".
			int before = log.Count;
			// The GUID makes the message unique, so the first child can only match the entry
			// written by this run.
			string message = "Engine stopped " + Guid.NewGuid();
			System.Diagnostics.EventLog.WriteEntry("FreeFlow Tests", message, EventLogEntryType.Warning);

			adaptor.Refresh();
			Assert.Equal("Event Log (" + (before + 1) + ")", adaptor.Text);
			Assert.Equal(message, Children(adaptor)[0]);
			Assert.Equal(EventLogEntryType.Warning, log[0].EntryType);
		}

		[Fact]
		public void TheRegistrySettingsScreenOpensWithoutAnEngineService()
		{
			using (Control screen = new RegistrySettingsAdaptor().GetRenderer())
			{
				// Find with true also searches nested controls, and Single fails unless exactly
				// one control has that name.
				Assert.Equal("Engine status: No engine found", screen.Controls.Find("engineStatusLabel", true).Single().Text);
			}
		}
	}
}
