using System;
using System.Data;

namespace FreeFlow.Administration
{
    /// <summary>
    /// summary of an item in the history log
    /// </summary>
    public class HistoryItem
    {
        #region member variables

        // system fields
        private DateTime entryTime;
        private DateTime eventTime;

        // user fields
        private string notes;
        private string fromStage;
        private string toStage;
        private string action;
        private string user;
        private string message;
        private int version;
        private string folderId;

        #endregion
        #region operations

        /// <summary>
        /// creates a history item from a data reader
        /// </summary>
        /// <param name="reader">data reader to read from</param>
        internal HistoryItem(IDataReader reader)
        {
            // The direct cast assumes the event time is never null; a DBNull in this column throws
            // InvalidCastException.
            eventTime = (DateTime)reader["eEventTime"];
            // A missing entry time becomes Constants.NullDateTime instead of throwing, so callers
            // test against that constant to detect it.
            if (reader["eEntryTime"] != DBNull.Value)
                entryTime = (DateTime)reader["eEntryTime"];
            else entryTime = Constants.NullDateTime;
            // DBNull converts to an empty string here, so the text fields are never null.
            notes = reader["eNotes"].ToString();
            fromStage = reader["eFromStage"].ToString();
            toStage = reader["eToStage"].ToString();
            action = reader["eActionName"].ToString();
            user = reader["eUserName"].ToString();
            message = reader["eAlertMessage"].ToString();
            // Version stays 0 when the column is DBNull or holds a type other than a boxed Int32,
            // such as a short or long.
            if (reader["eVersion"] is int) version = (int)reader["eVersion"];
            folderId = reader["eFolderID"].ToString();
        }

        #endregion
        #region properties

        /// <summary>
        /// entry time for history item
        /// </summary>
        public DateTime EntryTime
        {
            get { return entryTime; }
        }

        /// <summary>
        /// event time for history item
        /// </summary>
        public DateTime EventTime
        {
            get { return eventTime; }
        }

        /// <summary>
        /// notes attached to this item
        /// </summary>
        public string Notes
        {
            get { return notes; }
        }

        /// <summary>
        /// stage the folder was in at the time of this event
        /// </summary>
        public string FromStage
        {
            get { return fromStage; }
        }

        /// <summary>
        /// stage the folder was moved to at the time of this event
        /// </summary>
        public string ToStage
        {
            get { return toStage; }
        }

        /// <summary>
        /// action name
        /// </summary>
        public string Action
        {
            get { return action; }
        }

        /// <summary>
        /// username for the user that performed this action.
        /// </summary>
        public string User
        {
            get { return user; }
        }

        /// <summary>
        /// alert message that was sent out when the event occurred
        /// </summary>
        public string Message
        {
            get { return message; }
        }

        /// <summary>
        /// folder version that was being worked on when this action
        /// occured
        /// </summary>
        public int Version
        {
            get { return version; }
        }

        /// <summary>
        /// folder id for this event
        /// </summary>
        public string FolderId
        {
            get { return folderId; }
        }

        #endregion
    }
}
