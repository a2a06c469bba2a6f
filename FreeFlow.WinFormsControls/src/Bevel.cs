using System;
using System.Windows.Forms;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// A 3D line drawn along one side of the control.
	/// </summary>
	public class Bevel : Control
	{
		private Border3DSide shape = Border3DSide.Top;

		public Bevel()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public Border3DSide Shape
		{
			get { return shape; }
			set
			{
				shape = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Etched, shape);
			base.OnPaint(e);
		}
	}
}
