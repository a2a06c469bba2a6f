/*
 * Runs one action on a server-side folder. A start call sends an eActionRequest, either for a new
 * folder in a process (StartBlankForm) or for an existing folder (StartAction). FillFromResponse
 * then loads the reply's form, values, field usage and an opaque server-data string. Later Submit,
 * Cancel and Refill requests send that string back inside CDATA, together with the folder id and
 * action name. So a start call must come first, and Connection must be set before any call.
 */
using System;
using System.Xml;

namespace FreeFlow.Client
{
	[Serializable]
	public class ActionPage: Connectable, IFolder
	{
		/// <summary>
		/// Null when the last response had no FormLayout; Submit, Validate and Refill all branch on
		/// this.
		/// </summary>
		private Form form;

		public Form Form
		{
			get { return form; }
		}

		private string folderId;
		public string FolderId
		{
			get { return folderId; }
		}

		/// <summary>
		/// True only when the response root is eActionResponse. Together with form, it decides
		/// whether Submit contacts the server at all.
		/// </summary>
		private bool confirm;
		public bool Confirm
		{
			get { return confirm; }
		}

		private string folderName;
		public string FolderName
		{
			get { return folderName; }
		}

		/// <summary>
		/// Opaque text taken from the response's ServerData element and returned unchanged on each
		/// follow-up request.
		/// </summary>
		private string serverData;
		private string actionName;

		public ActionPage()
		{ }

		/// <summary>
		/// An empty action name lets the request go out with an empty Action attribute; the
		/// one-argument overload relies on this.
		/// </summary>
		public void StartBlankForm(string processName, string actionName)
		{
			CheckConnection();
			XmlDocument xd = new XmlDocument();
			XmlElement re = xd.CreateElement("eActionRequest");
			re.SetAttribute("Map", processName);
			re.SetAttribute("Action", actionName);
			xd.AppendChild(re);

			FillFromResponse(Connection.SendDecoratedMsg(xd));
		}

		public void StartBlankForm(string processName)
		{
			StartBlankForm(processName, string.Empty);
		}

		public void StartAction(string folderId, string actionName)
		{
			XmlDocument xmlRequest = new XmlDocument();
			XmlElement actionRequest = xmlRequest.CreateElement("eActionRequest");
			actionRequest.SetAttribute("FolderID", folderId);
			actionRequest.SetAttribute("Action", actionName);
			xmlRequest.AppendChild(actionRequest);
			FillFromResponse(Connection.SendDecoratedMsg(xmlRequest));
		}

		/// <summary>
		/// A null response leaves all state unchanged. Otherwise the form is rebuilt from scratch,
		/// so values from an earlier form are lost.
		/// </summary>
		public void FillFromResponse(XmlDocument response)
		{
			if (response != null)
			{
				confirm = response.DocumentElement.Name == "eActionResponse";
				folderName = response.DocumentElement.GetAttribute("Folder");

				XmlElement formLayout = response.DocumentElement["FormLayout"];
				form = null;
				if (formLayout != null)
				{
					// The field values and usage are filled only after Connection and Page are set
					// on the new form.
					form = new Form(formLayout, Connection);
					form.Connection = Connection;
                    form.Page = this;
					form.FillValues(response.DocumentElement["FieldOutputList"]);
					form.FillUsage(response.DocumentElement["FieldUsageList"]);
				}

				FillServerData(response.DocumentElement["ServerData"]);

				folderId = response.DocumentElement.Attributes["FolderID"].Value;
				actionName = response.DocumentElement.Attributes["Action"].Value;
			}
		}

		/// <summary>
		/// Takes the value of the first child node, such as a CDATA or text section. It gives null
		/// when the element is missing or empty, so a stale value is never kept.
		/// </summary>
		private void FillServerData(XmlElement serverDataNode)
		{
			serverData = null;
			if (serverDataNode != null) if (serverDataNode.ChildNodes.Count > 0) serverData = serverDataNode.ChildNodes[0].Value;
		}

		public void Submit()
		{
			string chainedAction;
			string reopenFolderId;
			Submit(out chainedAction, out reopenFolderId);
		}

		/// <summary>
		/// The out values stay null unless the response sets them. reopenFolderId is set only when
		/// ReopenFolder is exactly "1".
		/// </summary>
		public void Submit(out string chainedAction, out string reopenFolderId)
		{
			chainedAction = null;
			reopenFolderId = null;

			// With no confirmation and no form there is nothing to submit, so the method returns
			// without a server call.
			if (!confirm && form == null) return;

			CheckConnection();

			XmlDocument xmlRequest = new XmlDocument();
			XmlElement submitRequest = xmlRequest.CreateElement("eSubmitRequest");

			xmlRequest.AppendChild(submitRequest);
			submitRequest.SetAttribute("FolderID", this.FolderId);
			submitRequest.SetAttribute("Action", actionName);
			// This replaces the element's whole content, so it runs before the form appends its
			// field inputs.
			submitRequest.InnerXml = ServerDataXML();
			if (form != null)
			{
				form.AddFieldInputList(submitRequest);
			}

			XmlDocument response = Connection.SendDecoratedMsg(xmlRequest);
			if (response.DocumentElement.Attributes["ChainedAction"] != null) 
				chainedAction = response.DocumentElement.GetAttribute("ChainedAction");

			if (response.DocumentElement.Attributes["ReopenFolder"] != null)
				if (response.DocumentElement.Attributes["ReopenFolder"].Value == "1")
					reopenFolderId = response.DocumentElement.GetAttribute("FolderID");

			// Missing attributes yield empty strings here, because GetAttribute returns an empty
			// string for an absent attribute.
			folderId = response.DocumentElement.GetAttribute("FolderID");
			folderName = response.DocumentElement.GetAttribute("Folder");
		}

		/// <summary>
		/// Does nothing without a Connection. Unlike the start calls and Submit, it does not check
		/// the login state.
		/// </summary>
		public void Cancel()
		{
			if (Connection != null)
			{
				XmlDocument xmlRequest = new XmlDocument();
				XmlElement cancelRequest = xmlRequest.CreateElement("eCancelRequest");
				cancelRequest.SetAttribute("FolderID", folderId);
				cancelRequest.SetAttribute("Action", actionName);
				cancelRequest.InnerXml = ServerDataXML();

				xmlRequest.AppendChild(cancelRequest);

				Connection.SendDecoratedMsg(xmlRequest);
			}
		}

		/// <summary>
		/// A null serverData concatenates as nothing, which gives an empty CDATA section.
		/// </summary>
		private string ServerDataXML()
		{
			return "<ServerData><![CDATA[" + serverData + "]]></ServerData>";
		}

		public void Validate()
		{
			if (form != null)
			{
				for (int i = 0; i < form.FieldCount; i++)
				{
					Field field = form.Field(i);
					field.Validate();
				}
			}
		}

		/// <summary>
		/// Requires a non-null form, because the form's name and version are read unconditionally.
		/// Only values and server data are updated from the reply; field usage is not.
		/// </summary>
		public void Refill(string fieldUpdated)
		{
			if (Connection != null)
			{
				XmlDocument xmlRequest = new XmlDocument();
				XmlElement refillRequest = xmlRequest.CreateElement("eRefillRequest");
				xmlRequest.AppendChild(refillRequest);

				refillRequest.SetAttribute("FolderID", FolderId);
				refillRequest.SetAttribute("Action", actionName);
				refillRequest.SetAttribute("Form", form.Name);
				refillRequest.SetAttribute("Updates", fieldUpdated);
				refillRequest.SetAttribute("Version", form.Version.ToString());
				refillRequest.InnerXml = ServerDataXML();

				form.AddFieldInputList(refillRequest);

				XmlDocument xmlResponse = Connection.SendDecoratedMsg(xmlRequest);

				form.FillValues(xmlResponse.DocumentElement["FieldOutputList"]);
				FillServerData(xmlResponse.DocumentElement["ServerData"]);
			}
		}
	}
}
