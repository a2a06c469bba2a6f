/*
 * Wraps one procedure as a tree entry labelled with its name. On expansion, it always adds child
 * entries for maps, roles and versions, and adds forms, scripts and designer log only when they
 * hold items. Its renderer is a ProcedureControl whose delete and refresh events are passed on
 * through the base adaptor's triggers. Refresh and Delete go straight to the procedure.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Summary description for ProcedureAdaptor.
	/// </summary>
	public class ProcedureAdaptor : Adaptor, IRefreshable, IDeletable
	{
		private Procedure procedure;

		public ProcedureAdaptor(Procedure procedure) 
		{
			this.procedure = procedure;
		}

		/// <summary>
		/// Children are added in a fixed order, skipping empty optional groups. For example, with
		/// no forms, scripts or log entries, only maps, roles and versions appear.
		/// </summary>
		public override void AddChildren(TreeNode node)
		{
			// MAPS
			TreeNode mapsNode = TreeNodeFactory.CreateTreeNode(new MapsAdaptor(this.procedure.Maps));
			node.Nodes.Add(mapsNode);

			// FORMS
			if(this.procedure.Forms.Count > 0)
			{
				TreeNode formsNode = TreeNodeFactory.CreateTreeNode(new FormsAdaptor(this.procedure.Forms));
				node.Nodes.Add(formsNode);
			}

			// ROLES
			TreeNode rolesNode = TreeNodeFactory.CreateTreeNode(new RolesAdaptor(this.procedure.Roles));
			node.Nodes.Add(rolesNode);

			// PROCEDURE VERSIONS
			TreeNode procVersions = TreeNodeFactory.CreateTreeNode(new ProcedureVersionsAdaptor(this.procedure.Versions));
			node.Nodes.Add(procVersions);

			// SCRIPTS
			if(this.procedure.Scripts.Count > 0)
			{
				TreeNode scripts = TreeNodeFactory.CreateTreeNode(new ScriptsAdaptor(this.procedure.Scripts));
				node.Nodes.Add(scripts);
			}

			// DESIGNER LOG
			if(this.procedure.DesignerLog.Count > 0)
			{
				TreeNode designerLog = TreeNodeFactory.CreateTreeNode(new DesignerLogAdaptor(this.procedure.DesignerLog));
				node.Nodes.Add(designerLog);
			}
		}

		public override int ImageIndex
		{
			get { return 8; }
		}

		public override string Text
		{
			get { return this.procedure.Name;}
		}		

		public override Control GetRenderer()
		{
			ProcedureControl control = new ProcedureControl();	
			control.LoadProcedure(this.procedure);
			// Each call wires a fresh control, so its delete and refresh requests reach this
			// adaptor's listeners.
			control.ItemDeleted         += new EventHandler(this.TriggerItemDeleted);
			control.RefreshRequired     += new EventHandler(this.TriggerRefreshRequired);
			return control;
		}

		public override object Object
		{
			get {return this.procedure;	}
		}
		
		#region IRefreshable Members

		public void Refresh()
		{
			this.procedure.Refresh();
		}

		#endregion       
        #region IDeletable Members

		public void Delete()
		{
			this.procedure.Delete();
		}

		#endregion
	}
}
