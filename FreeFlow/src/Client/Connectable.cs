/*
 * Base for objects that talk to the server through a shared Connection. CheckConnection throws a
 * FreeFlowException when the connection is unset or not logged in.
 */
using System;

namespace FreeFlow.Client
{
	[Serializable]
	public abstract class Connectable
	{
		private Connection connection;
		public virtual Connection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected void CheckConnection()
		{
			if (Connection == null) throw new FreeFlowException("Connection property has not been set");
			if (!Connection.LoggedIn) throw new FreeFlowException("Connection is not logged in");
		}

		protected Connectable()
		{ }
	}
}
