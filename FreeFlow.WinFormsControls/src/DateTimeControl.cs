/*
 * Maps a date-time field onto the picker. Render picks the format from the field's date-time type,
 * Fill loads the value with the check box standing for empty or set, and FillField writes it back.
 * User edits raise Refill, but changes made by Fill do not.
 */
using System;
using System.Windows.Forms;
using FreeFlow;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// Date and/or time picker of a date-time field. Its check box is cleared while the field is
	/// empty, and an unchecked picker writes an empty value back.
	/// </summary>
	public class DateTimeControl : System.Windows.Forms.DateTimePicker, IFillable, IRefillable
	{
		/// <summary>
		/// True only while Fill is setting the picker, so OnValueChanged skips Refill during that
		/// time.
		/// </summary>
		private bool filling;

		public void Render(Field field)
		{
			DateTimeField dateTimeField = (DateTimeField)field;
			this.ShowCheckBox = true;
			if (dateTimeField.DateTimeType == DateTimeType.Date)
				this.Format = DateTimePickerFormat.Short;
			else if (dateTimeField.DateTimeType == DateTimeType.Time)
			{
				this.Format = DateTimePickerFormat.Time;
				this.ShowUpDown = true;
			}
			else
			{
				this.Format = DateTimePickerFormat.Custom;
				// A combined date and time uses the current culture's short date and short time
				// patterns, joined by a space.
				this.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
					System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
			}
		}

		public void Fill(Field field)
		{
			if (field != null)
			{
				DateTime value = ((DateTimeField)field).DateTime;
				filling = true;
				if (value == Constants.NullDateTime)
					this.Checked = false;
				else
				{
					this.Value = value;
					this.Checked = true;
				}
				filling = false;
			}
		}

		public void FillField(Field field)
		{
			if (field != null)
			{
				if (this.Checked)
				{
					DateTime value = this.Value;
					// Short format shows only a date, so the time part is dropped: 5 March 14:30
					// becomes 5 March 00:00.
					if (this.Format == DateTimePickerFormat.Short) value = value.Date;
					((DateTimeField)field).DateTime = value;
				}
				else
					field.Value = "";
			}
		}

		public event EventHandler Refill;

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);

			if (!filling && Refill != null) Refill(this, e);
		}
	}
}
