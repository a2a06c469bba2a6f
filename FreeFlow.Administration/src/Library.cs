using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region LibraryCollection
	/// <summary>
	/// The published libraries of the database (eLibrary), ordered by name.
	/// </summary>
	public class LibraryCollection : List<Library>, IRefreshable
	{
		private Server server;

		internal LibraryCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public Server Server
		{
			get { return server; }
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eLibrary ORDER BY eLibraryName"))
			{
				while (reader.Read())
					Add(new Library(server, reader));
			}
		}
	}
	#endregion

	#region Library
	/// <summary>
	/// A published library: procedures that use one of its versions name it in eProcedureLibrary.
	/// </summary>
	public class Library : DatabaseAware, IDeletable
	{
		private string name;
		private DateTime lastPublished;
		private VersionCollection versions;

		internal Library(Server server, IDataReader reader) : base(server)
		{
			name = reader["eLibraryName"].ToString();
			lastPublished = Convert.ToDateTime(reader["eLoadedTime"]);
		}

		public string Name
		{
			get { return name; }
		}

		public DateTime LastPublished
		{
			get { return lastPublished; }
		}

		/// <summary>
		/// The number of procedures that use a version of this library.
		/// </summary>
		public int ProcedureCount
		{
			get { return Convert.ToInt32(Server.ExecuteScalar("SELECT COUNT(DISTINCT eProcedureName) FROM eProcedureLibrary WHERE eLibraryName = ?", name)); }
		}

		/// <summary>
		/// The versions of the library (each a <see cref="LibraryVersion" />). Read on first use.
		/// </summary>
		public VersionCollection Versions
		{
			get
			{
				if (versions == null)
					versions = new VersionCollection(Server, name, true);
				return versions;
			}
		}

		/// <summary>
		/// Deletes the library with all its versions.
		/// </summary>
		public void Delete()
		{
			VersionCollection all = Versions;
			using (IDbTransaction trans = Server.BeginTransaction())
			{
				foreach (Version version in all)
					version.Delete(trans);
				Server.ExecuteNonQuery(trans, "DELETE FROM eLibrary WHERE eLibraryName = ?", name);
				trans.Commit();
			}
			versions = null;
		}
	}
	#endregion
}
