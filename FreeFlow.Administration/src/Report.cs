using System.Data;

namespace FreeFlow.Administration {
	/// <summary>
	/// Represents a report in a Formflo database.
	/// </summary>
	public class Report: DatabaseAware {

		// Properties
		private string sql, name, description;

		/// <summary>
		/// Creates a new Report object.
		/// </summary>
		/// <param name="server">
		/// The server to use.
		/// </param>
		/// <param name="name">
		/// The name of the report.
		/// </param>
		/// <param name="sql">
		/// The Structured Query Language to use.
		/// </param>
		/// <param name="description">
		/// The description of the report.
		/// </param>
		public Report( Server server, string name, string sql, string description ):
			base( server ) {

			this.name = name;
			// Kept exactly as given; nothing here checks or alters the query text.
			this.sql = sql;
			this.description = description;
		}

		/// <summary>
		/// The name of the report.
		/// </summary>
		public string Name {

			get { return name; }
		}

		/// <summary>
		/// A description of the report.
		/// </summary>
		public string Description {

			get { return description; }
		}

		/// <summary>
		/// Gets the results of the report.
		/// </summary>
		public DataTable ResultsDataTable {

			// Runs the stored SQL on every read, so each access queries the server again and
			// returns a new table.
			get { return Server.ExecuteDataTable( sql ); }
		}
	}
}
