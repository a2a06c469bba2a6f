/*
 * Carries the id of a folder to open to event handlers.
 */
using System;

namespace FreeFlow.Client.Events
{
	public class OpenFolderEventArgs : EventArgs
	{
		private string folderId;

		public OpenFolderEventArgs(string folderId)
		{
			this.folderId = folderId;
		}

		public string FolderId
		{
			get { return folderId; }
		}
	}
}
