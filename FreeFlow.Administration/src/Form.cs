using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region FormCollection
	/// <summary>
	/// The forms of a procedure (eForm), ordered by name.
	/// </summary>
	public class FormCollection : List<Form>, IRefreshable
	{
		private Server server;
		private string procedureName;

		public FormCollection(Server server, string procedureName)
		{
			this.server = server;
			this.procedureName = procedureName;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT eFormName FROM eForm WHERE eProcedureName = ? ORDER BY eFormName", procedureName))
			{
				while (reader.Read())
					Add(new Form(server, procedureName, reader["eFormName"].ToString()));
			}
		}
	}
	#endregion

	#region Form
	/// <summary>
	/// A form of a procedure, with its fields (eField) in field ID order.
	/// </summary>
	public class Form : DatabaseAware
	{
		private string procedureName;
		private string name;
		private List<Field> fields;

		internal Form(Server server, string procedureName, string name) : base(server)
		{
			this.procedureName = procedureName;
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The fields of the form. Read on first use.
		/// </summary>
		public List<Field> Fields
		{
			get
			{
				if (fields == null)
				{
					fields = new List<Field>();
					using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eField WHERE eProcedureName = ? AND eFormName = ? ORDER BY eFieldID", procedureName, name))
					{
						while (reader.Read())
							fields.Add(new Field(reader));
					}
				}
				return fields;
			}
		}
	}
	#endregion
}
