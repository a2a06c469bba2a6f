using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Xml;

namespace FreeFlow.Client
{
	/// <summary>
	/// The engine's client over HTTP. Messages are XML documents posted to the engine's URL; the
	/// URL comes from the FREEFLOW_ENGINE_URL environment variable, else the app setting of that
	/// name, else DefaultUrl. A message the engine refuses comes back as an eError element with a
	/// Message attribute, which is thrown as a FreeFlowException.
	/// </summary>
	[Serializable]
	public class Connection : IGetAttachment
	{
		private const string UrlSetting = "FREEFLOW_ENGINE_URL";
		private const string DefaultUrl = "http://127.0.0.1:18080/";

		private string url;
		private string session;

		public Connection()
		{
			url = Environment.GetEnvironmentVariable(UrlSetting);
			if (String.IsNullOrEmpty(url)) url = ConfigurationManager.AppSettings[UrlSetting];
			if (String.IsNullOrEmpty(url)) url = DefaultUrl;
		}

		public bool LoggedIn
		{
			get { return session != null; }
		}

		/// <summary>
		/// The engine's logon form, to be filled and handed to LogOn.
		/// </summary>
		public Form LogOnForm()
		{
			XmlDocument request = new XmlDocument();
			request.AppendChild(request.CreateElement("eLogonFormRequest"));
			XmlDocument response = Send(request);
			Form form = new Form(response.DocumentElement["FormLayout"], this);
			form.FillUsage(response.DocumentElement["FieldUsageList"]);
			return form;
		}

		/// <summary>
		/// Sends the filled logon form; throws FreeFlowException when the engine refuses it.
		/// </summary>
		public void LogOn(Form logOnForm)
		{
			session = null;
			XmlDocument request = new XmlDocument();
			XmlElement logon = request.CreateElement("eLogonRequest");
			request.AppendChild(logon);
			logOnForm.AddFieldInputList(logon);
			session = Send(request).DocumentElement.GetAttribute("Session");
		}

		/// <summary>
		/// Sends a message marked with the logged-on session and returns the engine's answer.
		/// </summary>
		public XmlDocument SendDecoratedMsg(XmlDocument message)
		{
			message.DocumentElement.SetAttribute("Session", session);
			return Send(message);
		}

		public byte[] GetAttachment(AttachmentType type, string file, string owner)
		{
			string address = url + "attachment?Type=" + type + "&File=" + Uri.EscapeDataString(file ?? "") +
				"&Owner=" + Uri.EscapeDataString(owner ?? "") + "&Session=" + Uri.EscapeDataString(session ?? "");
			try
			{
				using (WebClient client = new WebClient())
					return client.DownloadData(address);
			}
			catch (WebException ex)
			{
				throw new FreeFlowException("Attachment '" + file + "' could not be fetched - " + ex.Message, ex);
			}
		}

		private XmlDocument Send(XmlDocument message)
		{
			string answer;
			try
			{
				using (WebClient client = new WebClient())
				{
					client.Encoding = Encoding.UTF8;
					client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
					answer = client.UploadString(url, message.OuterXml);
				}
			}
			catch (WebException ex)
			{
				throw new FreeFlowException("The engine at " + url + " did not answer - " + ex.Message, ex);
			}
			XmlDocument response = new XmlDocument();
			response.LoadXml(answer);
			if (response.DocumentElement.Name == "eError")
				throw new FreeFlowException(response.DocumentElement.GetAttribute("Message"));
			return response;
		}
	}
}
