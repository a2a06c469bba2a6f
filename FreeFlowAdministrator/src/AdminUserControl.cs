using System;
using System.ComponentModel;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Base for the admin panels; subclasses raise RefreshRequired and ItemDeleted to tell the host
	/// about changes.
	/// </summary>
	public class AdminUserControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AdminUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Always true here; subclasses may override it.
		/// </summary>
		public virtual bool CanDispose
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The number typed into the box, kept within its range. Mono's NumericUpDown misses the
		/// first edit after its value was set from code, so its Value would not show that edit.
		/// </summary>
		public static int TypedValue(NumericUpDown box)
		{
			return (int)Math.Max(box.Minimum, Math.Min(box.Maximum, decimal.Parse(box.Text)));
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public event EventHandler RefreshRequired;

		protected void OnRefreshRequired()
		{
			// The check skips raising the event when no handler is attached, since the event field
			// is then null.
			if (RefreshRequired != null) RefreshRequired(this, EventArgs.Empty);
		}

		public event EventHandler ItemDeleted;

		protected void OnItemDeleted()
		{
			if (ItemDeleted != null) ItemDeleted(this, EventArgs.Empty);
		}
	}
}
