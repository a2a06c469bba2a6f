/*
 * Holds one published workflow version read from a database row, exposing its version, publish
 * time, type and assembly names and GUID, and can delete the definition rows that share its GUID.
 */
using System;
using System.Data;


namespace FreeFlow.Administration {
    public class WorkflowVersion : DatabaseAware, IDeletable {
        string   version;
        DateTime publishedTime;
        string   fullyQualifiedTypeName;
        string   fullyQualifiedAssemblyName;
        Guid     guid;


        internal WorkflowVersion(Server server, IDataReader reader) : base(server) {
            // The cast needs eLoadedTime to hold a DateTime, so a DBNull value throws.
            this.publishedTime               = (DateTime) reader["eLoadedTime"];
            this.version                     = reader["eFileVersion"].ToString();
            this.fullyQualifiedTypeName      = reader["eFullyQualifiedTypeName"].ToString();
            this.fullyQualifiedAssemblyName  = reader["eFullyQualifiedAssemblyName"].ToString();
            // The GUID is read as text and parsed, so a value not in a GUID format throws
            // FormatException.
            this.guid                        = new Guid(reader["eWorkflowGuid"].ToString());
        }


        public string Version {
            get {
                return version;
            }
        }

        public DateTime PublishedTime {
            get {
                return publishedTime;
            }
        }


        public string FullyQualifiedTypeName {
            get {
                return fullyQualifiedTypeName;
            }
        }


        public string FullyQualifiedAssemblyName {
            get {
                return fullyQualifiedAssemblyName;
            }
        }


        public Guid Guid {
            get {
                return guid;
            }
        }


        public void Delete() {
            // Removes every eMSWorkflowDefinition row with this GUID, which is written in the
            // default hyphenated form, while this object keeps its fields.
            Server.ExecuteNonQuery(string.Format("DELETE FROM eMSWorkflowDefinition WHERE eWorkflowGuid = '{0}'", guid));
        }
    }
}
