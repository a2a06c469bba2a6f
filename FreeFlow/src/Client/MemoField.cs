/*
 * A memo field that adds nothing to the Field base.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class MemoField : Field
	{
		internal MemoField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{ }
	}
}
