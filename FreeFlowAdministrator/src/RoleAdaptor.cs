/*
 * Shows a role as a tree node labelled with the number of users who hold it; its children are
 * nodes for the server's users that hold the role.
 */
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree node for one role; its children are the users holding it.
	/// </summary>
	public class RoleAdaptor : Adaptor, IRefreshable
	{
		private Role role;

		public RoleAdaptor(Role role)
		{
			this.role = role;
		}

		public override void AddChildren(TreeNode node)
		{
			// Walks every user on the server and keeps those that IsHeldBy accepts by name, so the
			// cost grows with the total number of users, not with the holders.
			foreach (User user in role.Server.Users)
			{
				if (role.IsHeldBy(user.Name))
					node.Nodes.Add(TreeNodeFactory.CreateTreeNode(new UserAdaptor(user)));
			}
		}

		public override int ImageIndex
		{
			get { return 6; }
		}

		public override string Text
		{
			get { return role.Name + " (" + role.HeldByUsersCount + " users)"; }
		}

		public override object Object
		{
			get { return role; }
		}

		public void Refresh()
		{
			role.Refresh();
		}
	}
}
