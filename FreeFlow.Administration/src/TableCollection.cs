using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region TableCollection
	/// <summary>
	/// The user tables of the database, ordered by name.
	/// </summary>
	public class TableCollection : List<Table>, IRefreshable
	{
		private Server server;

		internal TableCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			string sql = "SELECT name AS TABLE_NAME FROM sysobjects WHERE xtype = 'U' ORDER BY name";
			if (server.DatabaseType == DatabaseType.Oracle)
				sql = "SELECT TABLE_NAME FROM USER_TABLES ORDER BY TABLE_NAME";
			using (IDataReader reader = server.ExecuteReader(sql))
			{
				while (reader.Read())
					Add(new Table(server, reader));
			}
		}
	}
	#endregion

	#region ColumnCollection
	/// <summary>
	/// The columns of a table, ordered by name. A map's variables are the columns of its table
	/// without the eFolderID key.
	/// </summary>
	public class ColumnCollection : List<Column>, IRefreshable
	{
		private Server server;
		private string tableName;
		private bool includeFolderId;

		internal ColumnCollection(Server server, string tableName, bool includeFolderId)
		{
			this.server = server;
			this.tableName = tableName;
			this.includeFolderId = includeFolderId;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM " + tableName + " WHERE 1 = 0"))
			{
				for (int i = 0; i < reader.FieldCount; i++)
				{
					if (includeFolderId || string.Compare(reader.GetName(i), "eFolderID", true) != 0)
						Add(new Column(server, reader, i, tableName));
				}
			}
			Sort();
		}
	}
	#endregion
}
