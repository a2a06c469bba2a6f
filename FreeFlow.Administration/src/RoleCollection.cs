using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The roles of the database, or of one procedure (eRole), ordered by name. Each role counts
	/// the procedures that define it.
	/// </summary>
	public class RoleCollection : List<Role>, IRefreshable
	{
		private Server server;
		private string procedureName;

		public RoleCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public RoleCollection(Server server, string procedureName)
		{
			this.server = server;
			this.procedureName = procedureName;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			string sql = "SELECT eRoleName, COUNT(*) AS COUNT FROM eRole GROUP BY eRoleName ORDER BY eRoleName";
			object[] values = new object[0];
			if (procedureName != null)
			{
				sql = "SELECT eRoleName, COUNT(*) AS COUNT FROM eRole WHERE eRoleName IN (SELECT eRoleName FROM eRole WHERE eProcedureName = ?) GROUP BY eRoleName ORDER BY eRoleName";
				values = new object[] { procedureName };
			}
			using (IDataReader reader = server.ExecuteReader(sql, values))
			{
				while (reader.Read())
					Add(new Role(server, reader));
			}
		}
	}
}
