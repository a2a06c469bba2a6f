/*
 * Shows the SQL a Server runs by subscribing to its SqlExecuting and SqlExecuted events and
 * appending the statement, then its execution time, to one SqlLogControl built in the constructor.
 * GetRenderer returns that same control, and the control's requests to run selected SQL are
 * relayed through this adaptor's ExecuteSelected event.
 */
using System;
using FreeFlow.Administration;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
    public class SqlLogAdaptor : Adaptor
    {
        /// <summary>
        /// One instance for the adaptor's lifetime, so the log keeps accumulating between displays.
        /// </summary>
        private SqlLogControl sqlLogControl;

        public SqlLogAdaptor(Server server) : base()
        {
            this.sqlLogControl = new SqlLogControl();
            // The server's event lists hold references to this adaptor, keeping it alive as long
            // as the server.
            server.SqlExecuting += new EventHandler<SqlExecutingEventArgs>(server_SqlExecuting);
            server.SqlExecuted += new EventHandler<SqlExecutingEventArgs>(server_SqlExecuted);
            this.sqlLogControl.ExecuteSelected += new EventHandler<SqlExecutingEventArgs>(sqlLogControl_ExecuteSelected);
        }

        public override string Text
        {
            get { return "SQL Log"; }
        }

        public override Control GetRenderer()
        {
            return this.sqlLogControl;
        }

        void server_SqlExecuting(object sender, SqlExecutingEventArgs e)
        {
            this.sqlLogControl.AddSql(e.Sql);
        }

        void server_SqlExecuted(object sender, SqlExecutingEventArgs e)
        {
            this.sqlLogControl.AddExecuteTime();
        }


        public override int ImageIndex
        {
            get
            {
                return 25;
            }
        }

        /// <summary>
        /// Null because this node stands for a log view, not a server object.
        /// </summary>
        public override object Object
        {
            get { return null; }
        }

        public event EventHandler<SqlExecutingEventArgs> ExecuteSelected;

        void sqlLogControl_ExecuteSelected(object sender, SqlExecutingEventArgs e)
        {
            // With no subscribers the request is dropped; the sender passed on is the control, not
            // this adaptor.
            if (ExecuteSelected != null)
                ExecuteSelected(sender, e);
        }
        
    }
}
