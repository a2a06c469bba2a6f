/*
 * Lists a server's users in a grid with actions to refresh the list, add a user, open the selected
 * users and copy the list. LoadUsers stores the UserCollection and rebinds the grid, and
 * RefreshList and AddUser both reuse that stored collection, so LoadUsers must run first. The Open
 * action and the grid's own OpenSelected event take the same path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of the server's users, with actions to add a user and open the selected ones.
	/// </summary>
	public class UsersControl : AdminUserControl
	{
		private ExtendedDataGrid usersGrid;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		private UserCollection users;

		public event EventHandler UserAdded;

		public UsersControl()
		{
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list of users", new ActionExecuteDelegate(RefreshList));
			actions.Add("Add user", "Add a new user", new ActionExecuteDelegate(AddUser));
			actions.Add("Open selected users", "Open the selected users", new ActionExecuteDelegate(OpenSelected));
			actions.Add("Copy to clipboard", "Copy the list of users to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			uiActionsControl.Actions = actions;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.usersGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.usersGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// usersGrid
			// 
			this.usersGrid.AllowNavigation = false;
			this.usersGrid.CaptionVisible = false;
			this.usersGrid.DataMember = "";
			this.usersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.usersGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.usersGrid.Location = new System.Drawing.Point(0, 0);
			this.usersGrid.Name = "usersGrid";
			this.usersGrid.Size = new System.Drawing.Size(474, 400);
			this.usersGrid.TabIndex = 0;
			this.usersGrid.OpenSelected += new System.EventHandler(this.usersGrid_OpenSelected);
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(474, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 1;
			// 
			// UsersControl
			// 
			this.Controls.Add(this.usersGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "UsersControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.usersGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadUsers(UserCollection users)
		{
			this.users = users;

			usersGrid.DataSource = null;
			usersGrid.DataSource = users;
			usersGrid.ClearColumns();
			usersGrid.AddColumn("Name");
			usersGrid.AddColumn("EmailAddress", "E-mail address");
			usersGrid.AddColumn("ReportsTo", "Reports to");
			usersGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			users.Refresh();
			LoadUsers(users);
			OnRefreshRequired();
			return null;
		}

		private string AddUser()
		{
			string name = InputBox.ShowInputBox("Name of the new user", "", false);
			// Cancel, or no name, adds nothing.
			if (name != null && name.Trim().Length > 0)
			{
				using (new CursorHandler())
				{
					// The trimmed name is what gets stored, so "  Ann " is added as "Ann". If Add
					// throws, the grid is not reloaded and UserAdded is not raised.
					users.Add(name.Trim());
				}
				LoadUsers(users);
				if (UserAdded != null)
					UserAdded(this, EventArgs.Empty);
			}
			return null;
		}

		private string OpenSelected()
		{
			// The CurrencyManager for the bound list supplies both the row count and the items.
			// Grid row i is taken to be list item i, and each item must be a User for the cast
			// below.
			CurrencyManager currencyManager = (CurrencyManager)usersGrid.BindingContext[usersGrid.DataSource];
			for (int i = 0; i < currencyManager.Count; i++)
			{
				if (usersGrid.IsSelected(i))
				{
					// Each selected row opens its own non-modal form, so three selected rows give
					// three windows.
					UserForm userForm = new UserForm();
					userForm.LoadUser((User)currencyManager.List[i]);
					userForm.Show();
				}
			}
			return null;
		}

		private string CopyToClipboard()
		{
			usersGrid.CopyToClipboard();
			return null;
		}

		private void usersGrid_OpenSelected(object sender, System.EventArgs e)
		{
			OpenSelected();
		}
	}
}
