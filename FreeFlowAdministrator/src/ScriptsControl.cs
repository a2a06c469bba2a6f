/*
 * Shows a script collection in a grid, with a side panel of actions. The panel's Refresh action
 * reloads the collection, redraws the grid, and then raises the refresh notification. LoadScripts
 * stores the collection that RefreshScripts uses, so LoadScripts must run before Refresh is
 * triggered.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls;

namespace FreeFlowAdministrator
{
	public class ScriptsControl : AdminUserControl
	{
		private ExtendedDataGrid scriptsGrid;
		private UIActionsControl	uiActionsControl;
		private System.ComponentModel.Container components = null;

		public ScriptsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This has to come after InitializeComponent, because uiActionsControl is only created
			// there.
			UIActionList	list = new UIActionList();
			list.Add( "Refresh", "Refresh the list of scripts", new ActionExecuteDelegate(this.RefreshScripts) );
			uiActionsControl.Actions = list;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}

			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.scriptsGrid = new ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.scriptsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// scriptsGrid
			// 
			this.scriptsGrid.AllowNavigation = false;
			this.scriptsGrid.CaptionVisible = false;
			this.scriptsGrid.DataMember = "";
			this.scriptsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scriptsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.scriptsGrid.Location = new System.Drawing.Point(0, 0);
			this.scriptsGrid.Name = "scriptsGrid";
			this.scriptsGrid.Size = new System.Drawing.Size(482, 400);
			this.scriptsGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(482, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 1;
			// 
			// ScriptsControl
			// 
			this.Controls.Add(this.scriptsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "ScriptsControl";
			this.Size = new System.Drawing.Size(632, 400);
			((System.ComponentModel.ISupportInitialize)(this.scriptsGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Load Scripts
		public void LoadScripts( ScriptCollection scripts )
		{
			this.scripts = scripts;

			scriptsGrid.DataSource = scripts;

			// The columns are cleared first so that loading more than once does not repeat the
			// Name and Text columns.
			scriptsGrid.ClearColumns();
			scriptsGrid.AddColumn("Name");
			scriptsGrid.AddColumn("Text");
			scriptsGrid.AutosizeColumns();
		}

		private string RefreshScripts()
		{
			scripts.Refresh();
			scriptsGrid.RefreshGrid();
			OnRefreshRequired();
			return null;
		}
		#endregion

		#region Members
		private ScriptCollection	scripts;
		#endregion
	}
}
