using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// An image field's picture, fetched from the engine through the field.
	/// </summary>
	public class ImageControl : System.Windows.Forms.PictureBox, IFillable
	{
		public void Render(Field field)
		{
			this.SizeMode = PictureBoxSizeMode.Zoom;
		}

		public void Fill(Field field)
		{
			byte[] imageData = (field as ImageField).Image;
			if (imageData != null)
			{
				this.Image = new Bitmap(new MemoryStream(imageData));
			}
		}

		public void FillField(Field field)
		{
		}
	}
}
