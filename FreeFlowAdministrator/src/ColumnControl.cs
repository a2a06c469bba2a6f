/*
 * Shows one table column's name, type, database type and size in fixed labels, with a single
 * delete action beside them. LoadColumn must run first, because it stores the column that
 * DeleteColumn later acts on.
 */
using System;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// One table column: its name, types and size, and deleting it (ItemDeleted tells the tree).
	/// </summary>
	public class ColumnControl : AdminUserControl
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label nameValueLabel;
		private System.Windows.Forms.Label typeLabel;
		private System.Windows.Forms.Label typeValueLabel;
		private System.Windows.Forms.Label databaseTypeLabel;
		private System.Windows.Forms.Label databaseTypeValueLabel;
		private System.Windows.Forms.Label sizeLabel;
		private System.Windows.Forms.Label sizeValueLabel;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		public ColumnControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			// The delegate is bound to this instance, so the action works on whichever column the
			// latest LoadColumn stored.
			actions.Add("Delete column", "Delete this column from its table", new ActionExecuteDelegate(this.DeleteColumn));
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
		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameValueLabel = new System.Windows.Forms.Label();
			this.typeLabel = new System.Windows.Forms.Label();
			this.typeValueLabel = new System.Windows.Forms.Label();
			this.databaseTypeLabel = new System.Windows.Forms.Label();
			this.databaseTypeValueLabel = new System.Windows.Forms.Label();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.sizeValueLabel = new System.Windows.Forms.Label();
			this.uiActionsControl = new UIActionsControl();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 12);
			this.nameLabel.Size = new System.Drawing.Size(100, 16);
			this.nameLabel.Text = "Name:";
			// 
			// nameValueLabel
			// 
			this.nameValueLabel.Location = new System.Drawing.Point(110, 12);
			this.nameValueLabel.Size = new System.Drawing.Size(300, 16);
			// 
			// typeLabel
			// 
			this.typeLabel.Location = new System.Drawing.Point(8, 36);
			this.typeLabel.Size = new System.Drawing.Size(100, 16);
			this.typeLabel.Text = "Type:";
			// 
			// typeValueLabel
			// 
			this.typeValueLabel.Location = new System.Drawing.Point(110, 36);
			this.typeValueLabel.Size = new System.Drawing.Size(300, 16);
			// 
			// databaseTypeLabel
			// 
			this.databaseTypeLabel.Location = new System.Drawing.Point(8, 60);
			this.databaseTypeLabel.Size = new System.Drawing.Size(100, 16);
			this.databaseTypeLabel.Text = "Database type:";
			// 
			// databaseTypeValueLabel
			// 
			this.databaseTypeValueLabel.Location = new System.Drawing.Point(110, 60);
			this.databaseTypeValueLabel.Size = new System.Drawing.Size(300, 16);
			// 
			// sizeLabel
			// 
			this.sizeLabel.Location = new System.Drawing.Point(8, 84);
			this.sizeLabel.Size = new System.Drawing.Size(100, 16);
			this.sizeLabel.Text = "Size:";
			// 
			// sizeValueLabel
			// 
			this.sizeValueLabel.Location = new System.Drawing.Point(110, 84);
			this.sizeValueLabel.Size = new System.Drawing.Size(300, 16);
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 0;
			// 
			// ColumnControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.nameLabel, this.nameValueLabel, this.typeLabel, this.typeValueLabel,
				this.databaseTypeLabel, this.databaseTypeValueLabel, this.sizeLabel, this.sizeValueLabel});
			this.Controls.Add(this.uiActionsControl);
			this.Name = "ColumnControl";
			this.Size = new System.Drawing.Size(632, 400);
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadColumn(Column column)
		{
			this.column = column;
			nameValueLabel.Text = column.Name;
			// Type and Size are shown through ToString, while DatabaseType is already text.
			typeValueLabel.Text = column.Type.ToString();
			databaseTypeValueLabel.Text = column.DatabaseType;
			sizeValueLabel.Text = column.Size.ToString();
		}

		private string DeleteColumn()
		{
			// Nothing changes unless the user answers Yes. If Delete throws, OnItemDeleted is not
			// raised, so the tree is told only after the delete call returns.
			if (MessageBox.Show("Delete the column " + column.Name + "?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				column.Delete();
				OnItemDeleted();
			}
			return null;
		}

		private Column column;
	}
}
