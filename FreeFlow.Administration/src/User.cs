using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region UserCollection
	/// <summary>
	/// The users of the server (eUser), ordered by name. Read when created and again by Refresh.
	/// </summary>
	public class UserCollection : List<User>, IRefreshable
	{
		private Server server;

		internal UserCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eUser ORDER BY eUserName"))
			{
				while (reader.Read())
					Add(new User(server, reader));
			}
		}

		/// <summary>
		/// Adds a user with the given name, no password and no roles, and returns it.
		/// </summary>
		public User Add(string userName)
		{
			server.ExecuteNonQuery(null, "INSERT INTO eUser (eUserName, ePassword) VALUES (?, '')", userName);
			User user;
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eUser WHERE eUserName = ?", userName))
			{
				reader.Read();
				user = new User(server, reader);
			}
			Add(user);
			return user;
		}
	}
	#endregion

	#region UserAttributeCollection
	/// <summary>
	/// A user's attributes (eAttribute). Add stores the new attribute; removing one through
	/// IList.RemoveAt (as a grid deletes) deletes it from the database.
	/// </summary>
	public class UserAttributeCollection : List<UserAttribute>, IList
	{
		internal UserAttributeCollection(Server server, string userName)
		{
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eAttribute WHERE eUserName = ? ORDER BY eAttribute", userName))
			{
				while (reader.Read())
					base.Add(new UserAttribute(server, reader));
			}
		}

		public new void Add(UserAttribute attribute)
		{
			attribute.ApplyChanges();
			base.Add(attribute);
		}

		void IList.RemoveAt(int index)
		{
			this[index].Delete();
			RemoveAt(index);
		}
	}
	#endregion

	#region User
	/// <summary>
	/// A user of the engine (a row of eUser). Changes to the details and roles are kept on the
	/// object until ApplyChanges; passwords are written at once.
	/// </summary>
	public class User : DatabaseAware, IUpdatable, IRefreshable, IDeletable
	{
		private const string passwordCharacters = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		private static Random random = new Random();

		private string storedName;
		private string name;
		private string emailAddress;
		private string distinguishedName;
		private string directoryTree;
		private string reportsTo;
		private bool deliverAlertsByEmail;
		private bool hasBlankPassword;

		private List<string> roles;
		private List<HistoryItem> history;
		private AlertCollection watchList;
		private AlertCollection toDoList;
		private UserAttributeCollection attributes;
		private DesignerLog designerLog;

		#region Constructors
		internal User(Server server, IDataReader reader) : base(server)
		{
			Read(reader);
		}

		private void Read(IDataReader reader)
		{
			name = reader["eUserName"].ToString();
			storedName = name;
			emailAddress = reader["eEmailAddress"].ToString();
			distinguishedName = reader["eDistinguishedName"].ToString();
			directoryTree = reader["eDirectoryTree"].ToString();
			reportsTo = reader["eReportsTo"].ToString();
			deliverAlertsByEmail = Convert.ToBoolean(reader["eDeliverAlertsByEmail"]);
			hasBlankPassword = reader["ePassword"].ToString().Length == 0;
		}
		#endregion

		#region Properties
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string EmailAddress
		{
			get { return emailAddress; }
			set { emailAddress = value; }
		}

		public string DistinguishedName
		{
			get { return distinguishedName; }
			set { distinguishedName = value; }
		}

		public string DirectoryTree
		{
			get { return directoryTree; }
			set { directoryTree = value; }
		}

		/// <summary>
		/// The name of the user this one reports to, empty for nobody.
		/// </summary>
		public string ReportsTo
		{
			get { return reportsTo; }
			set { reportsTo = value; }
		}

		public bool DeliverAlertsByEmail
		{
			get { return deliverAlertsByEmail; }
			set { deliverAlertsByEmail = value; }
		}

		public bool HasBlankPassword
		{
			get { return hasBlankPassword; }
		}

		/// <summary>
		/// The folder events this user took part in (eHistory), oldest first.
		/// </summary>
		public List<HistoryItem> History
		{
			get
			{
				if (history == null)
				{
					history = new List<HistoryItem>();
					using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eHistory WHERE eUserName = ? ORDER BY eEventTime", storedName))
					{
						while (reader.Read())
							history.Add(new HistoryItem(reader));
					}
				}
				return history;
			}
		}

		public AlertCollection WatchList
		{
			get
			{
				if (watchList == null)
					watchList = new AlertCollection(Server, AlertType.Watch, storedName, null);
				return watchList;
			}
		}

		public AlertCollection ToDoList
		{
			get
			{
				if (toDoList == null)
					toDoList = new AlertCollection(Server, AlertType.ToDo, storedName, null);
				return toDoList;
			}
		}

		public UserAttributeCollection Attributes
		{
			get
			{
				if (attributes == null)
					attributes = new UserAttributeCollection(Server, storedName);
				return attributes;
			}
		}

		public DesignerLog DesignerLog
		{
			get
			{
				if (designerLog == null)
					designerLog = new DesignerLog(Server, this);
				return designerLog;
			}
		}
		#endregion

		#region Roles
		private void ReadRoles()
		{
			if (roles == null)
			{
				roles = new List<string>();
				using (IDataReader reader = Server.ExecuteReader("SELECT eRoleName FROM eAssignment WHERE eUserName = ?", storedName))
				{
					while (reader.Read())
						roles.Add(reader["eRoleName"].ToString());
				}
			}
		}

		public bool HasRole(string roleName)
		{
			ReadRoles();
			return roles.Contains(roleName);
		}

		public void GrantRole(string roleName)
		{
			ReadRoles();
			if (!roles.Contains(roleName))
				roles.Add(roleName);
		}

		public void RevokeAllRoles()
		{
			ReadRoles();
			roles.Clear();
		}
		#endregion

		#region Passwords
		public void SetPassword(string password)
		{
			Server.ExecuteNonQuery(null, "UPDATE eUser SET ePassword = ? WHERE eUserName = ?", password, storedName);
			hasBlankPassword = string.IsNullOrEmpty(password);
		}

		/// <summary>
		/// Sets an eight-character password of letters and digits and returns it.
		/// </summary>
		public string SetRandomPassword()
		{
			char[] password = new char[8];
			lock (random)
			{
				for (int i = 0; i < password.Length; i++)
					password[i] = passwordCharacters[random.Next(passwordCharacters.Length)];
			}
			string result = new string(password);
			SetPassword(result);
			return result;
		}
		#endregion

		#region IUpdatable, IRefreshable, IDeletable
		/// <summary>
		/// Writes the details, moves the user's attributes, alerts and reports-to links to a new name,
		/// and replaces the user's role assignments, in one transaction.
		/// </summary>
		public void ApplyChanges()
		{
			ReadRoles();
			using (IDbTransaction transaction = Server.BeginTransaction())
			{
				Server.ExecuteNonQuery(transaction,
					"UPDATE eUser SET eUserName = ?, eEmailAddress = ?, eDistinguishedName = ?, eDirectoryTree = ?, eReportsTo = ?, eDeliverAlertsByEmail = ? WHERE eUserName = ?",
					name, emailAddress, distinguishedName, directoryTree, reportsTo, Convert.ToInt32(deliverAlertsByEmail), storedName);
				Server.ExecuteNonQuery(transaction, "UPDATE eUser SET eReportsTo = ? WHERE eReportsTo = ?", name, storedName);
				Server.ExecuteNonQuery(transaction, "UPDATE eAttribute SET eUserName = ? WHERE eUserName = ?", name, storedName);
				Server.ExecuteNonQuery(transaction, "UPDATE eAlert SET eUserName = ? WHERE eUserName = ?", name, storedName);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eAssignment WHERE eUserName = ?", storedName);
				foreach (string role in roles)
					Server.ExecuteNonQuery(transaction, "INSERT INTO eAssignment (eRoleName, eUserName, eFolderID) VALUES (?, ?, ' ')", role, name);
				transaction.Commit();
			}
			storedName = name;
		}

		/// <summary>
		/// Reads the user again and drops the cached lists.
		/// </summary>
		/// <exception cref="ItemDeletedException">The user is no longer in the database</exception>
		public void Refresh()
		{
			using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eUser WHERE eUserName = ?", storedName))
			{
				if (!reader.Read())
					throw new ItemDeletedException("The user " + storedName + " has been deleted");
				Read(reader);
			}
			roles = null;
			history = null;
			watchList = null;
			toDoList = null;
			attributes = null;
			designerLog = null;
		}

		/// <summary>
		/// Deletes the user with the user's role assignments and attributes.
		/// </summary>
		public void Delete()
		{
			using (IDbTransaction transaction = Server.BeginTransaction())
			{
				Server.ExecuteNonQuery(transaction, "DELETE FROM eAssignment WHERE eUserName = ?", storedName);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eAttribute WHERE eUserName = ?", storedName);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eUser WHERE eUserName = ?", storedName);
				transaction.Commit();
			}
		}
		#endregion
	}
	#endregion
}
