/*
 * A radio-button group field. Its options, orientation and caption are read from the layout node.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class RadioGroupField : Field
	{
		private string caption;
		private Orientation orientation;
		private List<string> options = new List<string>();

		internal RadioGroupField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{
			FillFromOptionList(options, fieldNode);

			// Only the exact value "Horizontal" gives horizontal layout; a missing or other value
			// gives vertical.
			if (fieldNode.GetAttribute("Orientation") == "Horizontal") orientation = Client.Orientation.Horizontal;
			else orientation = Client.Orientation.Vertical;

			caption = fieldNode.GetAttribute("Caption");
		}

		public string Caption
		{
			get { return caption; }
		}

		public Orientation Orientation
		{
			get { return orientation; }
		}

		public int OptionCount
		{
			get { return options.Count; }
		}

		/// <summary>
		/// An index outside 0..OptionCount-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public string Option(int index)
		{
			return options[index];
		}
	}
}
