/*
 * Display-only label for a form field that draws its own text with the field's caption, font,
 * colour and alignment over a transparent background. Fill and FillField do nothing. A label with
 * a Url shows a hand cursor and, when clicked, opens the address only if it is absolute http or
 * https.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
    #region LabelControl

	public class LabelControl : Control, FreeFlow.WinFormsControls.IFillable
	{
		private StringAlignment alignment;
		private string url;

		public LabelControl()
		{
			TabStop = false;
		}

		protected override CreateParams CreateParams
		{
			[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
			get 
			{
				CreateParams parameters = base.CreateParams;
				// 0x20 is WS_EX_TRANSPARENT, so the parent shows through instead of a painted
				// background.
				parameters.ExStyle |= 0x20;
				return parameters;
			}
		}

		/// <summary>
		/// The base method is not called, so outside Mono no background is painted at all.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Mono ignores WS_EX_TRANSPARENT and would leave the background unpainted, so there
			// the parent's colour is painted behind the text instead.
			if (Type.GetType("Mono.Runtime") != null && Parent != null)
				pevent.Graphics.Clear(Parent.BackColor);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(ForeColor))
			using (StringFormat stringFormat = new StringFormat())
			{
				stringFormat.Alignment = alignment;
				// NoClip lets text run past the rectangle rather than being cut off, and the
				// offset moves it 2 pixels left.
				stringFormat.FormatFlags |= StringFormatFlags.NoClip;
				Rectangle paintRectangle = ClientRectangle;
				paintRectangle.Offset(-2, 0);
				e.Graphics.DrawString(Text, Font, brush, paintRectangle, stringFormat);
			}
		}

		public void Render(Field field)
		{
			LabelField labelField = (LabelField)field;
			Text = labelField.Caption;
			Font = labelField.Font;
			ForeColor = labelField.FontColor;

			// Right maps to Far, Left to Near and Center to Center; any other alignment stops
			// rendering with a FreeFlowException.
			if (labelField.Align == Align.Right)
				alignment = StringAlignment.Far;
			else if (labelField.Align == Align.Left)
			{
				alignment = StringAlignment.Near;
				Width = Width + 15; // fix rendering issue with truncated label names
			}
			else if (labelField.Align == Align.Center)
				alignment = StringAlignment.Center;
			else
				throw new FreeFlowException("Unrecognized alignment - " + labelField.Align.ToString());

			if (labelField.Url != null)
			{
				Cursor = Cursors.Hand;
				Click += new EventHandler(LabelClick);
				url = labelField.Url.ToString();
			}
		}

		public void Fill(Field field)
		{
		}

		public void FillField(Field field)
		{
		}

		private void LabelClick(object sender, EventArgs e)
		{
			Uri target;
			// An unparsable, relative or non-web url is ignored on click.
			if (Uri.TryCreate(url, UriKind.Absolute, out target) &&
				(target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
			{
				Process.Start(target.AbsoluteUri);
			}
		}
	}
	#endregion
}
