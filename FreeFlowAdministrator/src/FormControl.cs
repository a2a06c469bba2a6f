/*
 * Shows the fields of one administration form in a grid, with an action panel docked on the right.
 * The constructor registers a single copy-to-clipboard action. LoadForm binds the form's Fields
 * and rebuilds the grid's six columns each time it is called.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of the fields of one form (FreeFlow.Administration.Form).
	/// </summary>
	public class FormControl : FreeFlowAdministrator.AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid fieldsGrid;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		public FormControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Copy to clipboard", "Copy the list of fields to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			uiActionsControl.Actions = actions;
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
			this.fieldsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// fieldsGrid
			// 
			this.fieldsGrid.DataMember = "";
			this.fieldsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fieldsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.fieldsGrid.Location = new System.Drawing.Point(0, 0);
			this.fieldsGrid.Name = "fieldsGrid";
			this.fieldsGrid.Size = new System.Drawing.Size(474, 400);
			this.fieldsGrid.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(474, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 1;
			// 
			// FormControl
			// 
			this.Controls.Add(this.fieldsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "FormControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadForm(FreeFlow.Administration.Form form)
		{
			fieldsGrid.DataSource = form.Fields;
			// Columns are cleared and re-added on every load, so loading another form does not
			// pile up duplicate columns.
			fieldsGrid.ClearColumns();
			fieldsGrid.AddColumn("Id", "ID");
			fieldsGrid.AddColumn("Name");
			fieldsGrid.AddColumn("DataValue", "Data value");
			fieldsGrid.AddColumn("DataSet", "Data set");
			fieldsGrid.AddColumn("IsDependent", "Dependent");
			fieldsGrid.AddColumn("AutoRefill", "Auto refill");
			// Sizing runs after all columns are added, so every column is fitted.
			fieldsGrid.AutosizeColumns();
		}

		private string CopyToClipboard()
		{
			fieldsGrid.CopyToClipboard();
			// Returns null, as the other panels' actions do when there is nothing to report to the
			// user.
			return null;
		}
	}
}
