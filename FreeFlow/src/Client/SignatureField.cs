/*
 * A separate field type for signatures; it adds no behaviour to Field.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class SignatureField : Field
	{
		internal SignatureField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{ }
	}
}
