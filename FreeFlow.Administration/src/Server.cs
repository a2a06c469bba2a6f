using System;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.Common;
using System.Text;

namespace FreeFlow.Administration
{
	/// <summary>
	/// This is the main object class for the FreeFlow system administration functions.
	/// It also provides connectivity to the database.
	/// </summary>
	public sealed class Server : IDisposable, IUpdatable, IRefreshable, IGetAttachment
	{

		/// <summary>
		/// Byte length of the prefix that SetAttachment puts before script data: the 38-character
		/// braced GUID stored as UTF-16, at 2 bytes per character, is 76 bytes.
		/// </summary>
		private const int guidLength = 76;

		private SchemaVersion schemaVersion;
		private IDbConnection connection;
		private string dsn;
		private string datasource;
		private int queryTimeout;

		/// <summary>
		/// Raised immediately before an SQL statement is executed.
		/// </summary>
		public event EventHandler<SqlExecutingEventArgs> SqlExecuting;

		/// <summary>
		/// Raised immediately after an SQL statement is executed.
		/// </summary>
		public event EventHandler<SqlExecutingEventArgs> SqlExecuted;
		
		
		private ProcedureCollection procedures;
		private LibraryCollection libraries;
		private UserCollection users;
		private RoleCollection roles;
		private MapCollection maps;
		private DesignerLog designerLog;
		private DesignerLog authenticationFailures;
		private ReportCollection reports;

		private string name;
		private DatabaseType databaseType;

		private int folderLockTimeout;
		private int sessionTimeout;
		private int keepAliveInterval;
		private string guestUserName;
		private string notificationFormula;
		private bool enableDeletionAlerts;
		private bool enableAlertGeneration;
		private string eventHandlerFunction;

		private SessionCollection sessions;
		private AttachmentCollection attachments;
		private AuthenticationScriptCollection authenticationScripts;

		private TableCollection tables;

		private WorkflowCollection workflows;
		private WorkflowInstanceCollection workflowInstances;


		/// <summary>
		/// Gets the schema version of the connected database, which determines what features of the database can be used
		/// </summary>
		public SchemaVersion SchemaVersion
		{
			get
			{
				return schemaVersion;
			}
		}


		/// <summary>
		/// Creates a new <see cref="Server" /> object.
		/// </summary>
		public Server()
		{
		}

		/// <summary>
		/// Disposes the server object, releasing all resources, and disconnecting from the database.
		/// </summary>
		public void Dispose()
		{
			// Does nothing if Connect was never called.
			if (connection != null)
				connection.Dispose();
		}


		/// <summary>
		/// Logs into the server using an ODBC connection.
		/// </summary>
		/// <param name="userName">Database user-name</param>
		/// <param name="password">Database password</param>
		/// <param name="dsn">ODBC Data-source-name</param>
		public void Connect(string userName, string password, string dsn)
		{
			// default is the older Odbc connection; a connection from an earlier call is released
			if (connection != null)
				connection.Dispose();
			connection = new OdbcConnection();

			// This produces an ODBC string such as "UID=u;PWD=p;DSN=d". The values are inserted
			// unescaped.
			string connectionString = string.Format("UID={0};PWD={1};DSN={2}", userName, password, dsn);
			InternalConnect(connectionString);

			// The cast is valid because connection was just created as an OdbcConnection.
			datasource = ((OdbcConnection)connection).DataSource;
			// Dsn is set only by this overload. Connecting through OLE DB leaves the previous
			// value in place.
			this.dsn = dsn;
		}

		/// <summary>
		/// Logs into the server using an OLEDB connection.
		/// </summary>
		/// <param name="connectionString">The database connection string.</param>
		public void Connect(string connectionString)
		{
			if (connection != null)
				connection.Dispose();
			this.connection = new OleDbConnection();
			InternalConnect(connectionString);
			datasource = ((OleDbConnection)connection).DataSource;
		}

		private void InternalConnect(string connectionString)
		{
			// ADO.NET allows ConnectionString to be set only while the connection is closed, so
			// the connection is closed first. When the string is unchanged, the existing
			// connection is kept.
			if (connection.ConnectionString != connectionString)
			{
				connection.Close();
				connection.ConnectionString = connectionString;
			}

			EnsureConnectionOpen();

			IDataReader reader;
			try
			{
				// Throws an exception if we're not connected to a valid metastorm database
				reader = ExecuteReader("SELECT * FROM eServer");
			}
			catch (DbException e)
			{
				throw new FreeFlowException("This database does not appear to be a valid Metastorm database", e);
			}

			try
			{
				reader.Read();

				// Version65 is the baseline. Each marker column below can only raise the version,
				// never lower it, so the result does not depend on the order of the columns. It
				// ends at the newest marker that is present.
				schemaVersion = SchemaVersion.Version65;

				DataTable schema = reader.GetSchemaTable();
				for (int i = 0; i < schema.Rows.Count; i++)
				{
					// This check stands apart from the else-if chain below. The other markers are
					// mutually exclusive per column, so each column name can match only one of
					// them.
					if (schema.Rows[i]["ColumnName"].ToString().ToUpper() == "EEVENTHANDLERFUNCTION")
					{
						if (schemaVersion < SchemaVersion.Version75)
							schemaVersion = SchemaVersion.Version75;
					}

					if (schema.Rows[i]["ColumnName"].ToString().ToUpper() == "EDELETEDELETIONALERTS")
					{
						if (schemaVersion < SchemaVersion.Version701)
							schemaVersion = SchemaVersion.Version701;
					}
					else if (schema.Rows[i]["ColumnName"].ToString().ToUpper() == "ENOTIFICATION")
					{
						if (schemaVersion < SchemaVersion.Version70)
							schemaVersion = SchemaVersion.Version70;
					}
					else if (schema.Rows[i]["ColumnName"].ToString().ToUpper() == "EKEEPALIVEINTERVAL")
					{
						if (schemaVersion < SchemaVersion.Version66)
							schemaVersion = SchemaVersion.Version66;
					}
				}
				name = reader["eServerName"].ToString();

				// Two spellings map to SqlServer. Any other value becomes Unknown, which makes
				// GetDate throw and WithNoLock return an empty string. The assert fires only in
				// debug builds.
				string dbtype = reader["eDatabaseType"].ToString();
				if (dbtype == "Oracle")
				{
					databaseType = DatabaseType.Oracle;
				}
				else if (dbtype == "Microsoft SQL Server" || dbtype == "MS SQL Server")
				{
					databaseType = DatabaseType.SqlServer;
				}
				else
				{
					Debug.Assert(false, "Unexpected database type - " + dbtype);
					databaseType = DatabaseType.Unknown;
				}

				// Convert.ToInt32 throws on a DBNull value, so these columns must hold values.
				folderLockTimeout = Convert.ToInt32(reader["eFolderLockTimeout"]);
				sessionTimeout = Convert.ToInt32(reader["eSessionTimeout"]);
				guestUserName = reader["eGuestUserName"].ToString();

				// Only the columns found for the detected version are read. Reading a missing
				// column by name would throw.
				if (schemaVersion >= SchemaVersion.Version66)
					keepAliveInterval = Convert.ToInt32(reader["eKeepAliveInterval"]);
				if (schemaVersion >= SchemaVersion.Version70)
					notificationFormula = reader["eNotification"].ToString();
				if (schemaVersion >= SchemaVersion.Version701)
				{
					// The column stores the inverse of the property, so 1 in eDeleteDeletionAlerts
					// means deletion alerts are disabled. ApplyChanges writes it back inverted in
					// the same way.
					enableDeletionAlerts = !Convert.ToBoolean(reader["eDeleteDeletionAlerts"]);
					enableAlertGeneration = Convert.ToBoolean(reader["eDoAlertGeneration"]);
				}
				if (schemaVersion >= SchemaVersion.Version75)
				{
					eventHandlerFunction = reader["eEventHandlerFunction"].ToString();
				}
			}
			finally
			{
				if (reader != null)
					reader.Dispose();
			}

			// Workflow is not enabled in schema v76 which is automatically upgraded even if you only have Metastorm Forms
			// So downgrade to 75 if there are no tables present.
			if (schemaVersion == SchemaVersion.Version75)
			{
				IDataReader testReader = null;
				try
				{
					testReader = ExecuteReader("SELECT * FROM eMSWorkflow");
					schemaVersion = SchemaVersion.Version76;
				}
				catch (DbException)
				{
				}
				finally
				{
					if (testReader != null)
						testReader.Dispose();
				}
			}
		}

		private void EnsureConnectionOpen()
		{
			if (connection.State != ConnectionState.Open)
				connection.Open();
		}

		/// <summary>
		/// Gets a value indicating whether the server is logged in.
		/// </summary>
		/// <value><c>true</c> if the database connection is open</value>
		public bool LoggedIn
		{
			get
			{
				return (connection != null) && (connection.State == ConnectionState.Open);
			}
		}

		/// <summary>
		/// Gets the name of the database that was connected to.
		/// </summary>
		public string Database
		{
			get
			{
				if (connection != null)
					return connection.Database;
				return "";
			}
		}

		/// <summary>
		/// Gets the data source name that was connected to.
		/// </summary>
		public string Dsn
		{
			get
			{
				return dsn;
			}
		}

		/// <summary>
		/// Gets the data source that was connected to.
		/// </summary>
		public string Datasource
		{
			get
			{
				return datasource;
			}
		}


		/// <summary>
		/// Gets or sets the query timeout in seconds.
		/// </summary>
		public int QueryTimeout
		{
			get
			{
				return this.queryTimeout;
			}
			set
			{
				this.queryTimeout = value;
			}
		}

		/// <summary>
		/// Executes an SQL statement that performs a query, and returns a data reader.
		/// </summary>
		/// <param name="sql">The SQL statement to execute</param>
		/// <returns>A new <see cref="IDataReader" /> object</returns>
		public IDataReader ExecuteReader(string sql)
		{
			return ExecuteReader(null, sql);
		}

		/// <summary>
		/// Executes an SQL statement that performs a query using a transaction, and returns a data reader.
		/// </summary>
		/// <param name="transaction">The <see cref="IDbTransaction" /> to use</param>
		/// <param name="sql">The SQL statement to execute</param>
		/// <returns>A new <see cref="IDataReader" /> object</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public IDataReader ExecuteReader(IDbTransaction transaction, string sql)
		{
			EnsureConnectionOpen();
			IDbCommand command = CreateCommand();
			command.Transaction = transaction;
			command.CommandText = sql;
			TriggerSqlExecutingEvent(sql);
			// The reader is owned by the caller, who must dispose it. SqlExecuted is raised once
			// the command returns, before any rows are read. If execution throws, SqlExecuted is
			// not raised.
			IDataReader reader = command.ExecuteReader();
			TriggerSqlExecutedEvent(sql);
			return reader;
		}

		/// <summary>
		/// Executes an SQL statement that performs a query, and returns a <see cref="DataTable" />.
		/// </summary>
		/// <param name="sql">The SQL statement to execute</param>
		/// <returns>A new <see cref="DataTable" /> object, or <c>null</c> if no tables were returned</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public DataTable ExecuteDataTable(string sql)
		{
			TriggerSqlExecutingEvent(sql);
			DataSet dataSet = new DataSet();
			IDbDataAdapter dataAdapter;
			if (connection is System.Data.OleDb.OleDbConnection)
			{
				dataAdapter = new OleDbDataAdapter(sql, (OleDbConnection)connection);
			}
			else
				dataAdapter = new OdbcDataAdapter(sql, (OdbcConnection)connection);
			dataAdapter.SelectCommand.CommandTimeout = queryTimeout;
			// Unlike the other Execute methods, this one does not call EnsureConnectionOpen. Fill
			// opens a closed connection itself and closes it again afterwards.
			dataAdapter.Fill(dataSet);
			TriggerSqlExecutedEvent(sql);
			// Only the first result table is returned. When the statement yields no result set,
			// the return value is null.
			if (dataSet.Tables.Count > 0)
				return dataSet.Tables[0];
			else
				return null;
		}

		/// <summary>
		/// Executes an SQL statement that returns a row count (such as an INSERT, UPDATE, or DELETE statement).
		/// </summary>
		/// <param name="sql">The SQL statement to execute</param>
		/// <returns>The number of rows affected</returns>
		public int ExecuteNonQuery(string sql)
		{
			return ExecuteNonQuery(null, sql);
		}

		/// <summary>
		/// Executes an SQL statement that returns a row count (such as an INSERT, UPDATE, or DELETE statement),
		/// within a transaction
		/// </summary>
		/// <param name="transaction">The <see cref="IDbTransaction" /> to use</param>
		/// <param name="sql">The SQL statement to execute</param>
		/// <returns>The number of rows affected</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public int ExecuteNonQuery(IDbTransaction transaction, string sql)
		{
			EnsureConnectionOpen();
			using (IDbCommand command = CreateCommand())
			{
				command.Transaction = transaction;
				command.CommandText = sql;
				TriggerSqlExecutingEvent(sql);
				int rows = command.ExecuteNonQuery();
				TriggerSqlExecutedEvent(sql);
				return rows;
			}
		}

		/// <summary>
		/// Executes an SQL statement that returns a single scalar value
		/// </summary>
		/// <param name="sql">The SQL statement to execute</param>
		/// <returns>The value of the first column, first row of the query result set</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public object ExecuteScalar(string sql)
		{
			return ExecuteScalar(null, sql);
		}

		/// <summary>
		/// Executes an SQL statement that returns a single scalar value
		/// </summary>
		/// <param name="transaction">The <see cref="IDbTransaction" /> to use</param>
		/// <param name="sql">The SQL statement to execute</param>
		/// <returns>The value of the first column, first row of the query result set</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public object ExecuteScalar(IDbTransaction transaction, string sql)
		{
			EnsureConnectionOpen();
			using (IDbCommand command = CreateCommand())
			{
				command.Transaction = transaction;
				command.CommandText = sql;
				TriggerSqlExecutingEvent(sql);
				object result = command.ExecuteScalar();
				TriggerSqlExecutedEvent(sql);
				return result;
			}
		}

		/// <summary>
		/// Executes a query whose positional '?' markers take the given values, and returns a data reader.
		/// </summary>
		public IDataReader ExecuteReader(string sql, params object[] values)
		{
			EnsureConnectionOpen();
			IDbCommand command = CreateCommand(null, sql, values);
			TriggerSqlExecutingEvent(sql);
			IDataReader reader = command.ExecuteReader();
			TriggerSqlExecutedEvent(sql);
			return reader;
		}

		/// <summary>
		/// Executes a statement whose positional '?' markers take the given values, and returns the number of rows affected.
		/// </summary>
		public int ExecuteNonQuery(IDbTransaction transaction, string sql, params object[] values)
		{
			EnsureConnectionOpen();
			using (IDbCommand command = CreateCommand(transaction, sql, values))
			{
				TriggerSqlExecutingEvent(sql);
				int rows = command.ExecuteNonQuery();
				TriggerSqlExecutedEvent(sql);
				return rows;
			}
		}

		/// <summary>
		/// Executes a query whose positional '?' markers take the given values, and returns the first column of the first row.
		/// </summary>
		public object ExecuteScalar(string sql, params object[] values)
		{
			EnsureConnectionOpen();
			using (IDbCommand command = CreateCommand(null, sql, values))
			{
				TriggerSqlExecutingEvent(sql);
				object result = command.ExecuteScalar();
				TriggerSqlExecutedEvent(sql);
				return result;
			}
		}

		private IDbCommand CreateCommand(IDbTransaction transaction, string sql, object[] values)
		{
			IDbCommand command = CreateCommand();
			command.Transaction = transaction;
			command.CommandText = sql;
			foreach (object value in values)
			{
				IDataParameter p = CreateParameter();
				p.Value = value;
				command.Parameters.Add(p);
			}
			return command;
		}

		/// <summary>
		/// Creates a new <see cref="IDbCommand" /> object
		/// </summary>
		/// <returns>A new <see cref="IDbCommand" /> object</returns>
		public IDbCommand CreateCommand()
		{
			IDbCommand command = connection.CreateCommand();
			// queryTimeout defaults to 0, and in ADO.NET a CommandTimeout of 0 means the command
			// waits with no limit.
			command.CommandTimeout = queryTimeout;
			return command;
		}

		/// <summary>
		/// Creates a new <see cref="IDataParameter" /> object
		/// </summary>
		/// <returns>A new <see cref="IDataParameter" /> object</returns>
		public IDataParameter CreateParameter()
		{
			// The parameter type must match the connection's provider. Otherwise adding it to a
			// command from CreateCommand fails.
			if (connection is System.Data.OleDb.OleDbConnection)
				return new OleDbParameter();
			else
				return new OdbcParameter();
		}

		/// <summary>
		/// Triggers the SqlExecuting event.
		/// </summary>
		/// <param name="sql">The SQL that is about to be executed.</param>
		private void TriggerSqlExecutingEvent(string sql)
		{
			if (this.SqlExecuting != null)
				this.SqlExecuting(this, new SqlExecutingEventArgs(sql));
		}

		/// <summary>
		/// Triggers the SqlExecuted event.
		/// </summary>
		/// <param name="sql">The SQL that has just been executed.</param>
		private void TriggerSqlExecutedEvent(string sql)
		{
			if (this.SqlExecuted != null)
				this.SqlExecuted(this, new SqlExecutingEventArgs(sql));
		}

		/// <summary>
		/// Starts a database transaction.
		/// </summary>
		/// <returns>A new <see cref="IDbTransaction" />.</returns>
		/// <exception cref="InvalidOperationException">Thrown if you try to begin a transaction when one is already in progress</exception>
		/// <exception cref="DbException">Other more specialised exceptions, if there is an issue connecting to the database</exception>
		public IDbTransaction BeginTransaction()
		{
			EnsureConnectionOpen();
			return connection.BeginTransaction();
		}

		/// <summary>
		/// Gets the collection of <see cref="Procedure" />s associated with the database.
		/// </summary>
		public ProcedureCollection Procedures
		{
			get
			{
				// Created on first access and kept until Refresh. The same lazy pattern is used by
				// the other collection properties.
				if (this.procedures == null)
					this.procedures = new ProcedureCollection(this);
				return this.procedures;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="Library" />s associated with the database.
		/// </summary>
		public LibraryCollection Libraries
		{
			get
			{
				if (this.libraries == null)
					this.libraries = new LibraryCollection(this);
				return this.libraries;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="User" />s associated with the database.
		/// </summary>
		public UserCollection Users
		{
			get
			{
				if (this.users == null)
					this.users = new UserCollection(this);
				return this.users;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="Role" />s associated with the database.
		/// </summary>
		public RoleCollection Roles
		{
			get
			{
				if (this.roles == null)
					this.roles = new RoleCollection(this);
				return this.roles;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="Map" />s associated with the database.
		/// </summary>
		public MapCollection Maps
		{
			get
			{
				if (this.maps == null)
					this.maps = new MapCollection(this);
				return this.maps;
			}
		}

		/// <summary>
		/// Saves the latest copies of all procedures and libraries to disk in the specified folder.
		/// </summary>
		/// <param name="folderName">The name of a folder to save the files in.</param>
		public void RetrieveLatestProcedures(string folderName)
		{
			int i;
			Version version;
			string fileName;
			for (i = 0; i < this.Procedures.Count; i++)
			{
				version = this.Procedures[i].Versions.LatestVersion;
				// File names are Name plus "." plus the version type. Libraries are written after
				// procedures, so a library with the same name and type overwrites the procedure's
				// file.
				fileName = Path.Combine(folderName, this.Procedures[i].Name + "." + version.Type);
				version.SaveToFile(fileName);
			}
			for (i = 0; i < this.Libraries.Count; i++)
			{
				version = this.Libraries[i].Versions.LatestVersion;
				fileName = Path.Combine(folderName, this.Libraries[i].Name + "." + version.Type);
				version.SaveToFile(fileName);
			}
		}

		/// <summary>
		/// Gets a <see cref="DesignerLog" /> object
		/// </summary>
		public DesignerLog DesignerLog
		{
			get
			{
				if (this.designerLog == null)
					this.designerLog = new DesignerLog(this, DesignerLogSources.DesignerPublishing | DesignerLogSources.EngineError);
				return this.designerLog;
			}
		}

		/// <summary>
		/// Gets an alternate instance of the designer log, showing the authentication failure attempts
		/// </summary>
		public DesignerLog AuthenticationFailures
		{
			get
			{
				if (authenticationFailures == null)
					authenticationFailures = new DesignerLog(this, DesignerLogSources.AuthenticationFailure);
				return authenticationFailures;
			}
		}

		/// <summary>
		/// Gets a <see cref="ReportCollection" /> object
		/// </summary>
		public ReportCollection Reports
		{
			get
			{
				if (this.reports == null)
					this.reports = new ReportCollection(this);
				return this.reports;
			}
		}

		/// <summary>
		/// Makes permanent any changes that have been applied to the object.
		/// </summary>
		public void ApplyChanges()
		{
			// There is no WHERE clause, so every row of eServer receives these values.
			string sql = "UPDATE eServer SET eServerName = '{0}', eFolderLockTimeout = {1}, eSessionTimeout = {2}, eGuestUserName = '{3}'";
			sql = string.Format(sql, DatabaseAware.SqlEscape(this.name), DatabaseAware.SqlEscape(this.folderLockTimeout.ToString()), DatabaseAware.SqlEscape(this.sessionTimeout.ToString()), DatabaseAware.SqlEscape(this.guestUserName));
			// Each optional column is written only when the detected schema has it, matching the
			// reads in InternalConnect. Writing a column the schema lacks would fail the UPDATE.
			if (schemaVersion >= SchemaVersion.Version66)
				sql += string.Format(", eKeepAliveInterval = {0}", this.keepAliveInterval);
			if (schemaVersion >= SchemaVersion.Version70)
				sql += string.Format(", eNotification = '{0}'", DatabaseAware.SqlEscape(this.notificationFormula));
			if (schemaVersion >= SchemaVersion.Version701)
			{
				// The boolean is inverted again to match the eDeleteDeletionAlerts column, and
				// both flags are written as 0 or 1.
				sql += string.Format(", eDeleteDeletionAlerts = {0}, eDoAlertGeneration = {1}", Convert.ToInt32(!enableDeletionAlerts), Convert.ToInt32(enableAlertGeneration));
			}
			if (schemaVersion >= SchemaVersion.Version75)
			{
				sql += string.Format(", eEventHandlerFunction='{0}'", DatabaseAware.SqlEscape(eventHandlerFunction));
			}
			ExecuteNonQuery(sql);
		}

		/// <summary>
		/// The name of the database server
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// The type of database that we have connected to.
		/// </summary>
		public DatabaseType DatabaseType
		{
			get
			{
				return databaseType;
			}
		}

		/// <summary>
		/// Gets or sets the number of minutes before a folder locks time out.
		/// </summary>
		public int FolderLockTimeout
		{
			get
			{
				return this.folderLockTimeout;
			}
			set
			{
				this.folderLockTimeout = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of minutes before a user session times out.
		/// </summary>
		public int SessionTimeout
		{
			get
			{
				return sessionTimeout;
			}
			set
			{
				sessionTimeout = value;
			}
		}

		/// <summary>
		/// Gets or sets the interval in minutes betweeen pings to the database to keep a user's session alive.
		/// </summary>
		public int KeepAliveInterval
		{
			get
			{
				return keepAliveInterval;
			}
			set
			{
				keepAliveInterval = value;
			}
		}

		/// <summary>
		/// Gets or sets the username that will be used for guest logins.
		/// </summary>
		public string GuestUserName
		{
			get
			{
				return guestUserName;
			}
			set
			{
				guestUserName = value;
			}
		}

		/// <summary>
		/// Gets or sets the notification formula on the server
		/// </summary>
		public string NotificationFormula
		{
			get
			{
				return notificationFormula;
			}
			set
			{
				notificationFormula = value;
			}
		}

		/// <summary>
		/// Gets or sets whether deletion alerts are enabled or not
		/// </summary>
		public bool EnableDeletionAlerts
		{
			get
			{
				return enableDeletionAlerts;
			}
			set
			{
				enableDeletionAlerts = value;
			}
		}

		/// <summary>
		/// Gets or sets whether automatic alert generation is enabled
		/// </summary>
		public bool EnableAlertGeneration
		{
			get
			{
				return enableAlertGeneration;
			}
			set
			{
				enableAlertGeneration = value;
			}
		}

		/// <summary>
		/// Gets or sets the event handler function key
		/// </summary>
		public string EventHandlerFunction
		{
			get
			{
				return eventHandlerFunction;
			}
			set
			{
				eventHandlerFunction = value;
			}
		}


		/// <summary>
		/// Retrieves the contents of an attachment from the database.
		/// </summary>
		/// <param name="type">The type of the attachment</param>
		/// <param name="file">The file name of the attachment (used internally by metastorm)</param>
		/// <param name="owner">The owner of the attachment (used internally by metastorm)</param>
		/// <returns>A byte array containing the attachment data, or <c>null</c> if the file was not found</returns>
		public byte[] GetAttachment(AttachmentType type, string file, string owner)
		{
			using (IDataReader reader = ExecuteReader(string.Format("SELECT eContents FROM eAttachment WHERE eKey = '{0}\t{1}\t{2}'", (int)type, DatabaseAware.SqlEscape(owner), DatabaseAware.SqlEscape(file))))
			{
				if (reader.Read())
				{
					if (type == AttachmentType.Jscript)
					{
						// Need to strip off the guid at the start, and the null at the end (remove 1 in old script files)
						byte[] buff = (byte[])reader[0];
						byte[] data;
						// A zero in the second-to-last byte means the data ends in a UTF-16 null
						// character (2 bytes), which is dropped along with the prefix. For
						// example, 86 stored bytes (76 prefix, 8 text, 2 null) leave 8 bytes,
						// which are 4 Base64 characters. Without the null, only the prefix is
						// removed.
						if (buff[buff.Length - 2] == 0)
							data = new byte[buff.Length - guidLength - 2];
						else
							data = new byte[buff.Length - guidLength];

						Array.Copy(buff, guidLength, data, 0, data.Length);
						// The remaining bytes are Base64 text in UTF-16, so they are decoded to a
						// string first and then to the original bytes.
						string base64 = System.Text.Encoding.Unicode.GetString(data);
						return Convert.FromBase64String(base64);
					}
					else
						return (byte[])reader[0];
				}
			}
			return null;
		}


		/// <summary>
		/// Saves an attachment to the database.
		/// </summary>
		/// <param name="type">The type of the attachment</param>
		/// <param name="file">The file name of the attachment (used internally by metastorm)</param>
		/// <param name="owner">The owner of the attachment (used internally by metastorm)</param>
		/// <param name="data">The attachment data</param>
		public void SetAttachment(AttachmentType type, string file, string owner, byte[] data)
		{
			if (type == AttachmentType.Jscript)
			{
				// Need to base 64 encode, and tag with a GUID
				string result = "{501F235F-75F0-4964-9A79-AE6350BB918C}" + Convert.ToBase64String(data);
				data = Encoding.Unicode.GetBytes(result);
			}
			// The delete and insert share one transaction, so an attachment is replaced as a
			// whole. If the insert throws, the transaction is disposed without Commit and the
			// delete is rolled back.
			using (IDbTransaction trans = BeginTransaction())
			{
				// The key is the numeric type, owner and file joined by tabs. GetAttachment and
				// DeleteAttachment build the same form and must stay in step with this one.
				ExecuteNonQuery(trans, string.Format("DELETE FROM eAttachment WHERE eKey='{0}\t{1}\t{2}'", (int)type, DatabaseAware.SqlEscape(owner), DatabaseAware.SqlEscape(file)));
				using (IDbCommand command = CreateCommand())
				{
					command.Transaction = trans;
					// eSize is the length after any Jscript encoding, so it counts stored bytes rather
					// than the caller's original bytes. The contents go through a positional '?'
					// parameter, which both OLE DB and ODBC accept.
					command.CommandText = string.Format("INSERT INTO eAttachment (eKey, eContents, eSize) VALUES ('{0}\t{1}\t{2}', ?, {3})", (int)type, DatabaseAware.SqlEscape(owner), DatabaseAware.SqlEscape(file), data.Length);
					IDataParameter p = CreateParameter();
					p.Value = data;
					p.DbType = DbType.Binary;
					p.Direction = ParameterDirection.Input;
					command.Parameters.Add(p);
					command.ExecuteNonQuery();
				}
				trans.Commit();
			}
		}


		/// <summary>
		/// Deletes the spesified attachment from the database
		/// </summary>
		/// <param name="type">The type of the attachment</param>
		/// <param name="file">The file name of the attachment (used internally by metastorm)</param>
		/// <param name="owner">The owner of the attachment (used internally by metastorm)</param>
		public void DeleteAttachment(AttachmentType type, string file, string owner)
		{
			ExecuteNonQuery(string.Format("DELETE FROM eAttachment WHERE eKey='{0}\t{1}\t{2}'", (int)type, DatabaseAware.SqlEscape(owner), DatabaseAware.SqlEscape(file)));
		}


		/// <summary>
		/// Saves an attachment in the database to a file
		/// </summary>
		/// <param name="type">The type of the attachment</param>
		/// <param name="file">The file name of the attachment (used internally by metastorm)</param>
		/// <param name="owner">The owner of the attachment (used internally by metastorm)</param>
		/// <param name="fileName">The name of the file to save to</param>
		/// <exception cref="IOException">Thrown if there is an error writing to the file</exception>
		/// <exception cref="FreeFlowException">Thrown if the stored attachment is null</exception>
		public void SaveAttachmentToFile(AttachmentType type, string file, string owner, string fileName)
		{
			byte[] data = GetAttachment(type, file, owner);
			// GetAttachment returns null when no row matches the key.
			if (data == null)
				throw new FreeFlowException("Attachment has no data, it may have been deleted");
			// FileMode.Create truncates any existing file at this path.
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
			{
				stream.Write(data, 0, data.Length);
			}
		}


		/// <summary>
		/// Gets the collection of <see cref="Session" />s associated with the database.
		/// </summary>
		public SessionCollection Sessions
		{
			get
			{
				if (this.sessions == null)
					this.sessions = new SessionCollection(this);
				return this.sessions;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="AttachmentCollection" />s associated with the database.
		/// </summary>
		public AttachmentCollection Attachments
		{
			get
			{
				if (this.attachments == null)
					this.attachments = new AttachmentCollection(this, AttachmentType.FileAttachment);
				return this.attachments;
			}
		}

		/// <summary>
		/// Deletes Erroneous alerts with the deletion type ~ which are older than a given number of days.
		/// </summary>
		/// <param name="olderThanDays">The number of days old</param>
		/// <returns>The number of rows affected</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public int DeleteDeletionAlerts(int olderThanDays)
		{
			// GetDate is spliced into the format string before the day count is filled in.
			// Subtracting a number from the current date works in days on both SQL Server and
			// Oracle: with 7, the condition is eAlertTime < GETDATE() - 7.
			return ExecuteNonQuery(string.Format("DELETE FROM eAlert WHERE eAlertType= '~' AND eAlertTime < " + this.GetDate + " - {0}", olderThanDays));
		}

		/// <summary>
		/// Deletes alerts without a folder number.
		/// </summary>
		/// <returns>The number of rows affected</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public int DeleteAlertsWithoutFolder()
		{
			return ExecuteNonQuery("DELETE FROM eAlert WHERE eFolderID NOT IN (SELECT eFolderID FROM eFolder)");
		}

		/// <summary>
		/// Deletes events without a folder number.
		/// </summary>
		/// <returns>The number of rows affected</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public int DeleteEventsWithoutFolder()
		{
			return ExecuteNonQuery("DELETE FROM eEvent WHERE eFolderID NOT IN (SELECT eFolderID FROM eFolder)");
		}

		/// <summary>
		/// Copies the procedure names to the field group names, for maps that have a blank form.
		/// </summary>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public void UpdateBlankFormsGroups()
		{
			ExecuteNonQuery("UPDATE eStart SET eGroupName=eProcedureName WHERE eGroupName = 'Forms' ");
		}

		/// <summary>
		/// Gets the specified folder, or <c>null</c> if it does not exist.
		/// </summary>
		public Folder GetFolder(string folderId)
		{
			Folder result = null;
			if (FolderExists(folderId))
				result = new Folder(this, folderId);
			return result;
		}


		/// <summary>
		/// Determines whether a specified folder exists in the database. 
		/// </summary>
		/// <param name="folderId">Specifies the folder ID to test.</param>
		/// <returns><b>True</b> if the specified folder ID exists, <b>False</b> if not.</returns>
		public bool FolderExists(string folderId)
		{
			using (IDataReader folderExists = this.ExecuteReader(string.Format("SELECT * FROM eFolder WHERE eFolderID = '{0}'", DatabaseAware.SqlEscape(folderId))))
			{
				return folderExists.Read();
			}
		}


		/// <summary>
		/// Purges stages on all maps
		/// </summary>
		/// <returns>The number of stages that have been purged</returns>
		/// <exception cref="DbException">An error occurred in the execution of the SQL</exception>
		public int PurgeStages()
		{
			int count = 0;
			for (int i = 0; i < this.Maps.Count; i++)
			{
				// Each map purges its own stages. The total is the sum of the counts the maps
				// report.
				count += this.Maps[i].PurgeStages();
			}
			return count;
		}


		/// <summary>
		/// Gets the current number of raisedflags waiting to be committed - will always return 0 for earlier database servers
		/// </summary>
		public int RaisedFlagsPending
		{
			get
			{
				// eRaisedFlag is queried only from Version66 onward. Older schemas report 0
				// without touching the database.
				if (this.SchemaVersion >= SchemaVersion.Version66)
					return Convert.ToInt32(this.ExecuteScalar("SELECT COUNT(*) FROM eRaisedFlag"));
				else
					return 0;
			}
		}

		/// <summary>
		/// Holds the collection of <see cref="AuthenticationScript" />s defined on the designer database
		/// </summary>
		public AuthenticationScriptCollection AuthenticationScripts
		{
			get
			{
				if (authenticationScripts == null)
					this.authenticationScripts = new AuthenticationScriptCollection(this);
				return this.authenticationScripts;
			}
		}


		/// <summary>
		/// Gets the collection of <see cref="Table" />s associated with the database.
		/// </summary>
		public TableCollection Tables
		{
			get
			{
				if (tables == null)
					tables = new TableCollection(this);
				return tables;
			}
		}


		/// <summary>
		/// Gets the collection of <see cref="Workflow" />s associated with the database.
		/// </summary>
		public WorkflowCollection Workflows
		{
			get
			{
				if (workflows == null)
					workflows = new WorkflowCollection(this);
				return workflows;
			}
		}

		/// <summary>
		/// Holds the collection of <see cref="WorkflowInstance" />s on the Server
		/// </summary>
		public WorkflowInstanceCollection WorkflowInstances
		{
			get
			{
				if (workflowInstances == null)
					workflowInstances = new WorkflowInstanceCollection(this);
				return workflowInstances;
			}
		}


		#region Database Aware overloads
		/// <summary>
		/// This returns an empty string for Oracle and Unknown, so callers can splice it into SQL
		/// without checking the database type.
		/// </summary>
		internal string WithNoLock
		{
			get
			{
				switch (databaseType)
				{
					case DatabaseType.SqlServer:
						return "WITH (NOLOCK)";
				}
				return "";
			}
		}

		/// <summary>
		/// Only SqlServer and Oracle are supported here. Any SQL built with this property throws
		/// FreeFlowException when the database type is Unknown.
		/// </summary>
		internal string GetDate
		{
			get
			{
				switch (databaseType)
				{
					case DatabaseType.SqlServer:
						return "GETDATE()";
					case DatabaseType.Oracle:
						return "SYSDATE";
					default:
						throw new FreeFlowException("Unrecognised database - " + databaseType.ToString());
				}
			}
		}
		#endregion


		#region IRefreshable Members

		/// <summary>
		/// Resets all collections. When they are next accessed, they will be reloaded from the database.
		/// </summary>
		/// <remarks>
		/// Any individual objects that may have been resolved will remain but will not be refreshed. If you expect documents
		/// collections to be recreated after refreshing, call Refresh on them before calling server.Refresh().
		/// </remarks>
		public void Refresh()
		{
			// Clearing a field is enough to force a reload, because each collection property
			// re-creates its collection on the next access.
			procedures = null;
			libraries = null;
			users = null;
			roles = null;
			maps = null;
			designerLog = null;
			authenticationFailures = null;
			reports = null;
			sessions = null;
			attachments = null;
			authenticationScripts = null;
			tables = null;
			workflows = null;
			workflowInstances = null;
		}


		#endregion


		/// <summary>
		/// Searches for specified text in all procedures in the server
		/// </summary>
		/// <param name="text">The text to search for</param>
		/// <returns>A <see cref="DataTable" /> containing the search results</returns>
		public DataTable Search(string text)
		{
			string sql =
			    string.Format("SELECT eProcedureName AS \"Procedure\", '' AS Map, 'Field' AS \"Component Type\", eFormName + '\\' + eFieldName AS \"Component Name\", 'Options' AS Property, CONVERT(varchar(4000), eOptions) AS \"Formula\" " +
                              "FROM eField WHERE eOptions LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, '', 'Field', eFormName + '\\' + eFieldName, 'On Update', CONVERT(varchar(4000), eOnUpdate) " +
                              "FROM eField WHERE eOnUpdate LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, '', 'Field', eFormName + '\\' + eFieldName, 'Data Value', CONVERT(varchar(4000), eDataValue) " +
                              "FROM eField WHERE eDataValue LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, M.eMapName, 'Action', eActionName, 'On Commit', CONVERT(varchar(4000), eOnCommit) " +
                              "FROM eAction A, eMap M " +
                              "WHERE A.eMapName=M.eMapName AND eOnCommit LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, M.eMapName, 'Action', eActionName, 'On Invoke', CONVERT(varchar(4000), eOnInvoke) " +
                              "FROM eAction A, eMap M WHERE A.eMapName=M.eMapName AND eOnInvoke LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, '', 'Form', eFormName, 'On Load', CONVERT(varchar(4000), eOnLoad) " +
                              "FROM eForm WHERE eOnLoad LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, '', 'Form', eFormName, 'On Save', CONVERT(varchar(4000), eOnSave) " +
                              "FROM eForm WHERE eOnSave LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, M.eMapName, 'Stage', eStageName, 'On Entry', CONVERT(varchar(4000), eOnEntry) " +
                              "FROM eStage S, eMap M WHERE S.eMapName=M.eMapName AND eOnEntry LIKE '%{0}%' " +
                              "UNION " +
                              "SELECT eProcedureName, M.eMapName, 'Stage', eStageName, 'On Exit', CONVERT(varchar(4000), eOnExit) " +
                              "FROM eStage S, eMap M WHERE S.eMapName=M.eMapName AND eOnExit LIKE '%{0}%'", DatabaseAware.SqlEscape(text));

			return this.ExecuteDataTable(sql);
		}
	}
}
