using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Tree adaptor for the library collection. Each call to AddChildren or GetRenderer reads the
	/// collection as it stands at that moment.
	/// </summary>
	public class LibrariesAdaptor : Adaptor, IRefreshable	
	{
		private LibraryCollection libs;

		/// <summary>
		///	Creates a new instance of this class based on the given collection of Libraries.
		///	</summary>
		/// <param name="libs">The collection of Library to display</param>
		public LibrariesAdaptor(LibraryCollection libs)
		{
			this.libs = libs;
		}

		public override void AddChildren(TreeNode node)
		{
			foreach (Library lib in libs)
			{
				TreeNode libNode = TreeNodeFactory.CreateTreeNode(new LibraryAdaptor(lib));
				node.Nodes.Add(libNode);
			}
		}

		public override int ImageIndex
		{
			get
			{
				return 7;
			}
		}

		public override string Text
		{
			get
			{
				// Count is read on every call, so the label follows the latest Refresh, e.g.
				// "Libraries (3)".
				return "Libraries (" + libs.Count + ")";
			}
		}

		public override System.Windows.Forms.Control GetRenderer()
		{
			LibrariesControl libraryControl = new LibrariesControl();
			libraryControl.LoadLibraries(libs);
			// The new panel's refresh request is passed on through this adaptor, so the tree can
			// reload after the panel changes libraries.
			libraryControl.RefreshRequired += new EventHandler(TriggerRefreshRequired);
			return libraryControl;
		}

		public override object Object
		{
			get
			{
				return libs;
			}
		}

		public void Refresh()
		{
			libs.Refresh();
		}

	}
}
