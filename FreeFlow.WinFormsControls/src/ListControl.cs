/*
 * Lists a list field's options in order, selects the one equal to the field's value, and writes
 * the selected option's text back.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// List box of a list field's options; the value is the selected option.
	/// </summary>
	public class ListControl : System.Windows.Forms.ListBox, IFillable, IRefillable
	{
		public void Render(Field field)
		{
			ListField listField = (ListField)field;
			this.IntegralHeight = false;
			for (int index = 0; index < listField.OptionCount; index++)
			{
				Items.Add(listField.Option(index));
			}
		}

		public void Fill(Field field)
		{
			if (field != null)
			{
				// Filling does not raise Refill.
				SelectedIndexChanged -= new EventHandler(listControl_SelectedIndexChanged);
				if (field.Value != null)
					this.SelectedIndex = Items.IndexOf(field.Value);
				// The handler is attached only here, so user changes raise Refill only after the
				// first Fill.
				SelectedIndexChanged += new EventHandler(listControl_SelectedIndexChanged);
			}
		}

		public void FillField(Field field)
		{
			if (field != null)
			{
				// With nothing selected, an empty string is written back.
				if (SelectedItem == null) field.Value = ""; else field.Value = SelectedItem.ToString();
			}
		}

		public event EventHandler Refill;

		private void listControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Refill != null) Refill(this, e);
		}
	}
}
