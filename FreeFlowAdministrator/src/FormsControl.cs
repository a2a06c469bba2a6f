/*
 * Lists the names in a form collection in a one-column grid, with Refresh and Copy to clipboard
 * actions that both return null. LoadForms stores the collection that RefreshList later refreshes,
 * rebinds and follows with OnRefreshRequired, so LoadForms must be called before that action runs.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of the forms of a procedure or map.
	/// </summary>
	public class FormsControl : FreeFlowAdministrator.AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid formsGrid;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		/// <summary>
		/// InitializeComponent never assigns this field, so it stays null and the null check in
		/// Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private FreeFlow.Administration.FormCollection forms;

		public FormsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard", "Copy the list of forms to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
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
			this.formsGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.formsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// formsGrid
			// 
			this.formsGrid.DataMember = "";
			this.formsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.formsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.formsGrid.Location = new System.Drawing.Point(0, 0);
			this.formsGrid.Name = "formsGrid";
			this.formsGrid.Size = new System.Drawing.Size(474, 400);
			this.formsGrid.TabIndex = 0;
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
			// FormsControl
			// 
			this.Controls.Add(this.formsGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "FormsControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.formsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadForms(FreeFlow.Administration.FormCollection forms)
		{
			this.forms = forms;

			// The data source is cleared before rebinding, as in FoldersControl, so each load
			// starts from an unbound grid.
			formsGrid.DataSource = null;
			formsGrid.DataSource = forms;
			// The columns are rebuilt on every load, refreshes included, leaving only Name.
			formsGrid.ClearColumns();
			formsGrid.AddColumn("Name");
			formsGrid.AutosizeColumns();
		}

		private string RefreshList()
		{
			forms.Refresh();
			LoadForms(forms);
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			formsGrid.CopyToClipboard();
			return null;
		}
	}
}
