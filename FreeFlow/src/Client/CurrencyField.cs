/*
 * A separate field type for currency values; it adds no behaviour to Field.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class CurrencyField : Field
	{
		internal CurrencyField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{ 
		}
	}
}
