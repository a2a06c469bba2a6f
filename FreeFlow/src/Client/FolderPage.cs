/*
 * Client-side view of a server folder. Assigning FolderId sends an eFolderRequest over the
 * connection and fills the folder's name, map, stage, form-name list and action list from the
 * reply. Forms are cached by name, and a reply carries the layout and values of at most one form.
 * Asking for a form that is not yet cached sends another request naming it. Each request replaces
 * the name list and the actions but keeps the forms already cached, and until FolderId is set the
 * counts are zero.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections;

namespace FreeFlow.Client
{
    [Serializable()]
    public class FolderPage : Connectable, IFolder
    {
        private List<string> formNames;
        /// <summary>
        /// Keyed by form name, with values of type Form. A missing key reads as null, which
        /// Form(string) treats as not yet loaded.
        /// </summary>
        private Hashtable forms;
        private List<Action> actions;

        private string folderId;
        private string folderName;
        private string mapName;
        private string stageName;

        public FolderPage()
        {
            formNames = new List<string>();
            forms = new Hashtable();
            actions = new List<Action>();
        }

        public string FolderId
        {
            get { return folderId; }
            // The cache is cleared before Populate so forms from a previously assigned folder
            // cannot be reached under the new id. The reply then supplies at most one form again.
            set
            { 
                folderId = value;
                forms.Clear();
                Populate();
            }
        }

        public string FolderName
        {
            get { return folderName; }
        }

        public string MapName
        {
            get { return mapName; }            
        }

        public string StageName
        {
            get { return stageName; }
        }

        public int FormCount
        {
            get { return formNames.Count; }
        }

        public string FormName(int index)
        {
            return(formNames[index]);
        }

        public Form Form(int index)
        {
            // Indexes follow the order of the form names from the latest reply, not the order of
            // the cache.
            return this.Form(FormName(index));
        }
        
        public Form Form(string formName)
        {
            // If the reply has no FormLayout, or its layout carries a different Name, the cache
            // still lacks formName and null is returned. Each such call sends a new request.
            if (forms[formName] == null)
            {
                Populate(formName);

            }
             
            return forms[formName] as Form;
            
        }

        public int ActionCount
        {
            get { return actions.Count; }
        }

        public Action Action(int index)
        {
            return actions[index];
        }

        public Action Action(string name)
        {
            // Linear search that returns the first action whose name is exactly equal, or null if
            // none matches.
            for (int index = 0; index < ActionCount; index++)
            {
                if (Action(index).Name == name)
                    return Action(index);
            }
            return null;
        }

        // make a new folder list doc and get all the forms
        private void Populate()
        {
            Populate(null);
        }

        private void Populate(string formName)
        {
            CheckConnection();
            // With no folder id nothing is sent, and all held data stays as it was.
            if (folderId != null)
            {
                XmlDocument doc = new XmlDocument();
                XmlElement elementRequest = doc.CreateElement("eFolderRequest");
                elementRequest.SetAttribute("FolderID", folderId);
                if (formName != null)
                    elementRequest.SetAttribute("Form", formName);

                doc.AppendChild(elementRequest);
                XmlDocument responseXml = Connection.SendDecoratedMsg(doc);

                formNames.Clear();

                // GetElementsByTagName searches all descendants, and indexing an empty result
                // yields null, which the check below handles. FormLayout and FolderActionList, by
                // contrast, are looked up only as direct children of the root.
                XmlNode formListNode = responseXml.DocumentElement.GetElementsByTagName("FolderPageList")[0];
                folderName = responseXml.DocumentElement.GetAttribute("Folder");
                mapName = responseXml.DocumentElement.GetAttribute("Map");
                stageName = responseXml.DocumentElement.GetAttribute("Stage");

                if (formListNode != null)
                {
                    foreach (XmlElement formElement in formListNode.ChildNodes)
                    {
                        // we only want to collect names in this routine
                        formNames.Add(formElement.GetAttribute("Form"));
                    }
                }

                // also process the forms and actions in this doc
                XmlElement formLayoutElement = responseXml.DocumentElement["FormLayout"];

                if (formLayoutElement != null)
                {
                    Form form = new Form(formLayoutElement, Connection);
                    form.Connection = Connection;
                    // Page links the form back to this folder page. The form is then stored under
                    // the name read from its own layout.
                    form.Page = this;
                    // only fill the one form for which we have the values
                    form.FillValues(responseXml.DocumentElement["FieldOutputList"]);
                    // A form with this name that is already stored is replaced.
                    forms[form.Name] = form;
                }

                // Actions are rebuilt from every reply, so loading another form also replaces the
                // action list with whatever that reply lists.
                actions.Clear();
                XmlElement actionListNode = responseXml.DocumentElement["FolderActionList"];
                Action action;
                if (actionListNode != null)
                {
                    foreach (XmlElement actionElement in actionListNode.ChildNodes)
                    {
                        action = new Action(actionElement.GetAttribute("Action"),
                            actionElement.GetAttribute("Type"));
                        actions.Add(action);
                    }
                }

            }
        }

    }
}
