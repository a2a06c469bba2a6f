/*
 * A list field built like the drop-down: its options come from FillFromOptionList at construction
 * and are read by index afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class ListField : Field
	{
		private List<string> options = new List<string>();

		internal ListField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{
			if (fieldNode != null) FillFromOptionList(options, fieldNode);
		}

		public int OptionCount
		{
			get { return options.Count; }
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException outside 0..OptionCount-1.
		/// </summary>
		public string Option(int index)
		{
			return options[index];
		}
	}
}
