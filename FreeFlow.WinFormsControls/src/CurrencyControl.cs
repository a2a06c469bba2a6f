/*
 * Text box for money amounts: it accepts only digits, control keys and one decimal separator of
 * the current culture, and right-aligns its text. It copies text to and from a field and raises
 * Refill when the user leaves after editing.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Client;
using System.Globalization;

namespace FreeFlow.WinFormsControls
{
    #region CurrencyControl
	
	public class CurrencyControl : System.Windows.Forms.TextBox, FreeFlow.WinFormsControls.IFillable,
        FreeFlow.WinFormsControls.IRefillable
	{
        public event EventHandler Refill;

		#region Constructors

		public CurrencyControl()
		{
		}

		#endregion
		#region Field methods

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			String decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			// A second separator is swallowed; e.g. with "." as separator, typing "." into "12.5"
			// leaves "12.5".
			if (e.KeyChar.ToString() == decimalSeparator)
			{
				if (Text.IndexOf(decimalSeparator) > -1) e.Handled = true;  // dp mask check
			}
			else if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar)))
			{
				e.Handled = true;
			}
		}

        protected override void OnLeave(EventArgs e)
	    {
		    base.OnLeave(e);

			// Fill clears Modified, so only user edits, not loaded values, trigger Refill.
			if (Modified)
			{
			    if (Refill != null) Refill(this, e);
			}
	    }

        #endregion
		#region IRenderable interface

		public void Render(Field field)
		{
			TextAlign = HorizontalAlignment.Right;
		}

		#endregion
		#region IFillable interface

		public void Fill(Field field)
		{
			if (field != null)
			{
				Text = field.Value;
				Modified = false;
			}
		}

		public void FillField(Field field)
		{
			if (field != null) 
			{
				field.Value = Text;
			}
		}

	    #endregion
    }
	#endregion
}
