using System;
using System.Xml;

namespace FreeFlow.Client
{
	/// <summary>
	/// A field holding the folder's attached files; Form hands it the connection that fetches them.
	/// </summary>
	[Serializable]
	public class AttachmentField : Field
	{
		internal AttachmentField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{ }
	}
}
