/*
 * Wraps a client script described by an XML element: the constructor reads its name, language and
 * attachment type, and the script text is fetched through the supplied IGetAttachment only when
 * Script is first read. ParseLanguage accepts only the two known language names and throws
 * otherwise.
 */
using System;
using System.IO;
using System.Xml;


namespace FreeFlow.Client
{
    [Serializable]
    public class ClientScript
    {
        private AttachmentType attachmentType;
        private IGetAttachment getAttachment;
        private string name;
        private ClientScriptLanguage language;
        private string script;

        /// <summary>
        /// With a null scriptNode only getAttachment is stored, so name stays null and the language
        /// and attachment type keep their enum defaults.
        /// </summary>
        internal ClientScript(XmlElement scriptNode, IGetAttachment getAttachment)
        {
            this.getAttachment = getAttachment;
            if (scriptNode != null)
            {
                this.name = scriptNode.GetAttribute("Name");
                this.language = ParseLanguage(scriptNode.GetAttribute("Language"));
                string type = scriptNode.GetAttribute("Type");
                // Unlike the language check, this comparison is case-sensitive; any other value,
                // including a missing attribute, throws.
                if (type == "Procedure")
                    this.attachmentType = AttachmentType.Procedure;
                else if (type == "Service")
                    this.attachmentType = AttachmentType.Service;
                else
                    throw new FreeFlowException("Unrecognized attachment type - " + type);
            }
        }

        public static ClientScriptLanguage ParseLanguage(string language)
        {
            if (String.Compare(language, "JScript", true) == 0)
                return ClientScriptLanguage.JScript;
            else if (String.Compare(language, "VBScript", true) == 0)
                return ClientScriptLanguage.VBScript;
            else
                throw new FreeFlowException("Unrecognized language - " + language);
        }

        public string Name
        {
            get { return name; }
        }
        
        public ClientScriptLanguage Language
        {
            get { return language; }
        }

        public string Script
        {
            get
            {
                // The decoded text is cached, so the attachment is fetched once; StreamReader uses
                // a byte order mark if present, else UTF-8.
                if (this.script == null)
                {
                    byte[] data = getAttachment.GetAttachment(attachmentType, this.name, "");
                    StreamReader reader = new StreamReader(new MemoryStream(data));
                    this.script = reader.ReadToEnd();
                }
                return this.script;
            }
        }
    }
}
