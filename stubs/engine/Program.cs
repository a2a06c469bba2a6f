// Stands in for the workflow engine's HTTP server, which the client SDK (FreeFlow) talks to
// through FreeFlow.Client.Connection. It listens on FREEFLOW_ENGINE_URL (default
// http://127.0.0.1:18080/), takes each posted XML message and answers it from the files beside it
// (users.txt, maps.xml, forms/*.xml, attachments/<Type>/<Owner>/<File>) and from what earlier
// messages stored in memory: folders, their stage and their forms' values. A refused message is
// answered with <eError Message="..."/>.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace FreeFlow.Stubs.Engine
{
	class Folder
	{
		public int Id;
		public XmlElement Map;
		public string Stage = "";
		public string Name = "";
		public bool Submitted;
		public DateTime Updated = DateTime.Now;
		public List<string> FormNames = new List<string>();
		public Dictionary<string, Dictionary<string, string>> Values = new Dictionary<string, Dictionary<string, string>>();
	}

	static class Program
	{
		static readonly string dir = AppDomain.CurrentDomain.BaseDirectory;
		static readonly XmlDocument maps = new XmlDocument();
		static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
		static readonly Dictionary<int, Folder> folders = new Dictionary<int, Folder>();
		static int lastFolderId;

		static void Main()
		{
			string url = Environment.GetEnvironmentVariable("FREEFLOW_ENGINE_URL");
			if (String.IsNullOrEmpty(url)) url = "http://127.0.0.1:18080/";
			maps.Load(Path.Combine(dir, "maps.xml"));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			Console.WriteLine("Engine stand-in listening on " + url);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				byte[] body;
				try
				{
					if (context.Request.HttpMethod == "GET")
					{
						body = Attachment(context.Request.QueryString);
						if (body == null) context.Response.StatusCode = 404;
					}
					else
					{
						XmlDocument request = new XmlDocument();
						request.Load(context.Request.InputStream);
						body = Encoding.UTF8.GetBytes(Answer(request.DocumentElement).OuterXml);
					}
				}
				catch (Exception ex)
				{
					XmlElement error = NewResponse("eError");
					error.SetAttribute("Message", ex.Message);
					body = Encoding.UTF8.GetBytes(error.OuterXml);
				}
				if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		static XmlElement Answer(XmlElement request)
		{
			if (request.Name == "eLogonFormRequest") return LogonForm();
			if (request.Name == "eLogonRequest") return Logon(request);
			if (!sessions.ContainsKey(request.GetAttribute("Session"))) throw new Exception("Not logged on");
			switch (request.Name)
			{
				case "eActionRequest": return Action(request);
				case "eSubmitRequest": return Submit(request);
				case "eCancelRequest": return Cancel(request);
				case "eRefillRequest": return Refill(request);
				case "eFolderRequest": return FolderResponse(request);
				case "eListRequest": return List(request);
				default: throw new Exception("Unrecognized request - " + request.Name);
			}
		}

		static byte[] Attachment(System.Collections.Specialized.NameValueCollection query)
		{
			if (query["Session"] == null || !sessions.ContainsKey(query["Session"])) return null;
			string path = Path.Combine(Path.Combine(Path.Combine(dir, "attachments"), query["Type"] ?? ""), Path.Combine(query["Owner"] ?? "", query["File"] ?? ""));
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		#region Logon

		static XmlElement LogonForm()
		{
			XmlElement response = NewResponse("eLogonFormResponse");
			AddForm(response, Layout("Logon"), null, new Dictionary<string, string>());
			return response;
		}

		static XmlElement Logon(XmlElement request)
		{
			Dictionary<string, string> inputs = Inputs(request);
			string user = Value(inputs, "User");
			foreach (string line in File.ReadAllLines(Path.Combine(dir, "users.txt")))
			{
				if (!line.StartsWith("#") && line == user + ":" + Value(inputs, "Password"))
				{
					string session = Guid.NewGuid().ToString("N");
					sessions[session] = user;
					XmlElement response = NewResponse("eLogonResponse");
					response.SetAttribute("User", user);
					response.SetAttribute("Session", session);
					return response;
				}
			}
			throw new Exception("Logon refused - unknown user or wrong password");
		}

		#endregion

		#region Actions

		static XmlElement Action(XmlElement request)
		{
			Folder folder;
			if (request.HasAttribute("Map"))
			{
				// A blank form starts a new folder, which a submit keeps and a cancel drops.
				folder = new Folder();
				folder.Map = Map(request.GetAttribute("Map"));
				folder.Id = ++lastFolderId;
				folders.Add(folder.Id, folder);
			}
			else
				folder = GetFolder(request, true);
			XmlElement action = FolderAction(folder, request.GetAttribute("Action"));
			string type = action.GetAttribute("Type");
			if (type == "Form")
			{
				XmlElement response = Response("eFormResponse", folder, action);
				string form = action.GetAttribute("Form");
				AddForm(response, Layout(form), folder, folder.Values.ContainsKey(form) ? folder.Values[form] : new Dictionary<string, string>());
				return response;
			}
			if (type == "Confirm") return Response("eActionResponse", folder, action);
			Move(folder, action);
			return Response("eSubmitResponse", folder, action);
		}

		static XmlElement Submit(XmlElement request)
		{
			Folder folder = GetFolder(request, false);
			XmlElement action = FolderAction(folder, request.GetAttribute("Action"));
			string form = action.GetAttribute("Form");
			if (form.Length > 0)
			{
				Dictionary<string, string> values = Inputs(request);
				Work(Layout(form), values);
				if (!folder.FormNames.Contains(form)) folder.FormNames.Add(form);
				folder.Values[form] = values;
			}
			Move(folder, action);
			XmlElement response = Response("eSubmitResponse", folder, action);
			// An action marked ReopenFolder="1" asks the client to show the folder after the submit.
			if (action.GetAttribute("ReopenFolder") == "1") response.SetAttribute("ReopenFolder", "1");
			return response;
		}

		static XmlElement Cancel(XmlElement request)
		{
			Folder folder = GetFolder(request, false);
			if (!folder.Submitted) folders.Remove(folder.Id);
			return Response("eCancelResponse", folder, null);
		}

		static XmlElement Refill(XmlElement request)
		{
			Folder folder = GetFolder(request, false);
			XmlElement layout = Layout(request.GetAttribute("Form"));
			if (layout.GetAttribute("Version") != request.GetAttribute("Version"))
				throw new Exception("Form " + request.GetAttribute("Form") + " has changed, open it again");
			Dictionary<string, string> values = Inputs(request);
			Work(layout, values);
			XmlElement response = Response("eRefillResponse", folder, null);
			response.AppendChild(Outputs(response.OwnerDocument, layout, folder, values));
			return response;
		}

		static void Move(Folder folder, XmlElement action)
		{
			folder.Stage = action.GetAttribute("To");
			folder.Submitted = true;
			folder.Updated = DateTime.Now;
			folder.Name = Evaluate(folder.Map.GetAttribute("FolderName"), AllValues(folder));
		}

		/// <summary>The action of that name the folder can take at its stage (a new folder's stage is "").</summary>
		static XmlElement FolderAction(Folder folder, string name)
		{
			foreach (XmlElement action in folder.Map.GetElementsByTagName("Action"))
			{
				if ((name.Length == 0 || action.GetAttribute("Name") == name) && action.GetAttribute("From") == folder.Stage)
					return action;
			}
			throw new Exception("Action '" + name + "' is not open to folder " + folder.Id + " at stage '" + folder.Stage + "'");
		}

		#endregion

		#region Folders and lists

		static XmlElement FolderResponse(XmlElement request)
		{
			Folder folder = GetFolder(request, true);
			XmlElement response = Response("eFolderResponse", folder, null);
			XmlDocument doc = response.OwnerDocument;
			response.SetAttribute("Map", folder.Map.GetAttribute("Name"));
			response.SetAttribute("Stage", folder.Stage);
			XmlElement pageList = (XmlElement)response.AppendChild(doc.CreateElement("FolderPageList"));
			foreach (string name in folder.FormNames)
				((XmlElement)pageList.AppendChild(doc.CreateElement("FolderPage"))).SetAttribute("Form", name);
			string form = request.HasAttribute("Form") ? request.GetAttribute("Form") : (folder.FormNames.Count > 0 ? folder.FormNames[0] : null);
			if (form != null && folder.Values.ContainsKey(form))
			{
				XmlElement layout = Layout(form);
				response.AppendChild(doc.ImportNode(layout, true));
				response.AppendChild(Outputs(doc, layout, folder, folder.Values[form]));
			}
			XmlElement actionList = (XmlElement)response.AppendChild(doc.CreateElement("FolderActionList"));
			foreach (XmlElement action in folder.Map.GetElementsByTagName("Action"))
			{
				if (action.GetAttribute("From") == folder.Stage)
				{
					XmlElement item = (XmlElement)actionList.AppendChild(doc.CreateElement("FolderAction"));
					item.SetAttribute("Action", action.GetAttribute("Name"));
					item.SetAttribute("Type", action.GetAttribute("Type"));
				}
			}
			return response;
		}

		/// <summary>The alert list: one to-do alert per folder at its stage, with the request's Where, Order and paging.</summary>
		static XmlElement List(XmlElement request)
		{
			if (request.GetAttribute("List") != "Alert") throw new Exception("Unrecognized list - " + request.GetAttribute("List"));
			DataTable alerts = NewTable("eAlertType", "eMapName", "eSubject", "eAlertTime", "eDeadline", "eFolderID", "eFolderName", "eStageName", "eAlertMessage", "ePriority");
			alerts.Columns["eAlertTime"].DataType = typeof(DateTime);
			alerts.Columns["eDeadline"].DataType = typeof(DateTime);
			alerts.Columns["ePriority"].DataType = typeof(int);
			foreach (Folder folder in folders.Values)
			{
				if (!folder.Submitted) continue;
				Dictionary<string, string> values = AllValues(folder);
				alerts.Rows.Add(" ", folder.Map.GetAttribute("Name"), Evaluate(folder.Map.GetAttribute("Subject"), values), folder.Updated,
					folder.Updated.AddDays(7), folder.Id, folder.Name, folder.Stage, "Waiting at " + folder.Stage,
					Int32.Parse(Evaluate(folder.Map.GetAttribute("Priority"), values)));
			}
			XmlElement where = request["Where"];
			DataRow[] rows = alerts.Select(where == null ? "" : where.InnerText, request.GetAttribute("Order"));
			int pageSize = request.HasAttribute("PageSize") ? Int32.Parse(request.GetAttribute("PageSize")) : rows.Length;
			int page = request.HasAttribute("Page") ? Int32.Parse(request.GetAttribute("Page")) : 1;
			DataTable paged = alerts.Clone();
			for (int i = (page - 1) * pageSize; i < rows.Length && i < page * pageSize; i++)
				paged.ImportRow(rows[i]);
			XmlElement response = NewResponse("eListResponse");
			response.SetAttribute("RecordCount", rows.Length.ToString());
			response.AppendChild(Rows(response.OwnerDocument, paged));
			return response;
		}

		static Folder GetFolder(XmlElement request, bool submitted)
		{
			Folder folder;
			int id;
			if (!Int32.TryParse(request.GetAttribute("FolderID"), out id) || !folders.TryGetValue(id, out folder) || (submitted && !folder.Submitted))
				throw new Exception("Folder '" + request.GetAttribute("FolderID") + "' not found");
			return folder;
		}

		#endregion

		#region Forms and values

		static XmlElement Map(string name)
		{
			foreach (XmlElement map in maps.DocumentElement.GetElementsByTagName("Map"))
				if (map.GetAttribute("Name") == name) return map;
			throw new Exception("Map '" + name + "' not found");
		}

		static XmlElement Layout(string form)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(Path.Combine(dir, "forms"), form + ".xml"));
			return doc.DocumentElement;
		}

		/// <summary>Adds the layout, the values and the usage of each field (from its Usage attribute).</summary>
		static void AddForm(XmlElement response, XmlElement layout, Folder folder, Dictionary<string, string> values)
		{
			XmlDocument doc = response.OwnerDocument;
			response.AppendChild(doc.ImportNode(layout, true));
			response.AppendChild(Outputs(doc, layout, folder, values));
			XmlElement usageList = (XmlElement)response.AppendChild(doc.CreateElement("FieldUsageList"));
			foreach (XmlElement field in layout.SelectNodes("*[@Usage]"))
			{
				XmlElement usage = (XmlElement)usageList.AppendChild(doc.CreateElement("FieldUsage"));
				usage.SetAttribute("Field", field.GetAttribute("Field"));
				usage.SetAttribute("Usage", field.GetAttribute("Usage"));
			}
		}

		static XmlElement Outputs(XmlDocument doc, XmlElement layout, Folder folder, Dictionary<string, string> values)
		{
			XmlElement outputList = doc.CreateElement("FieldOutputList");
			foreach (XmlElement field in layout.SelectNodes("*[@Field]"))
			{
				string name = field.GetAttribute("Field");
				XmlElement output = doc.CreateElement("FieldOutput");
				output.SetAttribute("Field", name);
				if (values.ContainsKey(name))
					output.AppendChild(doc.CreateElement("Value")).InnerText = values[name];
				else if (field.Name == "Button" && field.GetAttribute("Operation") == "Folder" && folder != null)
					output.AppendChild(doc.CreateElement("Value")).InnerText = "FOLDER=" + folder.Id;
				if (field.Name == "Status")
				{
					XmlElement status = (XmlElement)output.AppendChild(doc.CreateElement("StatusField"));
					foreach (string attribute in new[] { "StatusMap", "StatusAction", "StatusURL", "SafeThreshold", "DangerThreshold", "HundredPercent" })
						if (field.HasAttribute(attribute)) status.SetAttribute(attribute, field.GetAttribute(attribute));
				}
				if (field.Name == "Grid" && field.GetAttribute("GridType") == "Folder" && folder != null)
				{
					DataTable table = NewTable("eFolderID", "eFolderName", "eStageName");
					foreach (Folder other in folders.Values)
						if (other.Submitted && other.Map == folder.Map) table.Rows.Add(other.Id, other.Name, other.Stage);
					output.AppendChild(Rows(doc, table));
				}
				if (output.HasChildNodes) outputList.AppendChild(output);
			}
			return outputList;
		}

		/// <summary>Works out each field that has a Formula from the other values.</summary>
		static void Work(XmlElement layout, Dictionary<string, string> values)
		{
			foreach (XmlElement field in layout.SelectNodes("*[@Formula]"))
				values[field.GetAttribute("Field")] = Evaluate(field.GetAttribute("Formula"), values);
		}

		/// <summary>
		/// A DataTable expression over the values: numbers are numbers, an empty value is null.
		/// </summary>
		static string Evaluate(string expression, Dictionary<string, string> values)
		{
			DataTable table = new DataTable();
			DataRow row = table.NewRow();
			List<object> items = new List<object>();
			foreach (KeyValuePair<string, string> pair in values)
			{
				double number;
				bool isNumber = Double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
				table.Columns.Add(pair.Key, isNumber || pair.Value.Length == 0 ? typeof(double) : typeof(string));
				items.Add(isNumber ? (object)number : (pair.Value.Length == 0 ? (object)DBNull.Value : pair.Value));
			}
			table.Columns.Add("Result", typeof(object), expression);
			table.Rows.Add(items.ToArray());
			return Convert.ToString(table.Rows[0]["Result"], CultureInfo.InvariantCulture);
		}

		static Dictionary<string, string> AllValues(Folder folder)
		{
			Dictionary<string, string> all = new Dictionary<string, string>();
			foreach (Dictionary<string, string> values in folder.Values.Values)
				foreach (KeyValuePair<string, string> pair in values) all[pair.Key] = pair.Value;
			all["FolderID"] = folder.Id.ToString();
			return all;
		}

		static Dictionary<string, string> Inputs(XmlElement request)
		{
			Dictionary<string, string> inputs = new Dictionary<string, string>();
			XmlElement inputList = request["FieldInputList"];
			if (inputList != null)
				foreach (XmlElement input in inputList.ChildNodes)
					inputs[input.GetAttribute("Field")] = input["Value"] == null ? "" : input["Value"].InnerText;
			return inputs;
		}

		static string Value(Dictionary<string, string> values, string name)
		{
			return values.ContainsKey(name) ? values[name] : "";
		}

		#endregion

		#region XML

		static XmlElement NewResponse(string name)
		{
			XmlDocument doc = new XmlDocument();
			return (XmlElement)doc.AppendChild(doc.CreateElement(name));
		}

		static XmlElement Response(string name, Folder folder, XmlElement action)
		{
			XmlElement response = NewResponse(name);
			response.SetAttribute("FolderID", folder.Id.ToString());
			response.SetAttribute("Folder", folder.Name);
			response.SetAttribute("Action", action == null ? "" : action.GetAttribute("Name"));
			return response;
		}

		static DataTable NewTable(params string[] columns)
		{
			DataTable table = new DataTable("Row");
			foreach (string column in columns) table.Columns.Add(column);
			if (table.Columns.Contains("eFolderID")) table.Columns["eFolderID"].DataType = typeof(int);
			return table;
		}

		/// <summary>Rows as the client's lists read them: &lt;xml&gt;&lt;Row&gt;...&lt;/Row&gt;&lt;/xml&gt;.</summary>
		static XmlElement Rows(XmlDocument doc, DataTable table)
		{
			DataSet data = new DataSet("xml");
			data.Tables.Add(table);
			StringWriter writer = new StringWriter();
			data.WriteXml(writer);
			XmlDocument rows = new XmlDocument();
			rows.LoadXml(writer.ToString());
			return (XmlElement)doc.ImportNode(rows.DocumentElement, true);
		}

		#endregion
	}
}
