/*
 * Builds the window for a connected server. Tree nodes are filled only when first expanded or
 * selected, and each selection runs FillNode, ShowRenderer and EnableCommands in that order. A
 * node starts with one empty placeholder child and gets its real children from its adaptor, after
 * which it is kept in filledNodes so it is never rebuilt by expanding. The SQL log and SQL window
 * adaptors are held in fields so a statement chosen in the log can run in the window and that node
 * can then be selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// The program's window: the tree of adaptors on the left, the selected adaptor's panel on
	/// the right, and the Refresh, Delete and Clear commands for adaptors that offer them.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>The highest image index any adaptor uses.</summary>
		private const int LastImageIndex = 38;

		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton refreshButton;
		private System.Windows.Forms.ToolStripButton deleteButton;
		private System.Windows.Forms.ToolStripButton clearButton;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ImageList treeImageList;
		private System.ComponentModel.IContainer components;

		private Server server;
		private SqlLogAdaptor sqlLogAdaptor;
		private SqlWindowAdaptor sqlWindowAdaptor;
		/// <summary>
		/// Set by AddTopLevelNode when the SQL window adaptor is added, and selected again by
		/// sqlLogAdaptor_ExecuteSelected.
		/// </summary>
		private TreeNode sqlWindowNode;
		// Nodes whose children have been made; the others hold one placeholder child so the tree
		// shows that they can be expanded.
		private List<TreeNode> filledNodes = new List<TreeNode>();

		public MainForm(Server server)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this.server = server;
			// Built first, so the log holds every statement run from here on.
			sqlLogAdaptor = new SqlLogAdaptor(server);
			sqlWindowAdaptor = new SqlWindowAdaptor(server);
			sqlLogAdaptor.ExecuteSelected += new EventHandler<SqlExecutingEventArgs>(sqlLogAdaptor_ExecuteSelected);

			// With LastImageIndex at 38, this adds 39 blank 16x16 bitmaps with indexes 0 to 38, so
			// any index in that range resolves.
			for (int i = 0; i <= LastImageIndex; i++)
				treeImageList.Images.Add(new System.Drawing.Bitmap(16, 16));

			Text = "FreeFlow Administrator - " + server.Dsn;
			using (new CursorHandler())
			{
				AddTopLevelNodes();
			}
			// Runs after the nodes exist, so the buttons match the selection at this point. With
			// nothing selected, all three are disabled.
			EnableCommands();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.refreshButton = new System.Windows.Forms.ToolStripButton();
			this.deleteButton = new System.Windows.Forms.ToolStripButton();
			this.clearButton = new System.Windows.Forms.ToolStripButton();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.treeView = new System.Windows.Forms.TreeView();
			this.treeImageList = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip.SuspendLayout();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.refreshButton,
				this.deleteButton,
				this.clearButton});
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.TabIndex = 0;
			// 
			// refreshButton
			// 
			this.refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Text = "Refresh";
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Text = "Delete";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// clearButton
			// 
			this.clearButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.clearButton.Name = "clearButton";
			this.clearButton.Text = "Clear";
			this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer.Size = new System.Drawing.Size(1000, 675);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Panel1.Controls.Add(this.treeView);
			this.splitContainer.SplitterDistance = 250;
			this.splitContainer.TabIndex = 1;
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ImageList = this.treeImageList;
			this.treeView.Name = "treeView";
			this.treeView.TabIndex = 0;
			this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// treeImageList
			// 
			this.treeImageList.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.toolStrip);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Top-level nodes
		/// <summary>
		/// The top-level nodes, one line per adaptor, in the order the tree shows them.
		/// </summary>
		private void AddTopLevelNodes()
		{
			AddTopLevelNode(new ServerAdaptor(server));
			AddTopLevelNode(new ProceduresAdaptor(server.Procedures));
			AddTopLevelNode(new LibrariesAdaptor(server.Libraries));
			AddTopLevelNode(new RolesAdaptor(server.Roles));
			AddTopLevelNode(new UsersAdaptor(server.Users));
			AddTopLevelNode(new FindFolderAdaptor(server));
			AddTopLevelNode(new SessionsAdaptor(server.Sessions));
			AddTopLevelNode(new DesignerLogAdaptor(server.DesignerLog));
			AddTopLevelNode(new AuthenticationFailuresAdaptor(server.AuthenticationFailures));
			AddTopLevelNode(new AuthenticationScriptsAdaptor(server.AuthenticationScripts));
			AddTopLevelNode(new ReportsAdaptor(server.Reports));
			AddTopLevelNode(new WorkflowsAdaptor(server.Workflows));
			AddTopLevelNode(new EventLogAdaptor(new EventLog("Application")));
			AddTopLevelNode(new RegistrySettingsAdaptor());

			AddTopLevelNode(new TablesAdaptor(server.Tables));
			AddTopLevelNode(new SearchAdaptor(server));
			AddTopLevelNode(sqlWindowAdaptor);
			AddTopLevelNode(sqlLogAdaptor);
			AddTopLevelNode(new OptionsAdaptor(server));
		}
		#endregion

		private TreeNode AddTopLevelNode(Adaptor adaptor)
		{
			TreeNode node = TreeNodeFactory.CreateTreeNode(adaptor);
			// The empty child is a placeholder, so the node shows an expand mark before its
			// adaptor is asked for children.
			node.Nodes.Add(new TreeNode());
			treeView.Nodes.Add(node);
			if (adaptor == sqlWindowAdaptor)
				sqlWindowNode = node;
			return node;
		}

		#region Tree
		/// <summary>
		/// Makes the node's children once, each with a placeholder child of its own.
		/// </summary>
		private void FillNode(TreeNode node)
		{
			if (node.Tag is Adaptor && !filledNodes.Contains(node))
			{
				// Recorded before filling, so later BeforeExpand and AfterSelect events for this
				// node skip it.
				filledNodes.Add(node);
				using (new CursorHandler())
				{
					treeView.BeginUpdate();
					try
					{
						// Removes the placeholder before the adaptor adds the real children.
						node.Nodes.Clear();
						((Adaptor)node.Tag).AddChildren(node);
						// Each new child that has no children of its own gets a placeholder, so it
						// can be expanded later too.
						AddPlaceholders(node);
					}
					finally
					{
						// Placed in finally so the tree resumes drawing even if AddChildren
						// throws.
						treeView.EndUpdate();
					}
				}
			}
		}

		private void AddPlaceholders(TreeNode node)
		{
			// A child that already has nodes, or that was filled and came back empty, gets no
			// placeholder, so a filled leaf shows no expand mark.
			foreach (TreeNode child in node.Nodes)
				if (child.Nodes.Count == 0 && !filledNodes.Contains(child))
					child.Nodes.Add(new TreeNode());
		}

		private void treeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			FillNode(e.Node);
		}

		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Selecting a node also builds its children before its panel is shown and the buttons
			// are set.
			FillNode(e.Node);
			ShowRenderer();
			EnableCommands();
		}

		private Adaptor SelectedAdaptor
		{
			get
			{
				if (treeView.SelectedNode == null)
					return null;
				// Null when nothing is selected or when the node's Tag is not an Adaptor.
				return treeView.SelectedNode.Tag as Adaptor;
			}
		}
		#endregion

		#region Renderer panel
		/// <summary>
		/// Replaces the panel with the selected adaptor's. The old panel is disposed unless it
		/// says it can't be (the cached SQL log and SQL window).
		/// </summary>
		private void ShowRenderer()
		{
			Adaptor adaptor = SelectedAdaptor;
			Control renderer = null;
			if (adaptor != null)
			{
				using (new CursorHandler())
				{
					renderer = adaptor.GetRenderer();
				}
			}

			Control.ControlCollection panel = splitContainer.Panel2.Controls;
			Control old = panel.Count > 0 ? panel[0] : null;
			// When the adaptor hands back the control already on show, nothing is removed or
			// disposed.
			if (old == renderer)
				return;
			panel.Clear();
			// Disposed once the current event is over: the old panel may be the one whose action
			// (a delete) changed the selection.
			if (old != null && (!(old is AdminUserControl) || ((AdminUserControl)old).CanDispose))
				BeginInvoke(new MethodInvoker(old.Dispose));
			if (renderer != null)
			{
				renderer.Dock = DockStyle.Fill;
				panel.Add(renderer);
			}
		}
		#endregion

		#region Commands
		private void EnableCommands()
		{
			Adaptor adaptor = SelectedAdaptor;
			// With no selection the adaptor is null, and null is an instance of no interface, so
			// each button is disabled.
			refreshButton.Enabled = adaptor is IRefreshable;
			deleteButton.Enabled = adaptor is IDeletable;
			clearButton.Enabled = adaptor is IClearable;
		}

		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			// Each button is enabled only for adaptors that have the matching interface, and the
			// casts in the click handlers rely on that.
			Adaptor adaptor = SelectedAdaptor;
			TreeNode node = treeView.SelectedNode;
			using (new CursorHandler())
			{
				((IRefreshable)adaptor).Refresh();
				adaptor.TriggerRefreshRequired(this, EventArgs.Empty);
			}
			// Marks the node as filled so later expands keep its current children instead of
			// rebuilding them. Childless, unfilled children get a placeholder.
			filledNodes.Add(node);
			AddPlaceholders(node);
			// Asks for the renderer again after the refresh. If the adaptor returns the same
			// control, ShowRenderer leaves it in place.
			ShowRenderer();
		}

		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			Adaptor adaptor = SelectedAdaptor;
			// The prompt uses the adaptor's text, for example "Delete Sales?" for a node shown as
			// Sales.
			if (MessageBox.Show("Delete " + adaptor.Text + "?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					((IDeletable)adaptor).Delete();
				}
				((AdaptorTreeNode)treeView.SelectedNode).RemoveAndRefreshParent();
			}
		}

		private void clearButton_Click(object sender, System.EventArgs e)
		{
			Adaptor adaptor = SelectedAdaptor;
			if (MessageBox.Show("Clear " + adaptor.Text + "?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					((IClearable)adaptor).Clear();
					adaptor.TriggerRefreshRequired(this, EventArgs.Empty);
				}
				ShowRenderer();
			}
		}
		#endregion

		/// <summary>
		/// A statement picked in the SQL log runs in the SQL window, which is then shown.
		/// </summary>
		private void sqlLogAdaptor_ExecuteSelected(object sender, SqlExecutingEventArgs e)
		{
			sqlWindowAdaptor.ExecuteSql(e.Sql);
			// If the node was not already selected, this raises AfterSelect, which shows the SQL
			// window's panel and sets the buttons.
			treeView.SelectedNode = sqlWindowNode;
		}
	}
}
