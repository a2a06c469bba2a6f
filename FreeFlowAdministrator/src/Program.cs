using System;
using System.Threading;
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
			// Mono's own handler of an exception on the window's thread prints it and ends the
			// program; Windows shows it and goes on.
			Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
			{
				MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			};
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
