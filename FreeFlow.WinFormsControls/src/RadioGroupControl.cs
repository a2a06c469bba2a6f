/*
 * Group box holding one radio button per option of a RadioGroupField, laid out in a column or a
 * row by the field's orientation and re-laid out on each resize. Fill checks the button whose text
 * equals the field value without raising Refill. FillField writes back the checked button's text.
 * A user's new choice raises Refill once.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	#region RadioGroupControl

	public class RadioGroupControl : System.Windows.Forms.GroupBox, FreeFlow.WinFormsControls.IFillable, FreeFlow.WinFormsControls.IRefillable
	{
		/// <summary>
		/// Top of the first button in pixels, leaving room for the group caption.
		/// </summary>
		private const int topOffset = 15;
		private const int borderWidth = 5;

		public RadioGroupControl()
		{
		}

		public void Render(Field field)
		{
			ForeColor = field.Form.FontColor;
			RadioGroupField radioField = (RadioGroupField)field;

			this.Text = radioField.Caption;
			orientation = radioField.Orientation;

			for (int index = 0; index < radioField.OptionCount; index++)
			{
				System.Windows.Forms.RadioButton button = new RadioButton();
				button.Text = radioField.Option(index);
				this.Controls.Add(button);
			}

			PositionRadioButtons();
		}

		public void Fill(Field field)
		{
			if (field != null)
			{
				// Handlers are removed while checking so the fill does not raise Refill; removing
				// one that was never added is harmless.
				for (int index = 0; index < this.Controls.Count; index++)
				{
					((RadioButton)this.Controls[index]).CheckedChanged -= new System.EventHandler(this.button_CheckedChanged);
				}

				for (int index = 0; index < this.Controls.Count; index++)
				{
					if (this.Controls[index].Text == field.Value)
					{
						((RadioButton)this.Controls[index]).Checked = true;
					}
				}

				for (int index = 0; index < this.Controls.Count; index++)
				{
					((RadioButton)this.Controls[index]).CheckedChanged += new System.EventHandler(this.button_CheckedChanged);
				}
			}
		}

		public void FillField(Field field)
		{
			if (field != null)
			{
				// If no button is checked the field keeps its old value.
				for (int index = 0; index < this.Controls.Count; index++)
				{
					if (((RadioButton)this.Controls[index]).Checked)
					{
						field.Value = this.Controls[index].Text;
					}
				}
			}
		}

		private FreeFlow.Client.Orientation orientation;

		public event EventHandler Refill;

		private void button_CheckedChanged(object sender, System.EventArgs e)
		{
			// A change of choice fires CheckedChanged on both the old and the new button; only the
			// newly checked one raises Refill.
			if ((sender as RadioButton).Checked)
			{
				if (Refill != null)	Refill(this, e);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			PositionRadioButtons();
		}

		/// <summary>
		/// Integer division spreads buttons evenly. Vertical with Height 100 and 3 buttons: tops
		/// are 15 + 80*i/3 = 15, 41, 68. Horizontal with Width 310: lefts are 5 + 300*i/3 = 5, 105,
		/// 205, each 100 wide. With no buttons the loop does not run.
		/// </summary>
		private void PositionRadioButtons()
		{
			for (int index = 0; index < this.Controls.Count; index++)
			{
				if (orientation == FreeFlow.Client.Orientation.Vertical)
				{
					this.Controls[index].Top = (topOffset + (((this.Height - topOffset - borderWidth) * index) / this.Controls.Count));
					this.Controls[index].Left = 10;
					this.Controls[index].Width = this.Width - this.Controls[index].Left - 3;
				}
				else
				{
					this.Controls[index].Left = (borderWidth + (((this.Width - 10) * index) / this.Controls.Count));
					this.Controls[index].Top = topOffset;
					this.Controls[index].Width = (this.Width - 10) / this.Controls.Count;
				}				
			}
		}
	}
	#endregion
}
