using System;
using System.Data.Odbc;
using System.IO;
using FreeFlow.Administration;
using Xunit;

// WinForms under Mono keeps one message loop for every window, so tests that show windows run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FreeFlow.Tests
{
	/// <summary>
	/// The database stand-in (stubs/database, started by test.sh, which exports ODBCSYSINI and
	/// ODBCINI) with tests/data/seed.sql loaded. Tests that change data call Reseed first.
	/// </summary>
	public class DatabaseFixture
	{
		public const string Dsn = "FreeFlow";
		public const string User = "freeflow";
		public const string Password = "freeflow";

		public DatabaseFixture()
		{
			Reseed();
		}

		/// <summary>Puts every table back to the state seed.sql describes.</summary>
		public void Reseed()
		{
			string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.sql"));
			using (OdbcConnection connection = new OdbcConnection(string.Format("DSN={0};UID={1};PWD={2}", Dsn, User, Password)))
			{
				connection.Open();
				using (OdbcCommand command = new OdbcCommand(sql, connection))
					command.ExecuteNonQuery();
			}
		}

		/// <summary>A new Server connected to the stand-in through its own Connect; the caller disposes it.</summary>
		public Server Connect()
		{
			Server server = new Server();
			server.Connect(User, Password, Dsn);
			return server;
		}
	}

	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
	{
	}
}
