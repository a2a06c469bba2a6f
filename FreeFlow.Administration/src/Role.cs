/*
 * Represents one role, lazily loading and caching the users assigned to it from eAssignment and
 * the procedures it covers from eRole. GrantToUser and RevokeFromUser edit only the cached user
 * list; ApplyChanges writes that list back by deleting every assignment row for the role and
 * inserting one row per cached user inside a single transaction. Refresh clears both caches and
 * the preloaded count, so the next read queries the database again.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
    public class Role : DatabaseAware, IUpdatable, IRefreshable
    {
        private string name;
        private List<string> users;
        private List<string> procedures;
        private int procedureCount;
        internal Role(Server server, IDataReader reader) : base(server)
        {
            name = reader["eRoleName"].ToString();
            // The COUNT column is kept as a procedure count that ProcedureCount can return without
            // running a query while the procedure list is still unloaded.
            procedureCount = Convert.ToInt32(reader["COUNT"]);
        }

        public string Name
        {
            get { return name; }
        }
        
        private void ReadUsers()
        {
            // A null list means the users have not been loaded yet; once loaded, the list is
            // reused until Refresh, so later changes made directly in the database are not seen.
            if ( users == null )
            {
                users = new List<string>();
                using (IDataReader reader = Server.ExecuteReader("SELECT eUserName FROM eAssignment WHERE eRoleName = '" + DatabaseAware.SqlEscape(name) + "'"))
                {
                    while ( reader.Read() )
                        users.Add(reader["eUserName"].ToString());
                }
            }
        }
        
        public bool IsHeldBy(string userName)
        {
            ReadUsers();
            return users.Contains(userName);
        }
        public void GrantToUser(string userName)
        {
            ReadUsers();
            // Skipping users already present keeps the list free of duplicates, so ApplyChanges
            // inserts at most one row per user.
            if ( ! users.Contains(userName) )
                users.Add(userName);
        }

        public void RevokeFromUser(string userName)
        {
            ReadUsers();
            users.Remove(userName);
        }
        
        public void ApplyChanges()
        {
            // Loading first means that calling ApplyChanges without any edits rewrites the stored
            // assignments unchanged rather than deleting them.
            ReadUsers();
            using (IDbTransaction transaction = Server.BeginTransaction())
            {
                // If any statement throws, Commit is never reached and the transaction is disposed
                // uncommitted.
                Server.ExecuteNonQuery(transaction, "DELETE FROM eAssignment WHERE eRoleName = '" + DatabaseAware.SqlEscape(name) + "'");
                for (int i=0; i<users.Count; ++i)
                    Server.ExecuteNonQuery(transaction, "INSERT INTO eAssignment (eRoleName, eUserName, eFolderID) VALUES ('" + DatabaseAware.SqlEscape(name) + "', '" + DatabaseAware.SqlEscape(users[i].ToString()) + "', ' ')");
                transaction.Commit();
            }
        }

        private void ReadProcedures()
        {
            if ( procedures == null )
            {
                procedures = new List<string>();
                using (IDataReader reader = Server.ExecuteReader("SELECT eProcedureName FROM eRole WHERE eRoleName = '" + DatabaseAware.SqlEscape(name) + "'"))
                {
                    while ( reader.Read() )
                        procedures.Add(reader["eProcedureName"].ToString());
                }
            }
        }
        
        public int ProcedureCount
        {
            get {
                // For example, a role read with COUNT 3 returns 3 here without a query; after
                // Refresh the count is 0, so the list is read and its size is returned.
                if ( procedures == null && procedureCount > 0 )
                    return procedureCount;
                ReadProcedures();
                return procedures.Count;
            }
        }
        
        public string Procedure(int index)
        {
            ReadProcedures();
            // An index outside the list returns null instead of throwing.
            if ( index >= 0 && index < procedures.Count )
                return procedures[index];
            return null;
        }
        public int HeldByUsersCount
        {
            get {
                ReadUsers();
                return users.Count;
            }
        }

        public void Refresh()
        {
            // Clearing the user list also discards any grants or revokes that have not yet been
            // saved with ApplyChanges.
            users = null;
            procedures = null;
            procedureCount = 0;
        }
    }
}
