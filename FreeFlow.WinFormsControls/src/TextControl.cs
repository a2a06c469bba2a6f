using System;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// One-line text box bound to a form field; raises Refill on leave only after user edits.
	/// </summary>
	public class TextControl : System.Windows.Forms.TextBox, IFillable, IRefillable
	{
		public void Render(Field field)
		{
		}

		public void Fill(Field field)
		{
			if (field != null)
			{
				this.Text = field.Value;
				this.Modified = false;
			}
		}

		public void FillField(Field field)
		{
			if (field != null)
			{
				field.Value = this.Text;
			}
		}

		public event EventHandler Refill;

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);

			if (this.Modified)
			{
				if (Refill != null)
					Refill(this, e);
			}
		}
	}
}
