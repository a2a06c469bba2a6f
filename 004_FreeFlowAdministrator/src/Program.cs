using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// The start: log in, then the main window until it closes.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			using (Server server = new Server())
			{
				using (LoginForm login = new LoginForm(server))
				{
					if (login.ShowDialog() != DialogResult.OK)
						return;
				}
				Application.Run(new MainForm(server));
			}
		}
	}
}
