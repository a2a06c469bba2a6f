using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	/// <summary>
	/// The published procedures of the database (eProcedure), ordered by name.
	/// </summary>
	public class ProcedureCollection : List<Procedure>, IRefreshable
	{
		private Server server;

		internal ProcedureCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eProcedure ORDER BY eProcedureName"))
			{
				while (reader.Read())
					Add(new Procedure(server, reader));
			}
		}
	}
}
