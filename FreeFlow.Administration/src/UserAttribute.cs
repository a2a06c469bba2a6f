/*
 * Represents a single name/value attribute row for a user in eAttribute, either read from an
 * existing row or created new for a given user. ApplyChanges inserts a row when no stored key is
 * recorded; otherwise it updates the row matched by the user and the stored name and value. It
 * then records the current pair as the stored key, so a later call updates that row. Delete
 * matches on the current Name and Value rather than on the stored key.
 */
using System;
using System.Data;

namespace FreeFlow.Administration
{
    public class UserAttribute : DatabaseAware, IDeletable, IUpdatable
    {
        private string user;
        private string name;
        private string value;
        /// <summary>
        /// oldName and oldValue hold the stored row's key. They stay empty for an attribute made
        /// with the public constructor until ApplyChanges stores it; empty marks it as not yet stored.
        /// </summary>
        private string oldName = "";
        internal UserAttribute(Server server, IDataReader reader) : base(server)
        {
            user = reader["eUserName"].ToString();
            name = reader["eAttribute"].ToString();
            // Copying the loaded values marks the attribute as already stored, so ApplyChanges
            // issues an UPDATE instead of an INSERT.
            oldName = name;
            value = reader["eValue"].ToString();
            oldValue = value;
        }
        
        public UserAttribute(Server server, string user) : base(server)
        {
            this.user = user;
        }
        
        public string User {
            get { return user; }
        }
        
        public string Name {
            get { return name; }
            set { name = value; }
        }
        
        public string Value {
            get { return value; }
            set { this.value = value; }
        }
        
        public void Delete()
        {
            Server.ExecuteNonQuery("DELETE FROM eAttribute WHERE eUserName = '" + DatabaseAware.SqlEscape(user) + "' AND eAttribute='" + DatabaseAware.SqlEscape(name) + "' AND eValue='" + DatabaseAware.SqlEscape(value) + "'");
        }

        private string oldValue = "";
        public void ApplyChanges()
        {
            // A stored row whose attribute name and value are both empty also takes this branch.
            if ( String.IsNullOrEmpty(oldName) && String.IsNullOrEmpty(oldValue) )
            {
                Server.ExecuteNonQuery("INSERT INTO eAttribute (eUserName, eAttribute, eValue) VALUES ('" + DatabaseAware.SqlEscape(user) + "', '" + DatabaseAware.SqlEscape(name) + "', '" + DatabaseAware.SqlEscape(value) + "')");
            }
            else
            {
                // For example, loaded with Name "dept" and Value "A" and then given Value "B",
                // this updates the row where eAttribute is 'dept' and eValue is 'A'.
                Server.ExecuteNonQuery("UPDATE eAttribute SET eAttribute='" + DatabaseAware.SqlEscape(name) + "', eValue='" + DatabaseAware.SqlEscape(value) + "' WHERE eUserName = '" + DatabaseAware.SqlEscape(user) + "' AND eAttribute='" + DatabaseAware.SqlEscape(oldName) + "' AND eValue='" + DatabaseAware.SqlEscape(oldValue) + "'");
            }
            // Recording the new key lets a second ApplyChanges call update the row just written
            // instead of inserting another copy.
            oldName = name;
            oldValue = value;
        }
    }
}
