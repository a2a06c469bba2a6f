/*
 * Tests drive the Administrator's tree-view adaptors over the reseeded data, checking each node's
 * text with its count, the renderer control a node returns, and that a delete made through a node
 * reaches both the database and its parent's label. Node places an adaptor's root node in a new
 * TreeView and adds one level of children. Child picks a child by its exact text and expands it
 * one more level, so deeper nodes are reached by nesting Child calls. Texts lists a node's child
 * texts for comparison with the expected labels.
 */
using System.Linq;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlowAdministrator;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>The Administrator's procedure, library, map, role and designer log nodes on the seed data.</summary>
	[Collection("Database")]
	public class ProcedureScreensTests
	{
		private readonly DatabaseFixture db;

		public ProcedureScreensTests(DatabaseFixture db)
		{
			this.db = db;
			// Tests here delete and insert rows, so each one starts from freshly reseeded data.
			db.Reseed();
		}

		/// <summary>A node for the adaptor in a tree view, with one level of children.</summary>
		private static TreeNode Node(Adaptor adaptor)
		{
			TreeView tree = new TreeView();
			TreeNode node = TreeNodeFactory.CreateTreeNode(adaptor);
			tree.Nodes.Add(node);
			adaptor.AddChildren(node);
			return node;
		}

		private static TreeNode Child(TreeNode node, string text)
		{
			// Texts carry counts such as "Versions (2)", so Single fails here when a count differs
			// or no child matches.
			TreeNode child = node.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
			((Adaptor)child.Tag).AddChildren(child);
			return child;
		}

		private static string[] Texts(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		[Fact]
		public void AProcedureShowsItsMapsFormsRolesVersionsScriptsAndLog()
		{
			using (Server server = db.Connect())
			{
				TreeNode procedures = Node(new ProceduresAdaptor(server.Procedures));
				// A collection node's text is its title with the item count in parentheses.
				Assert.Equal("Procedures (2)", procedures.Text);
				TreeNode leave = Child(procedures, "Leave Request");
				Assert.Equal(new[] { "Maps (1)", "Forms (2)", "Roles (2)", "Versions (2)", "Scripts (2)", "Designer Log (2)" }, Texts(leave));
				Assert.IsType<ProcedureControl>(((Adaptor)leave.Tag).GetRenderer());
				// Version nodes are named by their version number.
				Assert.IsType<VersionControl>(((Adaptor)Child(Child(leave, "Versions (2)"), "2").Tag).GetRenderer());
				Assert.Equal(new[] { "Days", "Balance" }, Texts(Child(Child(leave, "Forms (2)"), "LeaveForm")));
			}
		}

		[Fact]
		public void DeletingAVersionNodeDeletesItAndRecountsItsParent()
		{
			using (Server server = db.Connect())
			{
				TreeNode versions = Node(new ProcedureVersionsAdaptor(server.Procedures.Single(p => p.Name == "Leave Request").Versions));
				// The first version node is version 1, since version 2 is the one left afterwards.
				AdaptorTreeNode first = (AdaptorTreeNode)versions.Nodes[0];
				((IDeletable)first.Tag).Delete();
				// RemoveAndRefreshParent takes the node out and relabels the parent, which now
				// shows one version.
				first.RemoveAndRefreshParent();
				Assert.Equal("Versions (1)", versions.Text);
				// Procedures come in name order, so index 1 is Leave Request; Refresh rereads its
				// versions so the check sees the database.
				server.Procedures[1].Versions.Refresh();
				Assert.Equal(new[] { 2 }, server.Procedures[1].Versions.Select(v => v.VersionNumber));
			}
		}

		[Fact]
		public void ALibraryVersionShowsTheProcedureVersionsUsingIt()
		{
			using (Server server = db.Connect())
			{
				TreeNode libraries = Node(new LibrariesAdaptor(server.Libraries));
				Assert.Equal("Libraries (2)", libraries.Text);
				TreeNode version = Child(Child(Child(libraries, "Common Functions"), "Versions (2)"), "2");
				Control control = ((Adaptor)version.Tag).GetRenderer();
				// The renderer holds exactly one DataGrid, whose DataSource lists the procedure
				// versions that use library version 2.
				DataGrid grid = control.Controls.OfType<DataGrid>().Single();
				Assert.Equal(new[] { "Expense Claim", "Leave Request" }, ((System.Collections.IEnumerable)grid.DataSource).Cast<FreeFlow.Administration.Version>().Select(v => v.Name));
			}
		}

		[Fact]
		public void AMapShowsItsActionsStagesFoldersFormsVariablesAndLog()
		{
			using (Server server = db.Connect())
			{
				// Index 1 is Leave Request and its only map is Leave.
				TreeNode map = Node(new MapAdaptor(server.Procedures[1].Maps[0]));
				Assert.Equal(new[] { "Actions (1)", "Stages (3)", "Folders (2)", "Forms (2)", "Variables (2)", "Designer Log (2)" }, Texts(map));
				TreeNode stages = Child(map, "Stages (3)");
				Assert.IsType<StagesControl>(((Adaptor)stages.Tag).GetRenderer());
				// A stage node's text carries its folder count; Submitted holds one folder and
				// four actions.
				Assert.Equal(new[] { "Folders (1)", "Actions (4)" }, Texts(Child(stages, "Submitted (1 folders)")));
			}
		}

		[Fact]
		public void AnAdministrationMapShowsItsCreationActionsAsAdminForms()
		{
			using (Server server = db.Connect())
			{
				// A map flagged as administration, with one action whose stage and to-stage are
				// blank, so that action is a creation action.
				server.ExecuteNonQuery("INSERT INTO eMap (eMapName, eProcedureName, eTableName, eIsAdministration) VALUES ('LeaveAdmin', 'Leave Request', 'LeaveData', 1)");
				server.ExecuteNonQuery("INSERT INTO eAction (eMapName, eActionName, eActionID, eStageName, eToStage, eUserPage, eActionType, eRemoveFromToDoList) VALUES ('LeaveAdmin', 'Reset balances', 1, '', '', 'ResetForm', 0, 0)");
				TreeNode map = Node(new MapAdaptor(server.Maps.Single(m => m.Name == "LeaveAdmin")));
				// An administration map shows its creation actions under "Admin forms" and has no
				// Actions, Stages, Folders or Forms nodes.
				Assert.Equal(new[] { "Admin forms (1)", "Variables (2)", "Designer Log (2)" }, Texts(map));
				Assert.Equal(new[] { "Reset balances" }, Texts(Child(map, "Admin forms (1)")));
			}
		}

		[Fact]
		public void ARoleNodeListsTheUsersHoldingIt()
		{
			using (Server server = db.Connect())
			{
				TreeNode roles = Node(new RolesAdaptor(server.Roles));
				Assert.Equal(new[] { "bob", "carol" }, Texts(Child(roles, "Accounts (2 users)")));
				// A role held by no user shows 0 in its label and has no child nodes.
				Assert.Empty(Texts(Child(roles, "everybody (0 users)")));
			}
		}

		[Fact]
		public void DeletingADesignerLogEntryNodeDeletesTheEntry()
		{
			using (Server server = db.Connect())
			{
				TreeNode log = Node(new DesignerLogAdaptor(server.Procedures[1].DesignerLog));
				Assert.Equal("Designer Log (2)", log.Text);
				AdaptorTreeNode entry = (AdaptorTreeNode)log.Nodes.Cast<TreeNode>().Single(n => n.Text == "Script error");
				((IDeletable)entry.Tag).Delete();
				entry.RemoveAndRefreshParent();
				Assert.Equal("Designer Log (1)", log.Text);
				// A DesignerLog read fresh from the database holds one entry, so the delete
				// reached the table and not only the tree.
				Assert.Single(new DesignerLog(server, server.Procedures[1]));
			}
		}
	}
}
