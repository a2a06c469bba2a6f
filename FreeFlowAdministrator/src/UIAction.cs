/*
 * Holds a caption and hint plus one callback, either an ActionExecuteDelegate or an EventHandler,
 * or only a caption for a group. Fields are set only in constructors and exposed read-only.
 */
using System;
namespace FreeFlowAdministrator
{
    public class UIAction
    {
        private string caption;
        private string hint;
        private ActionExecuteDelegate executeDelegate;
        private EventHandler eventHandler;

        /// <summary>
        /// Each action constructor sets one callback kind and leaves the other null.
        /// </summary>
        public UIAction(string caption, string hint, ActionExecuteDelegate executeDelegate)
        {
            this.caption = caption;
            this.hint = hint;
            this.executeDelegate = executeDelegate;
        }

        public UIAction(string caption, string hint, EventHandler eventHandler)
        {
            this.caption = caption;
            this.hint = hint;
            this.eventHandler = eventHandler;
        }

        /// <summary>
        /// Hint and both callbacks stay null, which is what marks a group entry.
        /// </summary>
        public UIAction(string groupCaption)
        {
            this.caption = groupCaption;
        }

        public string Caption
        {
            get
            {
                return this.caption;
            }
        }

        public string Hint
        {
            get
            {
                return this.hint;
            }
        }
        public ActionExecuteDelegate ExecuteDelegate
        {
            get
            {
                return this.executeDelegate;
            }
        }

        public EventHandler EventHandler
        {
            get
            {
                return this.eventHandler;
            }
        }
    }
}
