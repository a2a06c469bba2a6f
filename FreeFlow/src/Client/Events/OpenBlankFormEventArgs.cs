using System;

namespace FreeFlow.Client.Events
{
	/// <summary>
	/// Names the map (process) and action of the blank form a button or status field asks to open.
	/// </summary>
	public class OpenBlankFormEventArgs : EventArgs
	{
		private string process;
		private string action;

		public OpenBlankFormEventArgs(string process, string action)
		{
			this.process = process;
			this.action = action;
		}

		public string Process
		{
			get { return process; }
		}

		public string Action
		{
			get { return action; }
		}
	}
}
