/*
 * An ordered list of UIAction entries that UIActionsControl turns into labels, top to bottom in
 * list order. Every Add overload ends in the single-action Add; the one-string overload builds an
 * action from a caption alone.
 */
using System.Collections.Generic;

namespace FreeFlowAdministrator
{
	public class UIActionList
	{
		private List<UIAction> actions;

		public UIActionList()
		{
			actions = new List<UIAction>();
		}

		public void Add(UIAction action)
		{
		    actions.Add(action);
		}

        /// <summary>
        /// Appends the other list's actions after the existing ones, keeping their order.
        /// </summary>
        public void Add(UIActionList actions)
        {
			for (int i = 0; i < actions.Count; i++)
			{
				Add(actions[i]);
			}
        }

		public void Add(string caption, string hint, ActionExecuteDelegate executeDelegate)
		{
			UIAction action = new UIAction(caption,hint,executeDelegate);
			Add(action);
		}

		public void Add(string groupCaption)
		{
			Add(new UIAction(groupCaption));
		}

		public int Count
		{
			get { return actions.Count; }
		}

		public UIAction this[int index]
		{
			get { return actions[index]; }
		}
	}
}
