/*
 * Represents a script attachment built from a database row: the row's eKey is parsed into type,
 * owner and name, and the script text is fetched from the server only on first read.
 */
using System.Data;


namespace FreeFlow.Administration {
    public class Script : DatabaseAware, IRefreshable {
        AttachmentType type;
        string         owner;
        string         name;
        string         text;

        internal Script(Server server, IDataReader reader)
            : base(server) {
            string key = reader["eKey"].ToString();
            Attachment.ParseKey(key, out type, out owner, out name);
        }


        public string Name {
            get {
                return name;
            }
        }


        public string Text {
            get {
                // The text is cached after the first fetch, and Refresh clears it so the next read
                // fetches it again.
                if (text == null) {
                    text = Attachment.ByteArrayToString(Server.GetAttachment(type, name, owner));
                }
                return text;
            }
        }


        public void Refresh() {
            text = null;
        }
    }
}
