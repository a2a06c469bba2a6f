// Stand-in for DevExpress.XtraEditors.XtraScrollableControl (DevExpress WinForms editors, a
// commercial library not available here): a panel that scrolls its child controls.
// Only what RegistrySettingsControl uses; everything else comes from WinForms' ScrollableControl.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
	public class XtraScrollableControl : ScrollableControl
	{
		public XtraScrollableControl()
		{
			AutoScroll = true;
		}
	}
}
