/*
 * A right-aligned text box for numeric field values that lets through only digits, control
 * characters and one decimal separator of the current culture. Values move as plain text between
 * the box and the field through Fill and FillField. Refill fires on leaving only after the text
 * was edited since the last Fill.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Design;

using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	public class NumberControl : System.Windows.Forms.TextBox, IFillable, IRefillable
	{
        public NumberControl()
        {

        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // only allow decimal separator (once)
            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Example: in a culture whose separator is ",", the first comma is accepted and a
            // second one is blocked because the text already contains one, while "." falls through
            // to the test below and is rejected as neither a digit nor a control character.
            if (e.KeyChar.ToString() == decimalSeparator)
            {
                if (this.Text.IndexOf(decimalSeparator) > -1)
                    e.Handled = true;
            }
            // only allow digits and control chars
            else if (!(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /* IFillable */
        public void Render(Field field)
        {
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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

        /* IRefillable */
        public event System.EventHandler Refill; 

        /// <summary>
        /// Modified is cleared in Fill, so only user edits made since the last load raise Refill
        /// here.
        /// </summary>
        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave (e);

            if (this.Modified)
            {
                if (Refill != null)
                    Refill(this, e);
            }
        }

    }
}
