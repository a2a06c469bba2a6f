/*
 * Presents an authentication script collection as a tree node. Text shows the collection's current
 * count, Object returns the collection itself, and AddChildren wraps each script in an
 * AuthenticationScriptAdaptor and adds the node that TreeNodeFactory builds for it.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree node over the server's authentication scripts, one child per script.
	/// </summary>
	public class AuthenticationScriptsAdaptor : Adaptor
	{
		private AuthenticationScriptCollection scripts;

		public AuthenticationScriptsAdaptor(AuthenticationScriptCollection scripts)
		{
			this.scripts = scripts;
		}

		public override string Text
		{
			get { return "Authentication Scripts (" + scripts.Count + ")"; }
		}

		public override object Object
		{
			get { return scripts; }
		}

		public override int ImageIndex
		{
			get { return (int)ImageList.Script; }
		}

		public override void AddChildren(TreeNode node)
		{
			// Children follow the collection's enumeration order, and an empty collection adds
			// none.
			foreach (AuthenticationScript script in scripts)
			{
				node.Nodes.Add(TreeNodeFactory.CreateTreeNode(new AuthenticationScriptAdaptor(script)));
			}
		}
	}
}
