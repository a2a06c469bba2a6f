/*
 * Tree adaptor for a user collection: it adds one child node per user, labels itself with the user
 * count and renders a UsersControl. The control's UserAdded and RefreshRequired events are
 * forwarded to the adaptor's own triggers, and Refresh reloads the collection.
 */
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{

	public class UsersAdaptor : Adaptor, IRefreshable
	{
		UserCollection users;

		public UsersAdaptor(UserCollection users)
		{
			this.users = users;
		}

		public override void AddChildren(TreeNode node)
		{
			foreach (User user in users)
			{
				TreeNode userNode = TreeNodeFactory.CreateTreeNode(new UserAdaptor(user));
				node.Nodes.Add(userNode);
			}
		}

		public override int ImageIndex
		{
			get { return 5; }
		}

		public override string Text
		{
			// With three users the node reads "Users (3)".
			get { return "Users (" + users.Count + ")"; }
		}

		public override Control GetRenderer()
		{
			UsersControl control = new UsersControl();
			control.LoadUsers(users);
			
			control.UserAdded +=new System.EventHandler(TriggerItemAdded);
			control.RefreshRequired+=new System.EventHandler(TriggerRefreshRequired);
			return control;
		}

		public override object Object 
		{
			get { return users; }
		}

		#region IRefreshable Members

		public void Refresh()
		{
			users.Refresh();
		}

		#endregion


	}
}
