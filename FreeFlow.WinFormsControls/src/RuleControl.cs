/*
 * Draws a rule field as a line. Render copies the style and colour from the field and repaints;
 * the field's value is never read or written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// A rule field's line: lowered (etched), raised or flat in the rule's colour.
	/// </summary>
	public class RuleControl : Control, IFillable
	{
		private RuleStyle style;
		private Color color;

		public RuleControl()
		{
			// Focus skips the line, and ResizeRedraw repaints it whole after each resize.
			TabStop = false;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (style == RuleStyle.Flat)
			{
				// An empty rule colour falls back to ForeColor; a flat rule fills the whole client
				// area.
				using (SolidBrush brush = new SolidBrush(color.IsEmpty ? ForeColor : color))
					e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			else
			{
				ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle,
					(style == RuleStyle.Raised) ? Border3DStyle.Bump : Border3DStyle.Etched, Border3DSide.Top);
			}
			base.OnPaint(e);
		}

		public void Render(Field field)
		{
			RuleField ruleField = (RuleField)field;
			style = ruleField.Style;
			color = ruleField.Color;
			Invalidate();
		}

		public void Fill(Field field)
		{
		}

		public void FillField(Field field)
		{
		}
	}
}
