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
			TreeNode child = node.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
			((Adaptor)child.Tag).AddChildren(child);
			return child;
		}

		private static string[] Texts(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		[Fact]
		public void DeletingAVersionNodeDeletesItAndRecountsItsParent()
		{
			using (Server server = db.Connect())
			{
				TreeNode versions = Node(new ProcedureVersionsAdaptor(server.Procedures.Single(p => p.Name == "Leave Request").Versions));
				AdaptorTreeNode first = (AdaptorTreeNode)versions.Nodes[0];
				((IDeletable)first.Tag).Delete();
				first.RemoveAndRefreshParent();
				Assert.Equal("Versions (1)", versions.Text);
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
				DataGrid grid = control.Controls.OfType<DataGrid>().Single();
				Assert.Equal(new[] { "Expense Claim", "Leave Request" }, ((System.Collections.IEnumerable)grid.DataSource).Cast<FreeFlow.Administration.Version>().Select(v => v.Name));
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
				Assert.Single(new DesignerLog(server, server.Procedures[1]));
			}
		}
	}
}
