/*
 * Runs a small order-entry client. The main window first shows a log-on control. Once log-on
 * succeeds, the window swaps that control for an action page that uses the same Connection. Every
 * submit or cancel on the page starts a fresh blank form of the chosen map, while a blank form the
 * page asks for is started with the process and action it names. Each folder the page opens is
 * shown read-only, from its first form only, in a separate window owned by the main one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FreeFlow;
using FreeFlow.Client;
using FreeFlow.Client.Events;
using FreeFlow.WinFormsControls;

namespace OrderDesk
{
	/// <summary>
	/// Logs on to the engine with a LoginControl, then enters blank forms of one map (the first
	/// argument, else "Orders") in an ActionPageControl, and shows each folder the control opens
	/// read-only in a window of its own.
	/// </summary>
	class MainWindow : System.Windows.Forms.Form
	{
		private Connection connection = new Connection();
		private LoginControl loginControl = new LoginControl();
		private ActionPageControl actionPageControl = new ActionPageControl();
		private string mapName;

		public MainWindow(string mapName)
		{
			this.mapName = mapName;
			Text = "Order desk - log on";
			loginControl.Dock = DockStyle.Fill;
			loginControl.Connection = connection;
			loginControl.LoggedIn += new EventHandler(loginControl_LoggedIn);
			// This is the form passed to Application.Run, so cancelling the log-on closes it and
			// ends the program.
			loginControl.CancelledLogin += delegate { Close(); };
			Controls.Add(loginControl);
			loginControl.PopulateForm();
			// The window is sized only after PopulateForm, from the log-on control's preferred
			// size.
			ClientSize = loginControl.PreferredControlSize;
		}

		private void loginControl_LoggedIn(object sender, EventArgs e)
		{
			Controls.Remove(loginControl);
			actionPageControl.Dock = DockStyle.Fill;
			actionPageControl.Connection = connection;
			// Submit and cancel both return the user to a new blank form of the start-up map, with
			// an empty action name.
			actionPageControl.SubmitActionForm += delegate { StartBlankForm(mapName, ""); };
			actionPageControl.CancelActionForm += delegate { StartBlankForm(mapName, ""); };
			actionPageControl.OpenBlankForm += delegate(object s, OpenBlankFormEventArgs a) { StartBlankForm(a.Process, a.Action); };
			actionPageControl.OpenFolder += new EventHandler<OpenFolderEventArgs>(actionPageControl_OpenFolder);
			Controls.Add(actionPageControl);
			StartBlankForm(mapName, "");
		}

		private void StartBlankForm(string process, string action)
		{
			try
			{
				actionPageControl.StartBlankForm(process, action);
				Text = "Order desk - new " + process;
				ClientSize = actionPageControl.PreferredControlSize;
			}
			catch (FreeFlowException ex)
			{
				MessageBox.Show(this, ex.Message, Text);
			}
		}

		private void actionPageControl_OpenFolder(object sender, OpenFolderEventArgs e)
		{
			FolderPage folderPage = new FolderPage();
			folderPage.Connection = connection;
			folderPage.FolderId = e.FolderId;

			FormControl formControl = new FormControl();
			formControl.Dock = DockStyle.Fill;
			formControl.Populate(folderPage.Form(0));
			formControl.MakeFieldsReadOnly();

			System.Windows.Forms.Form window = new System.Windows.Forms.Form();
			window.Text = folderPage.FolderName + " (" + folderPage.StageName + ")";
			window.Controls.Add(formControl);
			window.ClientSize = formControl.PreferredControlSize;
			// Showing the window with this form as owner keeps it in front of the main window, and
			// it closes when the main window closes.
			window.Show(this);
		}

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new MainWindow(args.Length > 0 ? args[0] : "Orders"));
		}
	}
}
