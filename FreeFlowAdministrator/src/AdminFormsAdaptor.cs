using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    /// <summary>
    /// The creation actions of an administration map, shown as its admin forms.
    /// </summary>
    public class AdminFormsAdaptor : ActionsAdaptor
    {
        public AdminFormsAdaptor(ActionCollection actions) : base(actions)
        {
        }

        public override string Text
        {
            get { return "Admin forms (" + ((ActionCollection)Object).Count + ")"; }
        }

        public override int ImageIndex
        {
            get { return (int)StandardImageIndex.AdminForm; }
        }
    }
}
