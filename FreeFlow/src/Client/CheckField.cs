/*
 * A check-box field that also carries a caption read from its layout node.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class CheckField : Field
	{
		private string caption;

		internal CheckField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{
			// A null node leaves caption null.
			if (fieldNode != null) caption = fieldNode.Attributes["Caption"].Value;
		}

		public string Caption
		{
			get { return caption; }
		}
	}
}
