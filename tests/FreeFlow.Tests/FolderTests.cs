/*
 * Reads and changes folders of the seeded database through Server and Folder. It covers look-up by
 * id, edits, deletion, unlocking, parent and child links, to-do and watch alerts, variables,
 * notes, flags, timers, history and attachments. The constructor reseeds before each test. Tests
 * that check written data open a second Server, so the values come from the database and not from
 * objects already in memory.
 */
using System.Linq;
using System.Text;
using FreeFlow.Administration;
using Xunit;

namespace FreeFlow.Tests
{
	[Collection("Database")]
	public class FolderTests
	{
		private readonly DatabaseFixture db;

		public FolderTests(DatabaseFixture db)
		{
			this.db = db;
			db.Reseed();
		}

		[Fact]
		public void AFolderIsFoundByIdAndRead()
		{
			using (Server server = db.Connect())
			{
				// An id with no folder gives null, not an exception.
				Assert.Null(server.GetFolder("F0404"));
				Folder folder = server.GetFolder("F0001");
				Assert.Equal("LV0001", folder.Name);
				Assert.Equal("Leave for bob", folder.Subject);
				Assert.Equal(2, folder.Priority);
				Assert.Equal("Holiday", folder.Category);
				Assert.Equal("Leave", folder.MapName);
				Assert.Equal("Submitted", folder.StageName);
				Assert.Equal("bob", folder.Originator);
				Assert.False(folder.IsArchived);
				Assert.False(folder.IsLocked);
				// An unlocked folder reports Constants.NullDateTime as its lock time, while its
				// creation time is set.
				Assert.Equal(Constants.NullDateTime, folder.LockedSince);
				Assert.NotEqual(Constants.NullDateTime, folder.Created);
			}
		}

		[Fact]
		public void ChangesToAFolderAreApplied()
		{
			using (Server server = db.Connect())
			{
				Folder folder = server.GetFolder("F0001");
				folder.Name = "LV0001b";
				folder.Subject = "Leave for bob's wedding";
				folder.Priority = 9;
				folder.Category = "Wedding";
				// Nothing is stored until ApplyChanges. The second connection reads the folder
				// back through the Folder constructor instead of GetFolder.
				folder.ApplyChanges();
			}
			using (Server server = db.Connect())
			{
				Folder folder = new Folder(server, "F0001");
				Assert.Equal("LV0001b", folder.Name);
				Assert.Equal("Leave for bob's wedding", folder.Subject);
				Assert.Equal(9, folder.Priority);
				Assert.Equal("Wedding", folder.Category);
			}
		}

		[Fact]
		public void ADeletedFolderTakesItsAlertsAndVariablesWithIt()
		{
			using (Server server = db.Connect())
			{
				Folder folder = server.GetFolder("F0002");
				folder.Delete();
				Assert.False(server.FolderExists("F0002"));
				// ExecuteScalar's result is compared as an object with a boxed int 0, so the count
				// has to come back as an int.
				Assert.Equal(0, server.ExecuteScalar("SELECT COUNT(*) FROM eAlert WHERE eFolderID = 'F0002'"));
				Assert.Equal(0, server.ExecuteScalar("SELECT COUNT(*) FROM LeaveData WHERE eFolderID = 'F0002'"));
				// The Folder object outlives its row, and refreshing it afterwards throws
				// ItemDeletedException.
				Assert.Throws<ItemDeletedException>(() => folder.Refresh());
			}
		}

		[Fact]
		public void ALockedFolderIsUnlocked()
		{
			using (Server server = db.Connect())
			{
				Folder folder = server.GetFolder("F0003");
				Assert.True(folder.IsLocked);
				Assert.Equal("alice", folder.LockedBy);
				Assert.Equal("Pay", folder.LockedAction);
				folder.Unlock();
				// Refresh rereads the folder, so the lock state checked next is what Unlock
				// stored.
				folder.Refresh();
				Assert.False(folder.IsLocked);
				Assert.Equal(Constants.NullDateTime, folder.LockedSince);
			}
		}

		[Fact]
		public void ParentAndChildrenAreFound()
		{
			using (Server server = db.Connect())
			{
				Assert.Equal("F0001", server.GetFolder("F0003").GetParent().FolderId);
				Assert.Null(server.GetFolder("F0001").GetParent());
				// The folder whose parent is F0001 shows up as its only child.
				Assert.Equal(new[] { "F0003" }, server.GetFolder("F0001").ChildFolders.Select(f => f.FolderId));
			}
		}

		[Fact]
		public void AlertsAreMovedAddedAndRemoved()
		{
			using (Server server = db.Connect())
			{
				Folder folder = server.GetFolder("F0001");
				Assert.True(folder.ToDoList.ContainsUser("alice"));
				Assert.True(folder.WatchList.ContainsUser("bob"));

				// As the folder window moves alice from to-do to watch and adds carol to to-do.
				Alert alice = folder.ToDoList[0];
				// Removing the alert from to-do and adding the same object to watch moves it.
				// Add(folder, user) creates a new to-do alert for that user.
				folder.ToDoList.Remove(alice);
				folder.WatchList.Add(alice);
				folder.ToDoList.Add(folder, "carol");
				folder.WatchList.Remove(folder.WatchList.Single(a => a.UserName == "bob"));
			}
			using (Server server = db.Connect())
			{
				Folder folder = server.GetFolder("F0001");
				Assert.Equal(new[] { "carol" }, folder.ToDoList.Select(a => a.UserName));
				Assert.Equal(new[] { "alice" }, folder.WatchList.Select(a => a.UserName));
				// The newly added alert carries the folder's subject.
				Assert.Equal("Leave for bob", folder.ToDoList[0].Subject);
			}
		}

		[Fact]
		public void VariablesNotesFlagsTimersAndHistoryAreRead()
		{
			using (Server server = db.Connect())
			{
				Folder leave = server.GetFolder("F0001");
				// Keys are compared in order, so the variables must come back as days, then
				// reason.
				Assert.Equal(new object[] { "days", "reason" }, leave.CustomVariables.Keys.Cast<object>());
				Assert.Equal("5", leave.CustomVariables["days"].ToString());
				Assert.Equal(new[] { "New Leave", "Add Note" }, leave.History.Select(h => h.Action));
				FolderNote note = leave.Notes.Single();
				Assert.Equal("Please add the dates.", note.Note);
				Assert.Equal("alice", note.User);
				Assert.Equal("Escalate", leave.WaitingForTimers.Single().ActionName);
				Assert.Empty(leave.WaitingForFlags);

				// The flag waits on F0003 but names F0001 as the folder that raises it.
				FolderFlag flag = server.GetFolder("F0003").WaitingForFlags.Single();
				Assert.Equal("LeaveApproved", flag.FlagName);
				Assert.Equal("Pay", flag.ActionName);
				Assert.Equal("F0001", flag.FlagFolderId);
			}
		}

		[Fact]
		public void AttachmentsAreTheFolders()
		{
			using (Server server = db.Connect())
			{
				Attachment attachment = server.GetFolder("F0001").Attachments.Single();
				Assert.Equal("doctor.txt", attachment.FileName);
				// The attachment's bytes are decoded as UTF-8 to compare them with the seeded
				// text.
				Assert.Equal("Note from the doctor.", Encoding.UTF8.GetString(attachment.GetData()));
				Assert.Empty(server.GetFolder("F0003").Attachments);
			}
		}
	}
}
