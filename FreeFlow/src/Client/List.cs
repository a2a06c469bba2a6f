/*
 * Base for server-side lists. RefreshItems sends an eListRequest built from the subclass's
 * ListType and RequestData. It adds Order, PageSize and Page only when they are set, with 0
 * meaning omitted. The reply's RecordCount is stored, its "xml" element is kept as raw text in
 * Data, and that element is loaded into a DataSet. The rows are exposed through the "Row" table.
 */
using System;
using System.Xml;
using System.IO;

namespace FreeFlow.Client
{
	[Serializable]
	public abstract class List : Refreshable
	{
		private System.Data.DataSet listDataSet;
		public const string ListDataTableName = "Row";
		public System.Data.DataTable ListDataTable
		{
			// Gives null before a refresh has loaded a "Row" table.
			get { return listDataSet.Tables[ListDataTableName]; }
		}

		protected List()
			: base()
		{
			this.listDataSet = new System.Data.DataSet();
		}

		private string filter = string.Empty;
		private string order = string.Empty;

		protected abstract string ListType();
		protected virtual string RequestData()
		{
			return "";
		}

		private string data;
		public string Data
		{
			get { return data; }
		}

		public override void RefreshItems()
		{
			CheckConnection();
			XmlDocument xd = new XmlDocument();
			XmlElement re = xd.CreateElement("eListRequest");
			re.InnerXml = RequestData();
			re.SetAttribute("List", ListType());
			if (order != null && order.Length > 0) re.SetAttribute("Order", order);
			if (pageSize > 0) re.SetAttribute("PageSize", pageSize.ToString());
			if (page > 0) re.SetAttribute("Page", page.ToString());
			xd.AppendChild(re);

			XmlDocument response = Connection.SendDecoratedMsg(xd);
			if (response.DocumentElement != null)
			{
				recordCount = int.Parse(response.DocumentElement.GetAttribute("RecordCount"));
				// Clears the earlier rows so that a refresh replaces them rather than adding to
				// them. If the reply has no xml element, Data keeps its earlier text while the
				// rows are emptied.
				listDataSet.Clear();
				if (response.DocumentElement["xml"] != null)
				{
					data = response.DocumentElement["xml"].OuterXml;
					using (StringReader reader = new StringReader(data))
					{
						using (XmlTextReader xmlReader = new XmlTextReader(reader))
						{
							listDataSet.ReadXml(xmlReader);
						}
					}
				}
			}
		}

		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		public string Order
		{
			get { return order; }
			set { order = value; }
		}

		private int pageSize;
		public int PageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}

		private int page;
		public int Page
		{
			get { return page; }
			set { page = value; }
		}

		private int recordCount;
		public int RecordCount
		{
			get { return recordCount; }
		}
	}
}
