/*
 * Wraps one procedure row: the constructor copies its name and publish time, and each collection
 * property is built on first access, keyed by the procedure name, then cached. Refresh drops every
 * cached collection so the next access rebuilds it. Delete removes the procedure's rows from all
 * related tables in one transaction, map objects first and then direct table deletes, committing
 * only at the end.
 */
using System;
using System.Data;

namespace FreeFlow.Administration {

	/// <summary>
	/// Represents a procedure in a Formflo database.
	/// </summary>
	public class Procedure: DatabaseAware, IRefreshable, IDeletable {

		// Properties
		private string name;
		/// <summary>
		/// Each collection field below stays null until its property is first read, and returns to
		/// null after Refresh.
		/// </summary>
		private DateTime lastPublished;
		private FormCollection forms;
		private RoleCollection roles;
		private MapCollection maps;
		private ProcedureVersionCollection versions;
		private DesignerLog designerLog;
		private AttachmentCollection attachments;
		private ScriptCollection scripts;

		/// <summary>
		/// Creates a new Procedure object.
		/// </summary>
		/// <param name="server">
		/// The server to use.
		/// </param>
		/// <param name="reader">
		/// The database reader to use.
		/// </param>
		internal Procedure( Server server, IDataReader reader ):
			base( server ) {

			name = reader[ "eProcedureName" ].ToString();
			// The column value is cast directly, so it must hold a DateTime for construction to
			// succeed.
			lastPublished = ( DateTime ) reader[ "eLoadedTime" ];
		}

		/// <summary>
		/// The name of the procedure.
		/// </summary>
		public string Name {

			get { return name; }
		}

		/// <summary>
		/// The date and time when the procedure was last published.
		/// </summary>
		public DateTime LastPublished {

			get { return lastPublished; }
		}

		public FormCollection Forms {

			get {

				// Built once and reused, so repeated reads return the same collection until
				// Refresh clears it.
				if ( forms == null )
					forms = new FormCollection( Server, Name );

				return forms;
			}
		}

		public RoleCollection Roles {

			get {

				if ( roles == null )
					roles = new RoleCollection( Server, Name );

				return roles;
			}
		}

		public MapCollection Maps {

			get {

				if ( maps == null )
					maps = new MapCollection( Server, Name );

				return maps;
			}
		}

		public ProcedureVersionCollection Versions {

			get {

				if ( versions == null )
					versions = new ProcedureVersionCollection( Server, Name );

				return versions;
			}
		}

		public DesignerLog DesignerLog {

			get {

				if ( designerLog == null )
					designerLog = new DesignerLog( Server, this );

				return designerLog;
			}
		}

		public AttachmentCollection Attachments {

			get {

				if ( attachments == null )
					attachments = new AttachmentCollection(
						Server, AttachmentType.Procedure, name );

				return attachments;
			}
		}

		public ScriptCollection Scripts {

			get {

				if ( scripts == null )
					scripts = new ScriptCollection( Server, this );

				return scripts;
			}
		}

		/// <summary>
		/// This method refreshes all the collections of this object.
		/// </summary>
		public void Refresh() {

			// Clearing the fields is all Refresh does; no query runs until a property is read
			// again.
			forms = null;
			roles = null;
			maps = null;
			versions = null;
			designerLog = null;
			attachments = null;
			scripts = null;
		}

		/// <summary>
		/// This method deletes this procedure. Afterwards, the object becomes orphaned.
		/// </summary>
		public void Delete() {

			// Clears the caches so the following Maps read reflects the database now, not an
			// earlier snapshot.
			Refresh();

			// The count is taken once and the loop reads Maps by position from the same cached
			// collection.
			int mapCount = Maps.Count;
			// Doubling single quotes keeps the name inside the SQL string literals, so a'b becomes
			// a''b.
			string safeName = name.Replace( "'", "''" );

			// Every statement shares this transaction, and nothing is committed unless each one
			// completes and Commit is reached.
			using ( IDbTransaction trans = Server.BeginTransaction() ) {

				for ( int index = 0; index < mapCount; index++ )
					Maps[ index ].Delete( trans );

				// Removes assignments only for this procedure's roles, leaving 'everybody' and any
				// role name that also exists under another procedure. It must run before the eRole
				// delete because its subquery reads eRole.
				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eAssignment WHERE eRoleName IN " +
					"(SELECT eRoleName FROM eRole WHERE eProcedureName = '{0}' AND eRoleName <> 'everybody' AND eRoleName NOT IN " +
					"(SELECT e2.eRoleName FROM eRole e1, eRole e2 WHERE e1.eProcedureName <> '{0}' AND e1.eRoleName = e2.eRoleName))",
					safeName
				));

				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eMap WHERE eProcedureName = '{0}'",
					safeName
				));

				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eForm WHERE eProcedureName = '{0}'",
					safeName
				));

				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eField WHERE eProcedureName = '{0}'",
					safeName
				));

				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eRole WHERE eProcedureName = '{0}'",
					safeName
				));

				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eLog WHERE eProcedureName = '{0}'",
					safeName
				));

				// Attachment keys are matched by prefix: the literal 3, a tab, the procedure name,
				// a tab, then anything.
				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eAttachment WHERE eKey LIKE '3\t{0}\t%'",
					safeName
				));

				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eStart WHERE eProcedureName = '{0}'",
					safeName
				));

				Server.ExecuteNonQuery( trans, String.Format(
					"DELETE FROM eProcedure WHERE eProcedureName = '{0}'",
					safeName
				));

				// eProcedureLibrary rows are deleted only on schema Version70 or later.
				if ( Server.SchemaVersion >= SchemaVersion.Version70 ) {

					Server.ExecuteNonQuery( trans, String.Format(
						"DELETE FROM eProcedureLibrary WHERE eProcedureName = '{0}'",
						safeName
					));
				}

				// Reached only after all deletes succeed; the object keeps its name but its rows
				// are gone.
				trans.Commit();
			}
		}
	}
}
