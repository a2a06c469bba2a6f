/*
 * Presents a role collection as a tree node. AddChildren adds one child node per role, each built
 * by TreeNodeFactory from a RoleAdaptor. GetRenderer returns a RolesControl loaded with the same
 * collection, and forwards that control's RefreshRequired event to TriggerRefreshRequired. Refresh
 * reloads the shared collection.
 */
using System;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	public class RolesAdaptor : Adaptor, IRefreshable
	{
		public RolesAdaptor( RoleCollection roles ) : base()
		{
			this.roles = roles;
		}

		public override void AddChildren( System.Windows.Forms.TreeNode node )
		{
			System.Windows.Forms.TreeNode theNode;
			foreach( Role role in roles )
			{
				theNode = TreeNodeFactory.CreateTreeNode( new RoleAdaptor( role ) );
				node.Nodes.Add( theNode );
			}
		}

		public override int ImageIndex
		{
			get
			{
				return 6;
			}
		}

		public override string Text
		{
			get
			{
				// The count is read on each access, so after a refresh a collection of 3 roles
				// shows "Roles (3)".
				return "Roles (" + roles.Count + ")";
			}
		}

		public override System.Windows.Forms.Control GetRenderer()
		{
			RolesControl theControl = new RolesControl();
			theControl.LoadRoles( roles );
			theControl.RefreshRequired += new EventHandler(TriggerRefreshRequired);
			return theControl;
		}

		#region IRefreshable Members

		public override object Object
		{
			get
			{
				return roles;
			}
		}

		public void Refresh()
		{
			roles.Refresh();
		}
		#endregion

		#region Members
		private RoleCollection roles;
		#endregion
	}
}
