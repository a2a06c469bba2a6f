/*
 * Exercises the user administration API against a test database: listing, adding, renaming,
 * password setting, deletion, attributes, and each user's history and alert lists. Each test opens
 * a Server through the shared fixture and makes changes. Most then check them through a second
 * connection, so only what was actually stored is seen. The constructor reseeds first, so every
 * test starts from the same four seeded users whatever earlier tests changed.
 */
using System.Collections;
using System.Linq;
using FreeFlow.Administration;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>
	/// Tests in one xUnit collection do not run in parallel, which matters because they all reseed
	/// and change the same database.
	/// </summary>
	[Collection("Database")]
	public class UserTests
	{
		private readonly DatabaseFixture db;

		public UserTests(DatabaseFixture db)
		{
			this.db = db;
			// xUnit builds a new instance for each test, so this reseed runs before every test.
			db.Reseed();
		}

		/// <summary>
		/// Single throws when no user or more than one user has the name, so a rename that did not
		/// stick or a duplicate add fails here.
		/// </summary>
		private static User Find(Server server, string name)
		{
			return server.Users.Single(u => u.Name == name);
		}

		[Fact]
		public void UsersAreListedWithTheirDetailsAndRoles()
		{
			using (Server server = db.Connect())
			{
				Assert.Equal(new[] { "alice", "bob", "carol", "guest" }, server.Users.Select(u => u.Name));
				// Index 1 relies on the order asserted on the previous line, where bob is second.
				User bob = server.Users[1];
				Assert.Equal("bob@example.org", bob.EmailAddress);
				Assert.Equal("alice", bob.ReportsTo);
				Assert.True(bob.HasBlankPassword);
				Assert.True(bob.HasRole("Accounts"));
				Assert.False(bob.HasRole("Manager"));
				Assert.True(server.Users[0].DeliverAlertsByEmail);
			}
		}

		[Fact]
		public void AnAddedUserKeepsTheChangesAndRolesApplied()
		{
			using (Server server = db.Connect())
			{
				User dave = server.Users.Add("dave");
				// Four seeded users plus dave gives five, so Add puts the new user in the
				// collection at once.
				Assert.Equal(5, server.Users.Count);
				dave.EmailAddress = "dave@example.org";
				dave.ReportsTo = "alice";
				dave.DeliverAlertsByEmail = true;
				dave.GrantRole("Manager");
				dave.GrantRole("Accounts");
				dave.ApplyChanges();

				User bob = Find(server, "bob");
				// Revoking first makes Manager replace Accounts rather than join it, which the
				// second connection confirms.
				bob.RevokeAllRoles();
				bob.GrantRole("Manager");
				bob.ApplyChanges();
			}
			// A fresh connection reads only what ApplyChanges stored, not the in-memory objects.
			using (Server server = db.Connect())
			{
				User dave = Find(server, "dave");
				Assert.Equal("dave@example.org", dave.EmailAddress);
				Assert.Equal("alice", dave.ReportsTo);
				Assert.True(dave.DeliverAlertsByEmail);
				Assert.True(dave.HasRole("Manager") && dave.HasRole("Accounts"));
				Assert.True(Find(server, "bob").HasRole("Manager"));
				Assert.False(Find(server, "bob").HasRole("Accounts"));
			}
		}

		[Fact]
		public void ARenamedUserKeepsAttributesAlertsAndReports()
		{
			using (Server server = db.Connect())
			{
				User alice = Find(server, "alice");
				alice.Name = "alicia";
				alice.ApplyChanges();
			}
			using (Server server = db.Connect())
			{
				User alicia = Find(server, "alicia");
				Assert.Equal(new[] { "Department", "Phone" }, alicia.Attributes.Select(a => a.Name));
				Assert.Equal(new[] { "F0001" }, alicia.ToDoList.Select(a => a.FolderId));
				// Bob's ReportsTo now showing the new name means the rename also updated
				// references held by other users.
				Assert.Equal("alicia", Find(server, "bob").ReportsTo);
			}
		}

		[Fact]
		public void PasswordsAreSetAndRandomOnesReturned()
		{
			using (Server server = db.Connect())
			{
				User bob = Find(server, "bob");
				bob.SetPassword("hunter2");
				Assert.False(bob.HasBlankPassword);
				// Reads the column directly to show SetPassword stores the value without
				// ApplyChanges.
				Assert.Equal("hunter2", server.ExecuteScalar("SELECT ePassword FROM eUser WHERE eUserName = 'bob'"));

				string random = bob.SetRandomPassword();
				Assert.Equal(8, random.Length);
				Assert.Equal(random, server.ExecuteScalar("SELECT ePassword FROM eUser WHERE eUserName = 'bob'"));
				Assert.NotEqual(random, bob.SetRandomPassword());

				bob.SetPassword("");
				Assert.True(bob.HasBlankPassword);
			}
		}

		[Fact]
		public void ADeletedUserIsGoneAndRefreshingItSaysSo()
		{
			using (Server server = db.Connect())
			{
				User carol = Find(server, "carol");
				carol.Delete();
				server.Users.Refresh();
				Assert.DoesNotContain(server.Users, u => u.Name == "carol");
				// No assignment rows remain for the deleted user, not just the user row.
				Assert.Equal(0, server.ExecuteScalar("SELECT COUNT(*) FROM eAssignment WHERE eUserName = 'carol'"));
				// The stale object's own Refresh raises ItemDeletedException once its row is gone.
				Assert.Throws<ItemDeletedException>(() => carol.Refresh());
			}
		}

		[Fact]
		public void AttributesAreAddedEditedAndDeleted()
		{
			using (Server server = db.Connect())
			{
				User alice = Find(server, "alice");
				Assert.Equal(new[] { "Department", "Phone" }, alice.Attributes.Select(a => a.Name));

				UserAttribute room = new UserAttribute(server, "alice");
				room.Name = "Room";
				room.Value = "12";
				alice.Attributes.Add(room);
				// Edited twice after it was added: each edit changes the one stored row.
				room.Value = "13";
				room.ApplyChanges();
				room.Name = "Office";
				room.ApplyChanges();

				((IList)alice.Attributes).RemoveAt(0);
				Assert.Equal(2, alice.Attributes.Count);
			}
			using (Server server = db.Connect())
			{
				User alice = Find(server, "alice");
				Assert.Equal(new[] { "Office=13", "Phone=1234" }, alice.Attributes.Select(a => a.Name + "=" + a.Value));
			}
		}

		[Fact]
		public void HistoryAndAlertsAreTheUsers()
		{
			using (Server server = db.Connect())
			{
				User bob = Find(server, "bob");
				Assert.Equal(new[] { "New Leave", "New Claim" }, bob.History.Select(h => h.Action));
				Assert.Equal(new[] { "F0003" }, bob.ToDoList.Select(a => a.FolderId));
				Assert.Equal(new[] { "F0001" }, bob.WatchList.Select(a => a.FolderId));
				// The same folder sits on bob's watch list and on alice's to-do list, so each list
				// is kept per user.
				Assert.Equal(new[] { "F0001" }, Find(server, "alice").ToDoList.Select(a => a.FolderId));
			}
		}
	}
}
