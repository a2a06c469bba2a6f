/*
 * Presents a server's SQL window as a tree adaptor, creating the SqlWindowControl once and reusing
 * it on later calls. ExecuteSql calls GetRenderer first so the control exists and holds the server
 * before the statement is passed to it.
 */
using System;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	public class SqlWindowAdaptor: Adaptor
	{
		private Server server;
		private SqlWindowControl sqlWindow;

		public SqlWindowAdaptor(Server server)
		{
			this.server = server;
		}

		public override string Text
		{
			get { return "SQL Window"; }
		}

		public override Control GetRenderer()
		{
			if (sqlWindow == null)
			{
				sqlWindow = new SqlWindowControl();
			}
			sqlWindow.Server = server;
			return sqlWindow;
		}

		public override int ImageIndex
		{
			get	{ return 24;}
		}

		public override object Object
		{
			get { return server; }
		}

		public void ExecuteSql(string sql)
		{
			GetRenderer();
			sqlWindow.ExecuteSql(sql);
		}
	}
}
