/*
 * Records mouse strokes on a pad and converts them to and from a field value. A left-button press
 * starts a stroke, moving the mouse adds points and repaints, and releasing a button ends the
 * stroke. Fill parses the value into strokes, and FillField writes them back using
 * invariant-culture numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// A pad the user signs on with the mouse. The value holds the strokes: "x,y" points split by
	/// spaces, strokes split by ';'.
	/// </summary>
	public class SignatureControl : System.Windows.Forms.PictureBox, IFillable
	{
		private List<List<Point>> strokes = new List<List<Point>>();
		/// <summary>
		/// The stroke being drawn, or null when no press is in progress.
		/// </summary>
		private List<Point> stroke;

		public SignatureControl()
		{
			BackColor = SystemColors.Window;
			BorderStyle = BorderStyle.FixedSingle;
			Cursor = Cursors.Cross;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				stroke = new List<Point>();
				stroke.Add(e.Location);
				strokes.Add(stroke);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Mouse moves with no open stroke, such as hovering, add nothing.
			if (stroke != null)
			{
				stroke.Add(e.Location);
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			stroke = null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (List<Point> points in strokes)
			{
				// A single click leaves a one-point stroke, which DrawLines cannot draw, so it is
				// skipped here but still saved by FillField.
				if (points.Count > 1)
					e.Graphics.DrawLines(Pens.Black, points.ToArray());
			}
		}

		public void Render(Field field)
		{
		}

		public void Fill(Field field)
		{
			if (field != null)
			{
				strokes.Clear();
				if (!String.IsNullOrEmpty(field.Value))
				{
					foreach (string strokeText in field.Value.Split(';'))
					{
						List<Point> points = new List<Point>();
						foreach (string pointText in strokeText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
						{
							string[] xy = pointText.Split(',');
							// Invariant culture matches FillField's output. A point without a
							// comma, or with a non-number, makes this throw.
							points.Add(new Point(Int32.Parse(xy[0], CultureInfo.InvariantCulture), Int32.Parse(xy[1], CultureInfo.InvariantCulture)));
						}
						strokes.Add(points);
					}
				}
				Invalidate();
			}
		}

		public void FillField(Field field)
		{
			if (field != null)
			{
				List<string> strokeTexts = new List<string>();
				foreach (List<Point> points in strokes)
				{
					List<string> pointTexts = new List<string>();
					foreach (Point point in points)
						pointTexts.Add(point.X.ToString(CultureInfo.InvariantCulture) + "," + point.Y.ToString(CultureInfo.InvariantCulture));
					strokeTexts.Add(String.Join(" ", pointTexts.ToArray()));
				}
				// Two strokes (1,2)-(3,4) and (5,6)-(7,8) give "1,2 3,4;5,6 7,8".
				field.Value = String.Join(";", strokeTexts.ToArray());
			}
		}
	}
}
