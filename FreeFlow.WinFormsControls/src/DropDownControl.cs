/*
 * Drop-down list bound to a DropDownField: Fill rebuilds the options and selects the stored value,
 * FillField writes back the selected text, and a change of selection raises Refill.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	#region DropDownControl
	
	public class DropDownControl : System.Windows.Forms.ComboBox,
		FreeFlow.WinFormsControls.IFillable, FreeFlow.WinFormsControls.IRefillable
	{
		#region Constructors

		public DropDownControl()
		{
		}

	    #endregion
		#region IRenderable interface

		public  void Render(Field field)
		{
			// DropDownList lets the user pick only listed options, never free text.
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public void Fill(Field field)
		{
			DropDownField ddField = (DropDownField)field;
			if (ddField != null)
			{
				// The handler is detached while items are rebuilt so the programmatic selection
				// does not raise Refill.
				SelectedIndexChanged -= new EventHandler(dropdownControl_SelectedIndexChanged);
				Items.Clear();
				for (int index = 0; index < ddField.OptionCount; index++)
				{
					Items.Add(ddField.Option(index));
				}
				// A value not among the options gives IndexOf -1, which leaves nothing selected.
				if (ddField.Value != null) 
					this.SelectedIndex = Items.IndexOf(ddField.Value);
				SelectedIndexChanged += new EventHandler(dropdownControl_SelectedIndexChanged);
			}
		}

		public void FillField(Field field)
		{
			if (field != null)
			{
				// With nothing selected the field gets an empty string rather than keeping its old
				// value.
				if (SelectedItem == null) field.Value = ""; else field.Value = SelectedItem.ToString();
			}
		}

		public event EventHandler Refill;

        private void dropdownControl_SelectedIndexChanged(object sender, EventArgs e)
		{
		    if (Refill != null) Refill(this, e);
		}

        #endregion
	}
	#endregion
}
