using System.ComponentModel;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// A user control that talks to the engine through the connection its host sets.
	/// </summary>
	public class ConnectableControl : UserControl
	{
		private Connection connection;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Connection Connection
		{
			get { return connection; }
			set { connection = value; }
		}
	}
}
