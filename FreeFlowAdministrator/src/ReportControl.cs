/*
 * Displays one report: its name and description above a read-only grid of its result table, with
 * an actions panel at the side. LoadReport builds one grid column per result column, formats
 * DateTime columns with the "G" pattern, binds the table and picks the actions, offering folder
 * opening only when the results have a "Folder ID" column. OpenSelected walks the grid's bound
 * rows and opens a FolderForm for each selected row's folder, whether started from the action or
 * from the grid's OpenSelected event. LoadReport must run before any action, since every action
 * uses the stored report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	public class ReportControl : System.Windows.Forms.UserControl
	{
		private ExtendedDataGrid resultGrid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label descLabel;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Kept for RefreshReport and OpenSelected, which need its result table and server.
		/// </summary>
		private FreeFlow.Administration.Report report;

		public ReportControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.resultGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.descLabel = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.resultGrid)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// resultGrid
			// 
			this.resultGrid.AllowNavigation = false;
			this.resultGrid.CaptionVisible = false;
			this.resultGrid.DataMember = "";
			this.resultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.resultGrid.Location = new System.Drawing.Point(0, 104);
			this.resultGrid.Name = "resultGrid";
			this.resultGrid.ReadOnly = true;
			this.resultGrid.Size = new System.Drawing.Size(578, 296);
			this.resultGrid.TabIndex = 0;
			this.resultGrid.OpenSelected += new System.EventHandler(this.resultGrid_OpenSelected);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.descLabel);
			this.panel1.Controls.Add(this.nameLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(578, 104);
			this.panel1.TabIndex = 1;
			// 
			// descLabel
			// 
			this.descLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.descLabel.Location = new System.Drawing.Point(16, 40);
			this.descLabel.Name = "descLabel";
			this.descLabel.Size = new System.Drawing.Size(554, 56);
			this.descLabel.TabIndex = 3;
			this.descLabel.Text = "descLabel";
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nameLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nameLabel.Location = new System.Drawing.Point(8, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(560, 23);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "nameLabel";
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(578, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 2;
			// 
			// ReportControl
			// 
			this.Controls.Add(this.resultGrid);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "ReportControl";
			this.Size = new System.Drawing.Size(728, 400);
			((System.ComponentModel.ISupportInitialize)(this.resultGrid)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public void LoadReport(FreeFlow.Administration.Report report)
		{
			this.report = report;

			nameLabel.Text = report.Name;
			descLabel.Text = report.Description;
			
			DataTable table = report.ResultsDataTable;

			resultGrid.ClearColumns();
			for (int i = 0; i < table.Columns.Count; i++)
			{
				DataColumn column = table.Columns[i];
				resultGrid.AddColumn(column.ColumnName);
				if (column.DataType == typeof(DateTime))
				{
					// "G" is the general date/time format: short date followed by long time.
					resultGrid.SetFormat(column.ColumnName,"G");
				}
			}

			resultGrid.DataSource = table;
			resultGrid.AutosizeColumns();

			// Set up the custom actions
			UIActionList actions = new UIActionList();
			actions.Add("Refresh","Refresh the report grid",new ActionExecuteDelegate(RefreshReport));
			
			// Reports without a folder ID column offer only Refresh and Copy to clipboard.
			if (table.Columns.Contains("Folder ID"))
			{
				actions.Add("Open selected folders","Open the selected folders in the grid",new ActionExecuteDelegate(OpenSelected));
			}

			actions.Add("Copy to clipboard","Copy the report results to the clipboard",new ActionExecuteDelegate(CopyToClipboard));
			uiActionsControl.Actions = actions;
		}

		string CopyToClipboard()
		{
			resultGrid.CopyToClipboard();
			return null;
		}

		string RefreshReport()
		{
			using (new CursorHandler())
			{
				// The columns built by LoadReport are kept; only the data source is swapped for a
				// freshly read table.
				resultGrid.DataSource = null;
				resultGrid.DataSource = report.ResultsDataTable;
			}
			return null;
		}

		string OpenSelected()
		{
			using (new CursorHandler())
			{
				// The CurrencyManager lists rows in the grid's bound order, so index i is the same
				// row that IsSelected checks.
				System.Windows.Forms.CurrencyManager binding = (CurrencyManager) resultGrid.BindingContext[resultGrid.DataSource];

				for (int i = 0; i < binding.Count; i++)
				{
					if (resultGrid.IsSelected(i))
					{
						DataRowView rowView = (DataRowView) binding.List[i];
						// Checked per row because this method also runs from the grid's
						// OpenSelected event, even when the folder action was not offered.
						if (rowView.Row.Table.Columns.Contains("Folder ID"))
						{
							string folderId = rowView.Row["Folder ID"].ToString();

							// Each selected row opens its own non-modal window; three selected
							// rows open three FolderForms.
							Folder folder = new Folder(report.Server,folderId);
							FolderForm folderForm = new FolderForm();
							folderForm.LoadFolder(folder);
							folderForm.Show();
						}
					}
				}
			}
			return null;
		}

		private void resultGrid_OpenSelected(object sender, System.EventArgs e)
		{
			OpenSelected();
		}
	}
}
