/*
 * Presents a library as a tree item labelled with its name, with one child node holding its
 * versions, and renders it in a LibraryControl. Deletion goes straight to the library, and the
 * control's ItemDeleted event is relayed through TriggerItemDeleted to listeners on the adaptor.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for LibraryAdaptor.
	/// </summary>
	public class LibraryAdaptor : Adaptor, IDeletable
	{
		private Library library;

		public LibraryAdaptor(Library library)
		{
			this.library = library;
		}

		public override int ImageIndex
		{
			get
			{
				return (int)ImageList.FormClosed;
			}
		}

		public override void AddChildren(TreeNode node)
		{
			// Only a single versions node is added here; the nodes for the individual versions
			// come from LibraryVersionsAdaptor.
			TreeNode versionsNode = TreeNodeFactory.CreateTreeNode(new LibraryVersionsAdaptor(library.Versions));
			node.Nodes.Add(versionsNode);
		}

		public override string Text
		{
			get
			{
				return library.Name;
			}
		}

		public override Control GetRenderer()
		{
			LibraryControl libraryControl = new LibraryControl();
			libraryControl.LoadLibrary(library);
			libraryControl.ItemDeleted += new EventHandler(TriggerItemDeleted);
			return libraryControl;
		}

		public override object Object
		{
			get
			{
				return library;
			}
		}
		#region IDeletable Members

		public void Delete()
		{
			library.Delete();
		}

		#endregion

	}
}
