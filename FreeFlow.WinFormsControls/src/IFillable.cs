using System;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// A control that shows one form field: Render sets it up from the field's layout once, Fill
	/// loads the field's value, FillField writes the control's value back to the field.
	/// </summary>
	public interface IFillable
	{
		void Render(Field field);
		void Fill(Field field);
		void FillField(Field field);
	}

	/// <summary>
	/// A control that raises Refill when the user changes its value, so an AutoRefill field can ask
	/// for the form to be refilled.
	/// </summary>
	public interface IRefillable
	{
		event EventHandler Refill;
	}
}
