using System;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Base of every tree entry: the node's text, image and children, the object it wraps and the
	/// panel that shows it. TreeNodeFactory subscribes the node to the three events.
	/// </summary>
	public abstract class Adaptor
	{
		public event EventHandler ItemAdded;
		public event EventHandler ItemDeleted;
		public event EventHandler RefreshRequired;

		public Adaptor()
		{
		}

		public abstract string Text { get; }

		public abstract object Object { get; }

		public virtual int ImageIndex
		{
			get { return 0; }
		}

		/// <summary>
		/// The panel shown for this entry, or null when it has none.
		/// </summary>
		public virtual Control GetRenderer()
		{
			return null;
		}

		/// <summary>
		/// Adds one level of child nodes; entries without children add none.
		/// </summary>
		public virtual void AddChildren(TreeNode node)
		{
		}

		public void TriggerItemAdded(object sender, EventArgs e)
		{
			if (ItemAdded != null)
				ItemAdded(sender, e);
		}

		public void TriggerItemDeleted(object sender, EventArgs e)
		{
			if (ItemDeleted != null)
				ItemDeleted(sender, e);
		}

		public void TriggerRefreshRequired(object sender, EventArgs e)
		{
			if (RefreshRequired != null)
				RefreshRequired(sender, e);
		}
	}
}
