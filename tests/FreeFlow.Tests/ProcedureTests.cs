/*
 * Tests cover procedures and libraries through the FreeFlow.Administration objects: listing
 * versions, exporting the latest version of each to files, deleting procedures and libraries
 * together with their attachment and link rows, forms and their fields, granting and revoking
 * roles, and scripts with the designer log. Each test works through a Server from db.Connect on
 * data reseeded by the constructor. Deletes are confirmed by counting the remaining rows with raw
 * SQL, and role changes by reading them back over a second connection.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using FreeFlow.Administration;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>Procedures, their versions, libraries, forms, roles, scripts and the designer log.</summary>
	[Collection("Database")]
	public class ProcedureTests
	{
		private readonly DatabaseFixture db;

		public ProcedureTests(DatabaseFixture db)
		{
			this.db = db;
			db.Reseed();
		}

		private static Procedure Leave(Server server)
		{
			return server.Procedures.Single(p => p.Name == "Leave Request");
		}

		[Fact]
		public void ProceduresListTheirVersions()
		{
			using (Server server = db.Connect())
			{
				Assert.Equal(new[] { "Expense Claim", "Leave Request" }, server.Procedures.Select(p => p.Name));
				VersionCollection versions = Leave(server).Versions;
				// Versions are listed in ascending number, and LatestVersion is the highest.
				Assert.Equal(new[] { 1, 2 }, versions.Cast<FreeFlow.Administration.Version>().Select(v => v.VersionNumber));
				FreeFlow.Administration.Version latest = versions.LatestVersion;
				Assert.Equal(2, latest.VersionNumber);
				Assert.Equal("xep", latest.Type);
				Assert.Equal("alice", latest.Owner);
				Assert.Equal("Manager approval", latest.Description);
			}
		}

		[Fact]
		public void RetrieveLatestProceduresSavesTheLatestVersionOfEach()
		{
			// A uniquely named temp folder, removed in finally even when an assertion fails.
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			try
			{
				using (Server server = db.Connect())
					server.RetrieveLatestProcedures(folder);
				// Each file is named after the procedure or library with its version Type as
				// extension, xep for procedures and xel for libraries; the ordinal sort gives a
				// fixed order.
				Assert.Equal(new[] { "Common Functions.xel", "Expense Claim.xep", "Leave Request.xep", "Mail Helpers.xel" },
					Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
				// The file holds the stored definition of version 2, the latest.
				Assert.Equal("<procedure name=\"Leave Request\" version=\"2\"/>", File.ReadAllText(Path.Combine(folder, "Leave Request.xep")));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void DeletingAProcedureRemovesItsDefinitionButKeepsSharedRoles()
		{
			using (Server server = db.Connect())
			{
				Leave(server).Delete();
				server.Refresh();
				Assert.Equal(new[] { "Expense Claim" }, server.Procedures.Select(p => p.Name));
				Assert.Equal(new[] { "Expense" }, server.Maps.Select(m => m.Name));
				// The LIKE pattern matches every attachment key made of 3, a tab, the procedure
				// name and a further tab-separated part.
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eAttachment WHERE eKey LIKE '3\tLeave Request\t%'")));
				// No library links of the deleted procedure remain.
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eProcedureLibrary WHERE eProcedureName = 'Leave Request'")));
				// Manager is also a role of Expense Claim, so alice keeps it.
				Assert.True(server.Roles.Single(r => r.Name == "Manager").IsHeldBy("alice"));
			}
		}

		[Fact]
		public void LibraryVersionsListTheProcedureVersionsUsingThem()
		{
			using (Server server = db.Connect())
			{
				Assert.Equal(new[] { "Common Functions", "Mail Helpers" }, server.Libraries.Select(l => l.Name));
				Library library = server.Libraries[0];
				// Both procedures use this library.
				Assert.Equal(2, library.ProcedureCount);
				LibraryVersion latest = (LibraryVersion)library.Versions.LatestVersion;
				Assert.Equal("xel", latest.Type);
				// Each procedure version using the library's latest version, as name and version
				// number.
				Assert.Equal(new[] { "Expense Claim 1", "Leave Request 2" }, latest.ProcedureVersions.Select(v => v.Name + " " + v.VersionNumber));
			}
		}

		[Fact]
		public void AGridDeletesAVersionWhileIListRemoveOnlyDropsItFromTheList()
		{
			using (Server server = db.Connect())
			{
				VersionCollection versions = server.Libraries[0].Versions;
				// Going through IList reaches the methods a data grid calls.
				IList list = versions;
				// Remove only drops the item from the in-memory list: after Refresh both versions
				// are back.
				list.Remove(versions[1]);
				versions.Refresh();
				Assert.Equal(2, versions.Count);

				// RemoveAt deletes from the database as well, so after Refresh only version 2 is
				// left.
				list.RemoveAt(0);
				Assert.Single(versions);
				versions.Refresh();
				Assert.Equal(2, versions.Single().VersionNumber);
				// Deleting version 1 also removed the links from procedure versions to it.
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eProcedureLibrary WHERE eLibraryName = 'Common Functions' AND eLibraryVersion = 1")));
			}
		}

		[Fact]
		public void DeletingALibraryRemovesItsVersions()
		{
			using (Server server = db.Connect())
			{
				// Libraries come in name order, so index 1 is Mail Helpers.
				server.Libraries[1].Delete();
				server.Libraries.Refresh();
				Assert.Equal(new[] { "Common Functions" }, server.Libraries.Select(l => l.Name));
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eAttachment WHERE eKey LIKE '3\tMail Helpers\t%'")));
				Assert.Equal(0, Convert.ToInt32(server.ExecuteScalar("SELECT COUNT(*) FROM eProcedureLibrary WHERE eLibraryName = 'Mail Helpers'")));
			}
		}

		[Fact]
		public void AProcedureHasFormsWithFields()
		{
			using (Server server = db.Connect())
			{
				FormCollection forms = Leave(server).Forms;
				Assert.Equal(new[] { "ApproveForm", "LeaveForm" }, forms.Select(f => f.Name));
				// Forms are in name order, so index 1 is LeaveForm.
				Field[] fields = forms[1].Fields.ToArray();
				Assert.Equal(new[] { "Days", "Balance" }, fields.Select(f => f.Name));
				Assert.True(fields[0].AutoRefill);
				Assert.True(fields[1].IsDependent);
			}
		}

		[Fact]
		public void RolesAreGrantedRevokedAndApplied()
		{
			using (Server server = db.Connect())
			{
				// Each role of the procedure with how many procedures use it.
				Assert.Equal(new[] { "Manager 2", "everybody 2" }, Leave(server).Roles.Select(r => r.Name + " " + r.ProcedureCount));
				Role manager = server.Roles.Single(r => r.Name == "Manager");
				Assert.True(manager.IsHeldBy("alice"));
				// Grant and revoke stay on the object until ApplyChanges writes them.
				manager.GrantToUser("bob");
				manager.RevokeFromUser("alice");
				manager.ApplyChanges();
				// Applying a role whose users were never read keeps its holders.
				server.Roles.Single(r => r.Name == "Accounts").ApplyChanges();
			}
			// A second connection reads the holders back from the database.
			using (Server server = db.Connect())
			{
				Role manager = server.Roles.Single(r => r.Name == "Manager");
				Assert.Equal(1, manager.HeldByUsersCount);
				Assert.True(manager.IsHeldBy("bob"));
				// Accounts keeps both holders despite the ApplyChanges on its unread user list.
				Assert.Equal(2, server.Roles.Single(r => r.Name == "Accounts").HeldByUsersCount);
			}
		}

		[Fact]
		public void AProcedureHasScriptsAndADesignerLog()
		{
			using (Server server = db.Connect())
			{
				ScriptCollection scripts = Leave(server).Scripts;
				Assert.Equal(new[] { "Helpers", "Validation" }, scripts.Select(s => s.Name));
				Assert.StartsWith("Function DaysLeft(n)", scripts[0].Text);
				Assert.Equal("function validate() { return %Days > 0; }", scripts[1].Text);
				// The procedure's own designer log entries, in the order they are listed.
				Assert.Equal(new[] { "Script error", "Published version 2" }, Leave(server).DesignerLog.Select(e => e.Description));
			}
		}
	}
}
