/*
 * Wraps a button field from a form definition, reading its caption, the operation it performs and
 * the process and action targets of a blank-form button from attributes of its XML element. It
 * also derives a folder id from a field value that starts with "FOLDER=" and keeps the button out
 * of the field input built from the form.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
    [Serializable()]
    public class ButtonField : Field
    {
        private string caption;
        private ButtonOperation operation;
        private string blankFormProcess;
        private string blankFormAction;        


        internal ButtonField(Form form, XmlElement fieldNode) : base(form, fieldNode)
        {
            if (fieldNode != null)
            {
                caption = fieldNode.GetAttribute("Caption");
                string operationString = fieldNode.GetAttribute("Operation");
                // The XML names differ from the enum names: "Commit" maps to Submit and "Action"
                // maps to BlankForm. A missing Operation attribute reads as an empty string, so it
                // also reaches the throw.
                if (operationString == "Commit")
                    operation = ButtonOperation.Submit;
                else if (operationString == "Cancel")
                    operation = ButtonOperation.Cancel;
                else if (operationString == "Server")
                    operation = ButtonOperation.Server;
                else if (operationString == "Folder")
                    operation = ButtonOperation.Folder;
                else if (operationString == "Action")
                    operation = ButtonOperation.BlankForm;
                else if (operationString == "Client")
                    operation = ButtonOperation.Client;
                else
                    throw new FreeFlowException("Unrecognized button action - " + operationString);

                // These are read for every operation, not only BlankForm, and absent attributes
                // read as empty strings.
                blankFormProcess = fieldNode.GetAttribute("Map");
                blankFormAction = fieldNode.GetAttribute("Action");

            }
        }


        public string Caption
        {
            get { return caption; }
        }

        public ButtonOperation Operation
        {
            get { return operation; }
        }

        public string BlankFormProcess
        {
            get { return blankFormProcess; }
        }

        public string BlankFormAction
        {
            get { return blankFormAction; }
        }

        public string OpenFolderId
        {
            get
            {
                // A value of "FOLDER=42" yields "42". Any value without that exact, case-sensitive
                // prefix gives an empty string.
                if (Value.StartsWith("FOLDER="))
                    return Value.Substring("FOLDER=".Length);
                else
                    return string.Empty;
            }            
        }

        internal override bool ShouldAddToFieldInput()
        {
            // don't want button caption in output
            return false;
        }
    }
}
