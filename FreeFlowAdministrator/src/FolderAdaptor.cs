/*
 * Presents one Folder as a tree entry: its name is the text, the folder itself is the object, and
 * the image is always the Folder index. Each GetRenderer call builds a fresh FolderControl and
 * passes its ItemDeleted on through TriggerItemDeleted. Refresh and Delete go straight to the
 * folder.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree entry for one folder, which can be refreshed or deleted.
	/// </summary>
	public class FolderAdaptor : Adaptor, IRefreshable, IDeletable
	{
		private Folder folder;

		public FolderAdaptor(Folder folder)
		{
			this.folder = folder;
		}

		public override string Text
		{
			get { return folder.Name; }
		}

		public override object Object
		{
			get { return folder; }
		}

		public override int ImageIndex
		{
			get { return (int)StandardImageIndex.Folder; }
		}

		public override Control GetRenderer()
		{
			FolderControl control = new FolderControl();
			control.LoadFolder(folder);
			control.ItemDeleted += new EventHandler(TriggerItemDeleted);
			return control;
		}

		public void Refresh()
		{
			folder.Refresh();
		}

		public void Delete()
		{
			folder.Delete();
		}
	}
}
