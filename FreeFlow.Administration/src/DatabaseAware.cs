using System;

namespace FreeFlow.Administration
{
	/// <summary>
	/// Base of every object that reads from or writes to the database of a <see cref="Server" />.
	/// </summary>
	public abstract class DatabaseAware
	{
		private Server server;

		protected DatabaseAware(Server server)
		{
			this.server = server;
		}

		/// <summary>
		/// The server the object was read from.
		/// </summary>
		public Server Server
		{
			get { return server; }
		}

		/// <summary>
		/// Makes a value safe to splice into an SQL string literal by doubling its single quotes.
		/// </summary>
		public static string SqlEscape(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}
	}

	#region Interfaces
	/// <summary>
	/// An object that can be re-read from the database.
	/// </summary>
	public interface IRefreshable
	{
		void Refresh();
	}

	/// <summary>
	/// An object that can be deleted from the database.
	/// </summary>
	public interface IDeletable
	{
		void Delete();
	}

	/// <summary>
	/// An object whose changes are written to the database by ApplyChanges.
	/// </summary>
	public interface IUpdatable
	{
		void ApplyChanges();
	}

	/// <summary>
	/// A list whose entries can all be deleted at once.
	/// </summary>
	public interface IClearable
	{
		void Clear();
	}
	#endregion

	#region Enumerations
	/// <summary>
	/// The schema version of the engine's database, in order: a later version has every feature
	/// of the earlier ones.
	/// </summary>
	public enum SchemaVersion
	{
		Version65,
		Version66,
		Version70,
		Version701,
		Version75,
		Version76
	}

	/// <summary>
	/// The kind of database server holding the engine's database.
	/// </summary>
	public enum DatabaseType
	{
		SqlServer,
		Oracle,
		FreeFlowDB,
		Unknown
	}
	#endregion

	/// <summary>
	/// Carries the SQL of the <see cref="Server.SqlExecuting" /> and <see cref="Server.SqlExecuted" /> events.
	/// </summary>
	public class SqlExecutingEventArgs : EventArgs
	{
		private string sql;

		public SqlExecutingEventArgs(string sql)
		{
			this.sql = sql;
		}

		public string Sql
		{
			get { return sql; }
		}
	}
}
