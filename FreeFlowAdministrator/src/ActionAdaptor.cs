using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    /// <summary>
    /// Tree node for one action; its details are the row of the parent's actions grid.
    /// </summary>
    public class ActionAdaptor : Adaptor
    {
        private FreeFlow.Administration.Action action;

        public ActionAdaptor(FreeFlow.Administration.Action action)
        {
            this.action = action;
        }

        public override int ImageIndex
        {
            get { return 14; }
        }

        public override string Text
        {
            get { return action.Name; }
        }

        public override object Object
        {
            get { return action; }
        }
    }
}
