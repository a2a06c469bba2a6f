/*
 * An image field. Its bytes are fetched from the server as a procedure attachment, named by the
 * layout's File attribute. The field is never sent back as input.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class ImageField : Field
	{
        private IGetAttachment getAttachment;

		internal ImageField(Form form, XmlElement fieldNode, IGetAttachment getAttachment)
			: base(form, fieldNode)
		{
			if (fieldNode != null)
				this.file = fieldNode.GetAttribute("File");

            this.getAttachment = getAttachment;
		}

		internal override bool ShouldAddToFieldInput()
		{
			return false;
		}

		private string file;
		public string File
		{
			get { return file; }
		}

		private byte[] image;
		public byte[] Image
		{
			get
			{
				if (image == null)
				{
                    // The bytes are loaded on first access and then cached. A null provider or a
                    // null result means the fetch is tried again on the next get.
                    if (getAttachment != null) image = getAttachment.GetAttachment(AttachmentType.Procedure, file, Form.Procedure);
				}
				return image;
			}
		}

	}
}
