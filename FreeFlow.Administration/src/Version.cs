using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace FreeFlow.Administration
{
	#region VersionCollection
	/// <summary>
	/// The published versions of a procedure or a library, oldest first. A version is stored as
	/// a Procedure attachment owned by the procedure or library, its file named
	/// "number.file type". Removing one through IList.RemoveAt (as a grid deletes) deletes it
	/// from the database.
	/// </summary>
	public class VersionCollection : List<Version>, IList, IRefreshable
	{
		private Server server;
		private string name;
		private bool library;

		internal VersionCollection(Server server, string name, bool library)
		{
			this.server = server;
			this.name = name;
			this.library = library;
			Refresh();
		}

		/// <summary>
		/// The version with the highest number, or <c>null</c> when there is none.
		/// </summary>
		public Version LatestVersion
		{
			get
			{
				Version latest = null;
				foreach (Version version in this)
				{
					if (latest == null || version.VersionNumber > latest.VersionNumber)
						latest = version;
				}
				return latest;
			}
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eAttachment WHERE eKey LIKE ? AND eVersion IS NOT NULL ORDER BY eVersion",
				Version.KeyPrefix(name) + "%"))
			{
				while (reader.Read())
				{
					Version version = library ? new LibraryVersion(server, reader) : new Version(server, reader);
					// LIKE treats _ and % in the name as wildcards, so the owner is compared exactly.
					if (version.Name == name)
						Add(version);
				}
			}
		}

		void IList.RemoveAt(int index)
		{
			this[index].Delete();
			RemoveAt(index);
		}
	}

	/// <summary>
	/// The published versions of a procedure.
	/// </summary>
	public class ProcedureVersionCollection : VersionCollection
	{
		public ProcedureVersionCollection(Server server, string procedureName) : base(server, procedureName, false)
		{
		}
	}
	#endregion

	#region Version
	/// <summary>
	/// One published version of a procedure or library.
	/// </summary>
	public class Version : DatabaseAware, IDeletable
	{
		private string name;
		private string file;
		private int versionNumber;
		private DateTime publishedTime;
		private string owner;
		private string description;
		private string eworkVersion;
		private int size;

		internal Version(Server server, IDataReader reader) : base(server)
		{
			AttachmentType type;
			Attachment.ParseKey(reader["eKey"].ToString(), out type, out name, out file);
			versionNumber = Convert.ToInt32(reader["eVersion"]);
			publishedTime = Convert.ToDateTime(reader["eLoadedTime"]);
			owner = reader["eOwner"].ToString();
			description = reader["eDescription"].ToString();
			eworkVersion = reader["eEngineVersion"].ToString();
			if (reader["eSize"] != DBNull.Value)
				size = Convert.ToInt32(reader["eSize"]);
		}

		internal static string KeyPrefix(string name)
		{
			return (int)AttachmentType.Procedure + "\t" + name + "\t";
		}

		#region Properties
		/// <summary>
		/// The name of the procedure or library.
		/// </summary>
		public string Name { get { return name; } }
		public int VersionNumber { get { return versionNumber; } }
		/// <summary>
		/// The file type (extension, without the dot) of the published file.
		/// </summary>
		public string Type { get { return Path.GetExtension(file).TrimStart('.'); } }
		public DateTime PublishedTime { get { return publishedTime; } }
		/// <summary>
		/// The user who published the version.
		/// </summary>
		public string Owner { get { return owner; } }
		public string Description { get { return description; } }
		/// <summary>
		/// The version of the engine the version was published for.
		/// </summary>
		public string EworkVersion { get { return eworkVersion; } }
		public int Size { get { return size; } }
		#endregion

		/// <summary>
		/// Saves the published file to disk.
		/// </summary>
		public void SaveToFile(string fileName)
		{
			Server.SaveAttachmentToFile(AttachmentType.Procedure, file, name, fileName);
		}

		/// <summary>
		/// Deletes the version, and its links between procedure and library versions.
		/// </summary>
		public void Delete()
		{
			using (IDbTransaction trans = Server.BeginTransaction())
			{
				Delete(trans);
				trans.Commit();
			}
		}

		internal void Delete(IDbTransaction trans)
		{
			Server.ExecuteNonQuery(trans, "DELETE FROM eAttachment WHERE eKey = ?", KeyPrefix(name) + file);
			if (Server.SchemaVersion >= SchemaVersion.Version70)
			{
				string column = this is LibraryVersion ? "eLibrary" : "eProcedure";
				Server.ExecuteNonQuery(trans, "DELETE FROM eProcedureLibrary WHERE " + column + "Name = ? AND " + column + "Version = ?", name, versionNumber);
			}
		}
	}

	/// <summary>
	/// One published version of a library.
	/// </summary>
	public class LibraryVersion : Version
	{
		private List<Version> procedureVersions;

		internal LibraryVersion(Server server, IDataReader reader) : base(server, reader)
		{
		}

		/// <summary>
		/// The procedure versions that use this library version (eProcedureLibrary). Read on first use.
		/// </summary>
		public List<Version> ProcedureVersions
		{
			get
			{
				if (procedureVersions == null)
				{
					List<string> names = new List<string>();
					List<int> numbers = new List<int>();
					using (IDataReader reader = Server.ExecuteReader("SELECT eProcedureName, eProcedureVersion FROM eProcedureLibrary WHERE eLibraryName = ? AND eLibraryVersion = ? ORDER BY eProcedureName, eProcedureVersion", Name, VersionNumber))
					{
						while (reader.Read())
						{
							names.Add(reader["eProcedureName"].ToString());
							numbers.Add(Convert.ToInt32(reader["eProcedureVersion"]));
						}
					}
					procedureVersions = new List<Version>();
					for (int i = 0; i < names.Count; i++)
					{
						using (IDataReader reader = Server.ExecuteReader("SELECT * FROM eAttachment WHERE eKey LIKE ? AND eVersion = ?", KeyPrefix(names[i]) + "%", numbers[i]))
						{
							while (reader.Read())
							{
								Version version = new Version(Server, reader);
								if (version.Name == names[i])
									procedureVersions.Add(version);
							}
						}
					}
				}
				return procedureVersions;
			}
		}
	}
	#endregion
}
