/*
 * Picture box that shows a status image decoded from a StatusField's bytes and resizes itself to
 * fit; it takes no input, so Render and FillField do nothing.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	#region StatusControl

	public class StatusControl : System.Windows.Forms.PictureBox, FreeFlow.WinFormsControls.IFillable
	{
		public StatusControl()
		{
			InitializeComponent();
		}

		public void Render(Field field)
		{
		}

		public void Fill(Field field)
		{
            byte [] imageData = (field as StatusField).Image;
            // With no image data the previous image stays; otherwise the old bitmap is disposed
            // before the new one replaces it.
            if (imageData != null)
            {
                MemoryStream stream = new MemoryStream(imageData);
                Bitmap bitmap = new Bitmap(stream);
                if (this.Image != null)
                    this.Image.Dispose();
                this.Image = bitmap;
                this.Width = bitmap.Width;
                this.Height = bitmap.Height;
            }
		}

		private void InitializeComponent()
		{
			this.Cursor = Cursors.Hand;
		}

		public void FillField(Field field)
		{
		}
	}
	#endregion
}
