/*
 * Stands for a database table by name. It loads the full table contents and the column list on
 * first access and keeps both until Refresh clears them.
 */
using System;
using System.Data;

namespace FreeFlow.Administration
{
	public class Table : DatabaseAware, IRefreshable
	{
		string name;
		DataTable data;
		ColumnCollection columns;

		internal Table(Server server, IDataReader reader)
			: base(server)
		{
			// Only the name is read from the schema row.
			this.name = reader["TABLE_NAME"].ToString();
		}

		public string Name
		{
			get 
			{ 
				return name; 
			}
		}

		public DataTable Data
		{
			get 
			{
				// The first access runs SELECT * over the whole table; later reads return the
				// cached DataTable until Refresh.
				if (this.data == null)
					this.data = this.Server.ExecuteDataTable(String.Format("SELECT * FROM {0}", name));
				return this.data; 
			}
		}

		public void Refresh()
		{
			this.data = null;
			// Clearing both makes the next Data or Columns access query the server again.
			this.columns = null;
		}

		public ColumnCollection Columns
		{
			get
			{
				this.ReadColumns();
				return columns;
			}
		}

		private void ReadColumns()
		{
			if (this.columns == null)
			{
				this.columns = new ColumnCollection(this.Server, this.name, true);
			}
		}
	}
}
