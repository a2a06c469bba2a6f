/*
 * A text field that adds nothing to the Field base.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class TextField : Field
	{
		internal TextField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{ }
	}
}
