/*
 * Builds a form from a FormLayout element, making one Field per child element through CreateField;
 * the first Font child is used as the form's font instead of becoming a field. The engine's
 * answers are applied afterwards: FillValues and FillUsage match each child's Field attribute to a
 * field by name. AddFieldInputList writes the fields back into a request in layout order. The
 * connection is stored before any field is made because image, status and attachment fields take
 * it from the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace FreeFlow.Client
{
	/// <summary>
	/// One form of a map, built from the engine's FormLayout element. It makes the field of each
	/// child element (the element name gives the kind), fills values and usage from the engine's
	/// FieldOutputList and FieldUsageList, and writes the FieldInputList of a request.
	/// </summary>
	[Serializable]
	public class Form : Connectable
	{
		private string name;
		private int version;
		private string procedure;
		private int height;
		private int width;
		private Color color;
		private Font font;
		private Color fontColor;
		private IFolder page;
		private List<Field> fields = new List<Field>();

		public Form(XmlElement formLayout, Connection connection)
		{
			// Must come before the field loop, since CreateField hands Connection to image, status
			// and attachment fields as they are built.
			Connection = connection;
			name = formLayout.GetAttribute("Form");
			// TryParse leaves 0 when the attribute is missing or not a number, so Version="" gives
			// version 0; Height and Width behave the same way.
			Int32.TryParse(formLayout.GetAttribute("Version"), out version);
			procedure = formLayout.GetAttribute("Procedure");
			Int32.TryParse(formLayout.GetAttribute("Height"), out height);
			Int32.TryParse(formLayout.GetAttribute("Width"), out width);
			// Without this attribute the colour stays Color.Empty.
			if (formLayout.HasAttribute(Client.Field.ColourAttribute))
				color = Client.Field.ParseColor(formLayout.GetAttribute(Client.Field.ColourAttribute));
			XmlElement fontNode = formLayout["Font"];
			font = Client.Field.ParseFont(fontNode);
			// The font colour is read only when a Font child exists; otherwise it stays
			// Color.Empty.
			if (fontNode != null)
				fontColor = Client.Field.ParseFontColor(fontNode);

			foreach (XmlNode node in formLayout.ChildNodes)
			{
				XmlElement fieldNode = node as XmlElement;
				// The comparison is by reference, so only the first Font child is kept out of the
				// fields. Non-element nodes such as whitespace or comments are skipped.
				if (fieldNode != null && fieldNode != fontNode)
					fields.Add(CreateField(fieldNode));
			}
		}

		/// <summary>
		/// The element name, compared case-sensitively, picks the kind. Any other name throws
		/// FreeFlowException, which aborts the whole Form constructor.
		/// </summary>
		private Field CreateField(XmlElement fieldNode)
		{
			switch (fieldNode.Name)
			{
				case "Label": return new LabelField(this, fieldNode);
				case "Text": return new TextField(this, fieldNode);
				case "Memo": return new MemoField(this, fieldNode);
				case "DropDown": return new DropDownField(this, fieldNode);
				case "List": return new ListField(this, fieldNode);
				case "Number": return new NumberField(this, fieldNode);
				case "Currency": return new CurrencyField(this, fieldNode);
				case "DateTime": return new DateTimeField(this, fieldNode);
				case "Check": return new CheckField(this, fieldNode);
				case "RadioGroup": return new RadioGroupField(this, fieldNode);
				case "Button": return new ButtonField(this, fieldNode);
				case "Rule": return new RuleField(this, fieldNode);
				case "Grid": return new GridField(this, fieldNode);
				case "Signature": return new SignatureField(this, fieldNode);
				case "Image": return new ImageField(this, fieldNode, Connection);
				case "Status":
					StatusField status = new StatusField(this, fieldNode);
					status.Connection = Connection;
					return status;
				case "Attachment":
					AttachmentField attachment = new AttachmentField(this, fieldNode);
					attachment.Connection = Connection;
					return attachment;
				default: throw new FreeFlowException("Unrecognized field type - " + fieldNode.Name);
			}
		}

		/// <summary>
		/// Each child names its field in a Field attribute; children for unknown fields are skipped.
		/// </summary>
		public void FillValues(XmlElement fieldOutputList)
		{
			if (fieldOutputList != null)
			{
				foreach (XmlNode node in fieldOutputList.ChildNodes)
				{
					XmlElement output = node as XmlElement;
					// Lookup is by exact name, so when two fields share a name only the first one
					// receives the value.
					Field field = (output == null) ? null : Field(output.GetAttribute("Field"));
					if (field != null)
						field.FillValue(output);
				}
			}
		}

		/// <summary>
		/// Matches children to fields the same way FillValues does; a null list changes nothing.
		/// </summary>
		public void FillUsage(XmlElement fieldUsageList)
		{
			if (fieldUsageList != null)
			{
				foreach (XmlNode node in fieldUsageList.ChildNodes)
				{
					XmlElement usage = node as XmlElement;
					Field field = (usage == null) ? null : Field(usage.GetAttribute("Field"));
					if (field != null)
						field.FillUsage(usage);
				}
			}
		}

		/// <summary>
		/// Appends a FieldInputList holding the value of every field that carries user input.
		/// </summary>
		public void AddFieldInputList(XmlElement request)
		{
			// The list is created in the request's own document, so the request must belong to
			// one.
			XmlDocument doc = request.OwnerDocument;
			XmlElement inputList = doc.CreateElement("FieldInputList");
			foreach (Field field in fields)
			{
				if (field.ShouldAddToFieldInput())
				{
					XmlElement input = doc.CreateElement("FieldInput");
					input.SetAttribute("Field", field.Name);
					// A null Value gives a FieldInput with no Value child, while an empty string
					// gives an empty Value child, so the two cases produce different XML.
					if (field.Value != null)
						input.AppendChild(doc.CreateElement("Value")).InnerText = field.Value;
					inputList.AppendChild(input);
				}
			}
			request.AppendChild(inputList);
		}

		public string Name
		{
			get { return name; }
		}

		public int Version
		{
			get { return version; }
		}

		public string Procedure
		{
			get { return procedure; }
		}

		public int Height
		{
			get { return height; }
		}

		public int Width
		{
			get { return width; }
		}

		/// <summary>
		/// Size takes width first: width 400 and height 300 give 400 by 300.
		/// </summary>
		public Size Size
		{
			get { return new Size(width, height); }
		}

		public Color Color
		{
			get { return color; }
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
		/// The action page or folder page that shows this form.
		/// </summary>
		public IFolder Page
		{
			// Set by the caller; null until then.
			get { return page; }
			set { page = value; }
		}

		public int FieldCount
		{
			get { return fields.Count; }
		}

		/// <summary>
		/// The index follows layout order and must be in 0..FieldCount-1.
		/// </summary>
		public Field Field(int index)
		{
			return fields[index];
		}

		/// <summary>
		/// Returns null when no field has that name.
		/// </summary>
		public Field Field(string name)
		{
			// A linear, case-sensitive scan that returns the first match.
			foreach (Field field in fields)
			{
				if (field.Name == name)
					return field;
			}
			return null;
		}
	}
}
