using System;
using System.Drawing;
using System.Xml;

namespace FreeFlow.Client
{
	/// <summary>
	/// A caption on the form. Without its own Font child it takes the form's font and colour.
	/// </summary>
	[Serializable]
	public class LabelField : Field
	{
		private string caption;
		private Align align;
		private Font font;
		private Color fontColor;
		private Uri url;
		private string linkField;

		internal LabelField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{
			font = form.Font;
			fontColor = form.FontColor;
			if (fieldNode != null)
			{
				caption = fieldNode.GetAttribute("Caption");
				align = ParseAlign(fieldNode.GetAttribute("Align"));
				XmlElement fontNode = fieldNode["Font"];
				if (fontNode != null)
				{
					font = ParseFont(fontNode);
					fontColor = ParseFontColor(fontNode);
				}
				if (fieldNode.GetAttribute("URL").Length > 0)
					url = new Uri(fieldNode.GetAttribute("URL"));
				linkField = fieldNode.GetAttribute("LinkField");
			}
		}

		internal override bool ShouldAddToFieldInput()
		{
			return false;
		}

		public string Caption
		{
			get { return caption; }
		}

		public Align Align
		{
			get { return align; }
		}

		public Font Font
		{
			get { return font; }
		}

		public Color FontColor
		{
			get { return fontColor; }
		}

		/// <summary>
		/// The address the label opens when clicked, or null.
		/// </summary>
		public Uri Url
		{
			get { return url; }
		}

		/// <summary>
		/// The name of the field this label captions.
		/// </summary>
		public string LinkField
		{
			get { return linkField; }
		}
	}
}
