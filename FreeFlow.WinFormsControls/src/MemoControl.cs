/*
 * A multi-line text box with a vertical scroll bar, bound to a form field's string value. Fill
 * copies the value in and clears Modified, and FillField copies the text back. Refill fires on
 * leaving the box only when the text was edited since the last Fill.
 */
using System;
using System.Windows.Forms;
using System.Design;

using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	public class MemoControl : System.Windows.Forms.TextBox, IFillable, IRefillable
	{
        /* IFillable */
        public void Render(Field field)
        {
            this.Multiline = true;
            this.ScrollBars = ScrollBars.Vertical;
        }

        public void Fill(Field field)
        {
            if (field != null)
            {
                this.Text = field.Value;
                // Clearing Modified stops a reload from counting as an edit, so leaving the box
                // right after Fill raises no Refill.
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
