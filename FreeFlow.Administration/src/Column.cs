/*
 * Represents one column of a mapped table, built from a data reader's column metadata, and can
 * drop that column from the database. Delete works in one transaction: on SQL Server it first
 * drops the column's named constraint if sysobjects lists it, then drops the column and commits.
 */
using System;
using System.Data;

namespace FreeFlow.Administration
{
	#region Column
	public class Column : DatabaseAware, IDeletable, IComparable<Column>
	{
		#region Auto variables
		private string mapTableName;
		private string name;
		private Type type;
		private string databaseType;
		private int size;
		#endregion
		#region Constructors
		internal Column(Server server, IDataReader reader, int index, string mapTableName): base(server)
		{
			name = reader.GetName(index);
			type = reader.GetFieldType(index).UnderlyingSystemType;
			databaseType = reader.GetDataTypeName(index);
			DataTable schema = reader.GetSchemaTable();
			// The size is read from the schema table row whose index matches the reader column.
			size = (int)schema.Rows[index]["ColumnSize"];
			this.mapTableName = mapTableName;
		}
		#endregion
		#region IComparable<Column> Members

		public int CompareTo(Column other)
		{
			// Orders columns by name using a culture-sensitive comparison; a null other throws.
			return string.Compare(Name, other.Name);
		}

		#endregion
		#region Globals
		private bool deleted = false;
		internal string ConstraintName
		{
			get { return string.Format("eConstraint{0}{1}", mapTableName, name); }
		}

		internal bool ConstraintExists(IDbTransaction transaction)
		{
			// Single quotes are doubled so the name stays a valid SQL string literal.
			int count = (int)Server.ExecuteScalar(transaction, string.Format(
				"SELECT COUNT(*) FROM sysobjects WHERE name = '{0}'",
				ConstraintName.Replace("'", "''")));
			return count > 0;
		}
		#endregion
		#region Properties
		public string Name { get { return name; } }
		public Type Type { get { return type; } }
		public string DatabaseType { get { return databaseType; } }
		public int Size { get { return size; } }
		#endregion
		#region Operations
		public void Delete()
		{
			if (!deleted)
				using (IDbTransaction txn = Server.BeginTransaction())
				{
					if (Server.DatabaseType == FreeFlow.Administration.DatabaseType.SqlServer)
					{
						// SQL Server will not drop a column while a constraint depends on it, so
						// the constraint must go first.
						if (ConstraintExists(txn))
							Server.ExecuteNonQuery(txn, string.Format(
								"ALTER TABLE {0} DROP CONSTRAINT {1}",
								mapTableName, ConstraintName));
					}
					Server.ExecuteNonQuery(txn, string.Format(
						"ALTER TABLE {0} DROP COLUMN {1}",
						mapTableName, name));
					txn.Commit();
				}
			// This line is reached only if no statement threw, so a failed delete can be retried.
			deleted = true;
		}
		#endregion
	}
	#endregion
}
