/*
 * A number field that adds nothing to the Field base.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class NumberField : Field
	{
		internal NumberField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{ }
	}
}
