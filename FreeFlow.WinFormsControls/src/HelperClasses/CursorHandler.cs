using System;
using System.Windows.Forms;

namespace FreeFlow.WinFormsControls.HelperClasses
{
	/// <summary>
	/// Shows the wait cursor until disposed, then puts back the cursor that was showing.
	/// </summary>
	public class CursorHandler : IDisposable
	{
		private Cursor oldCursor;

		public CursorHandler()
		{
			oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = oldCursor;
		}
	}
}
