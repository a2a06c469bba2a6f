using System;
using System.Collections.Generic;
using System.Data;

namespace FreeFlow.Administration
{
	#region WorkflowCollection
	/// <summary>
	/// The workflows (eMSWorkflow) of the server, ordered by name.
	/// </summary>
	public class WorkflowCollection : List<Workflow>, IRefreshable
	{
		private Server server;

		internal WorkflowCollection(Server server)
		{
			this.server = server;
			Refresh();
		}

		public void Refresh()
		{
			Clear();
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eMSWorkflow ORDER BY eWorkflowName"))
			{
				while (reader.Read())
					Add(new Workflow(server, reader));
			}
		}
	}
	#endregion

	#region Workflow
	/// <summary>
	/// A workflow and its published versions (eMSWorkflowDefinition rows with its name).
	/// </summary>
	public class Workflow : DatabaseAware, IDeletable
	{
		private string name;
		private Guid guid;
		private WorkflowVersionCollection versions;

		internal Workflow(Server server, IDataReader reader) : base(server)
		{
			name = reader["eWorkflowName"].ToString();
			guid = new Guid(reader["eWorkflowGuid"].ToString());
		}

		public string Name
		{
			get { return name; }
		}

		public Guid Guid
		{
			get { return guid; }
		}

		public WorkflowVersionCollection Versions
		{
			get
			{
				if (versions == null)
					versions = new WorkflowVersionCollection(Server, name);
				return versions;
			}
		}

		/// <summary>
		/// Deletes the workflow with its versions and instances, in one transaction.
		/// </summary>
		public void Delete()
		{
			using (IDbTransaction transaction = Server.BeginTransaction())
			{
				Server.ExecuteNonQuery(transaction, "DELETE FROM eMSWorkflowInstance WHERE eWorkflowGuid IN (SELECT eWorkflowGuid FROM eMSWorkflowDefinition WHERE eWorkflowName = ?)", name);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eMSWorkflowDefinition WHERE eWorkflowName = ?", name);
				Server.ExecuteNonQuery(transaction, "DELETE FROM eMSWorkflow WHERE eWorkflowName = ?", name);
				transaction.Commit();
			}
		}
	}
	#endregion

	#region WorkflowVersionCollection
	/// <summary>
	/// The published versions of a workflow, oldest first.
	/// </summary>
	public class WorkflowVersionCollection : List<WorkflowVersion>
	{
		internal WorkflowVersionCollection(Server server, string workflowName)
		{
			using (IDataReader reader = server.ExecuteReader("SELECT * FROM eMSWorkflowDefinition WHERE eWorkflowName = ? ORDER BY eLoadedTime", workflowName))
			{
				while (reader.Read())
					Add(new WorkflowVersion(server, reader));
			}
		}
	}
	#endregion

	#region WorkflowInstanceCollection
	/// <summary>
	/// The running workflow instances of the server.
	/// </summary>
	public class WorkflowInstanceCollection : DatabaseAware
	{
		internal WorkflowInstanceCollection(Server server) : base(server)
		{
		}
	}
	#endregion
}
