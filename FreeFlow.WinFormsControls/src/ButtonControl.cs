using System;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// A button field's button; FormControl handles its click by the field's operation. Its value
	/// (such as FOLDER=id) stays in the field.
	/// </summary>
	public class ButtonControl : System.Windows.Forms.Button, IFillable
	{
		public void Render(Field field)
		{
			this.Text = ((ButtonField)field).Caption;
		}

		public void Fill(Field field)
		{
		}

		public void FillField(Field field)
		{
		}
	}
}
