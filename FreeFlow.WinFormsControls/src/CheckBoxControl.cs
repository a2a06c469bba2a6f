/*
 * A check box that shows a form field's caption and keeps its state in the field's value as the
 * string "1" for checked and "0" otherwise. Render sets the caption, Fill loads the value into the
 * box, FillField writes it back, and each change of checked state raises Refill.
 */
using System;
using System.Windows.Forms;
using System.Design;

using FreeFlow;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	public class CheckBoxControl : System.Windows.Forms.CheckBox, IFillable, IRefillable
	{
        public CheckBoxControl()
        {
        }

        /* IFillable */
        public void Render(Field field)
        {
            this.AutoSize = true;
            // Render expects a CheckField; with any other field type the cast yields null and
            // reading Caption throws.
            this.Text = (field as CheckField).Caption;
        }

        public void Fill(Field field)
        {
            if (field != null)
            {
                // Any value other than exactly "1", such as "true" or an empty string, leaves the
                // box unchecked.
                this.Checked = field.Value == "1";
            }
        }

        public void FillField(Field field)
        {
            if (field != null)
            {
                if (this.Checked)
                    field.Value = "1";
                else
                    field.Value = "0";
            }
        }
        
        /* IRefillable */
        public event System.EventHandler Refill; 

        /// <summary>
        /// Because Fill sets Checked, a reload that changes the state also raises Refill, not only
        /// a user click.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);

            if (Refill != null)
                Refill(this, e);
        }

    }
}
