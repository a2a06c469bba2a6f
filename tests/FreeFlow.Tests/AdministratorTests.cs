using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlowAdministrator;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>
	/// The Administrator's window and its server-level screens on the database stand-in, driven
	/// through their controls as a user would.
	/// </summary>
	[Collection("Database")]
	public class AdministratorTests
	{
		private readonly DatabaseFixture db;

		public AdministratorTests(DatabaseFixture db)
		{
			this.db = db;
			db.Reseed();
		}

		private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T && (match == null || match((T)child)))
					return (T)child;
				T found = Find<T>(child, match);
				if (found != null)
					return found;
			}
			return null;
		}

		private static void ClickAction(Control panel, string caption)
		{
			LinkLabel link = Find<LinkLabel>(panel, l => l.Text == caption);
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { EventArgs.Empty });
			// The action runs once the click is over.
			Application.DoEvents();
		}

		private static TreeNode Node(TreeView tree, string text)
		{
			return tree.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(text));
		}

		[Fact]
		public void SqlWindowRunsAnUpdateAndShowsTheRowsOfASelect()
		{
			using (Server server = db.Connect())
			{
				SqlWindowAdaptor window = new SqlWindowAdaptor(server);
				window.ExecuteSql("UPDATE eServer SET eGuestUserName = 'visitor'");
				window.ExecuteSql("SELECT eGuestUserName FROM eServer");

				DataTable rows = (DataTable)Find<ExtendedDataGrid>(window.GetRenderer()).DataSource;
				Assert.Equal("visitor", rows.Rows[0][0]);
			}
		}

		[Fact]
		public void WindowOffersRefreshOnlyOnNodesThatRefresh()
		{
			using (Server server = db.Connect())
			using (MainForm form = new MainForm(server))
			{
				form.Show();
				TreeView tree = Find<TreeView>(form);
				ToolStrip toolStrip = Find<ToolStrip>(form);

				tree.SelectedNode = Node(tree, "Tables");
				Assert.True(toolStrip.Items["refreshButton"].Enabled);
				Assert.False(toolStrip.Items["deleteButton"].Enabled);
				Assert.False(toolStrip.Items["clearButton"].Enabled);

				tree.SelectedNode = Node(tree, "SQL Window");
				Assert.False(toolStrip.Items["refreshButton"].Enabled);
			}
		}

		[Fact]
		public void StatementPickedInTheSqlLogRunsInTheSqlWindow()
		{
			using (Server server = db.Connect())
			using (MainForm form = new MainForm(server))
			{
				form.Show();
				TreeView tree = Find<TreeView>(form);
				server.ExecuteScalar("SELECT eServerName FROM eServer");
				tree.SelectedNode = Node(tree, "SQL Log");
				ListView list = Find<ListView>(form);
				list.Items.Cast<ListViewItem>().Last(i => i.SubItems[2].Text == "SELECT eServerName FROM eServer").Selected = true;

				ClickAction(form, "Execute selected");

				Assert.Equal("SQL Window", tree.SelectedNode.Text);
				DataTable rows = (DataTable)Find<ExtendedDataGrid>(form).DataSource;
				Assert.Equal("FreeFlow", rows.Rows[0][0]);
			}
		}
	}
}
