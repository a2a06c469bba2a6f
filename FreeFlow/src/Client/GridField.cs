using System;
using System.Data;
using System.Xml;

namespace FreeFlow.Client
{
	/// <summary>
	/// A grid of rows the engine sends in an xml child of the field's output node (the same Row
	/// form as a list's). A Folder grid lists folders by their eFolderID column.
	/// </summary>
	[Serializable]
	public class GridField : Field
	{
		private GridType gridType;
		private DataTable rows;

		internal GridField(Form form, XmlElement fieldNode)
			: base(form, fieldNode)
		{
			gridType = GridType.None;
			if (fieldNode != null)
			{
				string type = fieldNode.GetAttribute("GridType");
				if (type == "Refill") gridType = GridType.Refill;
				else if (type == "Edit") gridType = GridType.Edit;
				else if (type == "Folder") gridType = GridType.Folder;
				else if (type == "Attachment") gridType = GridType.Attachment;
			}
		}

		internal override void FillValue(XmlElement node)
		{
			base.FillValue(node);
			XmlElement xmlNode = node["xml"];
			if (xmlNode != null)
			{
				DataSet data = new DataSet();
				data.ReadXml(new XmlNodeReader(xmlNode));
				rows = data.Tables[List.ListDataTableName];
			}
		}

		public GridType GridType
		{
			get { return gridType; }
		}

		/// <summary>
		/// The rows last sent by the engine, or null.
		/// </summary>
		public DataTable Rows
		{
			get { return rows; }
		}
	}
}
