/*
 * Drives the Administrator's main window, its SQL window, a user screen, an actions panel and the
 * engine settings screen through their controls, and checks what each shows and what reaches the
 * database. Tests that touch the database open their own Server from the shared fixture once the
 * constructor has reseeded it. They look controls up by type and predicate with Find, not through
 * fields. Actions run as a user would click them: ClickAction raises the link's click and pumps
 * messages, and ErrorShownBy catches any exception the window's thread hands to WinForms so it
 * does not escape the test.
 */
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
			// xUnit builds a new instance of the class for each test, so reseeding here puts the
			// tables back before every test, whatever earlier tests changed.
			this.db = db;
			db.Reseed();
		}

		/// <summary>
		/// Depth-first search below parent, which is itself never tested. Each child is checked and
		/// then its own descendants before the next sibling, so the first match in that order wins.
		/// A null match accepts any control of type T, and the result is null when nothing matches.
		/// </summary>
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
			// If no link has that caption, link is null and Invoke throws instead of silently
			// clicking nothing.
			LinkLabel link = Find<LinkLabel>(panel, l => l.Text == caption);
			// OnClick is protected, so reflection raises the click the way a real mouse click
			// would.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { EventArgs.Empty });
			// The action runs once the click is over.
			Application.DoEvents();
		}

		// What an action hands to the WinForms handler of exceptions on the window's thread.
		private static Exception ErrorShownBy(System.Action run)
		{
			Exception shown = null;
			// The handler keeps only the last exception raised while run executes; if none is
			// raised, the method returns null.
			System.Threading.ThreadExceptionEventHandler handler = delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { shown = e.Exception; };
			Application.ThreadException += handler;
			try
			{
				run();
			}
			finally
			{
				// Removing the handler in finally keeps it from catching errors of later tests,
				// even when run throws.
				Application.ThreadException -= handler;
			}
			return shown;
		}

		private static TreeNode Node(TreeView tree, string text)
		{
			// Only top-level nodes are searched, and by prefix, because some node texts carry a
			// count after the name, as in "Designer Log (0)". First throws if no node matches.
			return tree.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(text));
		}

		[Fact]
		public void SqlWindowRunsAnUpdateAndShowsTheRowsOfASelect()
		{
			using (Server server = db.Connect())
			{
				// The adaptor works without a window. Its renderer's grid is bound to the rows of
				// the last SELECT, so the second statement reads back what the first one wrote.
				SqlWindowAdaptor window = new SqlWindowAdaptor(server);
				window.ExecuteSql("UPDATE eServer SET eGuestUserName = 'visitor'");
				window.ExecuteSql("SELECT eGuestUserName FROM eServer");

				DataTable rows = (DataTable)Find<ExtendedDataGrid>(window.GetRenderer()).DataSource;
				Assert.Equal("visitor", rows.Rows[0][0]);
			}
		}

		[Fact]
		public void AnActionThatFailsHandsItsErrorToTheWindowsHandler()
		{
			using (Server server = db.Connect())
			using (MainForm form = new MainForm(server))
			{
				form.Show();
				Find<TreeView>(form).SelectedNode = Node(Find<TreeView>(form), "FreeFlow");
				// Selecting the server node shows its settings. The 65-character guest name is
				// what the test expects the database to refuse, and the resulting DbException must
				// reach Application.ThreadException.
				Find<TextBox>(form, t => t.Name == "guestUserNameTextBox").Text = new string('g', 65);
				Assert.IsAssignableFrom<System.Data.Common.DbException>(ErrorShownBy(() => ClickAction(form, "Apply changes")));
			}
		}

		[Fact]
		public void AnUpdateAfterASelectEmptiesTheGridOfTheSqlWindow()
		{
			using (Server server = db.Connect())
			using (MainForm form = new MainForm(server))
			{
				form.Show();
				Find<TreeView>(form).SelectedNode = Node(Find<TreeView>(form), "SQL Window");
				// The statement box is taken to be the first multiline text box found on the
				// screen.
				TextBox sql = Find<TextBox>(form, t => t.Multiline);
				ExtendedDataGrid grid = Find<ExtendedDataGrid>(form);
				sql.Text = "SELECT eUserName FROM eUser";
				ClickAction(form, "Execute");
				// Refresh repaints the grid after each statement, so drawing it with its new data
				// source is part of what must not fail.
				grid.Refresh();
				sql.Text = "UPDATE eUser SET eEmailAddress = eEmailAddress WHERE eUserName = 'bob'";
				ClickAction(form, "Execute");
				grid.Refresh();

				// A statement that returns no rows unbinds the grid and reports its row count in a
				// label instead.
				Assert.Null(grid.DataSource);
				Assert.NotNull(Find<Label>(form, l => l.Text == "1 rows affected"));
			}
		}

		[Fact]
		public void DeletingTheLastRowsOfAGridLeavesItEmptyWithoutAsking()
		{
			bool asked = false;
			// Mono's grid asks in a message box when it cannot end the edit of its current row.
			Timer closer = new Timer();
			closer.Interval = 500;
			// Every 500 ms each open modal form is closed and recorded. A question from the grid
			// would otherwise block the test; this way it fails the Assert.False(asked) below.
			closer.Tick += delegate { foreach (System.Windows.Forms.Form open in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToArray()) { asked = true; open.Close(); } };
			closer.Start();
			using (closer)
			using (Server server = db.Connect())
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				form.Controls.Add(new UserAdaptor(server.Users.Single(u => u.Name == "alice")).GetRenderer());
				form.Show();
				TabControl tabs = Find<TabControl>(form);
				tabs.SelectedTab = tabs.TabPages["attributesPage"];
				ExtendedDataGrid grid = Find<ExtendedDataGrid>(form, g => g.Name == "attributesGrid");
				// Row 1 is made current and selected first, then row 0, so each click deletes a
				// selected row while the other rows are still there.
				grid.CurrentRowIndex = 1;
				grid.Select(1);
				Assert.Null(ErrorShownBy(() => ClickAction(form, "Delete selected attributes")));
				grid.Select(0);
				Assert.Null(ErrorShownBy(() => ClickAction(form, "Delete selected attributes")));

				Assert.False(asked);
				// The count comes from the grid's binding manager, so it checks the list the grid
				// shows; the next line checks the table itself.
				Assert.Equal(0, grid.BindingContext[grid.DataSource].Count);
				Assert.Equal(0, (int)server.ExecuteScalar("SELECT COUNT(*) FROM eAttribute WHERE eUserName = 'alice'"));

				// A bindable list that is not sorted is shown again as it is.
				grid.DataSource = new System.ComponentModel.BindingList<UserAttribute>();
				grid.RefreshGrid();
			}
		}

		[Fact]
		public void AnActionsPanelRunsAHandlerActionAndDisposesTheLinksItReplaces()
		{
			bool ran = false;
			UIActionList actions = new UIActionList();
			actions.Add(new UIAction("Run", "Runs the handler", new EventHandler(delegate { ran = true; })));
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				UIActionsControl panel = new UIActionsControl();
				panel.Actions = actions;
				form.Controls.Add(panel);
				form.Show();
				// The link is kept before the click so that, once Actions is replaced by an empty
				// list, the test can check that the panel disposed it.
				LinkLabel link = Find<LinkLabel>(panel, l => l.Text == "Run");
				ClickAction(panel, "Run");
				Assert.True(ran);
				panel.Actions = new UIActionList();
				Assert.True(link.IsDisposed);
			}
		}

		[Fact]
		public void DeletingOldEntriesThatAreTheWholeDesignerLogEmptiesIt()
		{
			using (Server server = db.Connect())
			using (MainForm form = new MainForm(server))
			{
				// Every designer log entry is dated 60 days back before the window opens.
				// Afterwards the node text shows the number of entries left, here none.
				server.ExecuteNonQuery(null, "UPDATE eLog SET eTime = ?", DateTime.Now.AddDays(-60));
				form.Show();
				TreeView tree = Find<TreeView>(form);
				tree.SelectedNode = Node(tree, "Designer Log");
				Assert.Null(ErrorShownBy(() => ClickAction(form, "Delete old entries")));
				Assert.Equal("Designer Log (0)", tree.SelectedNode.Text);
			}
		}

		[Fact]
		public void ANumberTypedIntoTheEngineSettingsIsWhatApplyStores()
		{
			// The stored value is reset to 0 first, so reading 7 afterwards can only come from
			// Apply. It is read back through a new RegistrySettings, not through the adaptor.
			new RegistrySettings().AlertGeneratorPollInterval = 0;
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				form.Controls.Add(new RegistrySettingsAdaptor().GetRenderer());
				form.Show();
				// A key typed into the box changes the text of the box inside it.
				Find<TextBox>(Find<NumericUpDown>(form, n => n.Name == "alertGeneratorPollInterval")).Text = "7";
				// The number was typed as text, not set through Value, so Apply has to take what
				// the box shows.
				ClickAction(form, "Apply changes");
				Assert.Equal(7, new RegistrySettings().AlertGeneratorPollInterval);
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

				// The Tables node can be refreshed but offers neither delete nor clear.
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
				// Running the statement through the server puts it into the SQL log that the next
				// node lists.
				server.ExecuteScalar("SELECT eServerName FROM eServer");
				tree.SelectedNode = Node(tree, "SQL Log");
				ListView list = Find<ListView>(form);
				// The third column holds the statement text, and Last takes the last matching line
				// in the list.
				list.Items.Cast<ListViewItem>().Last(i => i.SubItems[2].Text == "SELECT eServerName FROM eServer").Selected = true;

				// Execute selected switches the tree to the SQL Window and runs the statement
				// there, so the grid holds the server name from the seed.
				ClickAction(form, "Execute selected");

				Assert.Equal("SQL Window", tree.SelectedNode.Text);
				DataTable rows = (DataTable)Find<ExtendedDataGrid>(form).DataSource;
				Assert.Equal("FreeFlow", rows.Rows[0][0]);
			}
		}
	}
}
