/*
 * Shows one map variable's name, .NET type, database type and size in read-only fields, and offers
 * a Delete action. LoadVariable stores the Column and fills the fields. DeleteVariable asks for a
 * Yes/No confirmation, deletes that stored column and then raises OnItemDeleted.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Details of one map variable (a column of the map's table), with a Delete action.
	/// </summary>
	public class VariableControl : AdminUserControl
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Despite their names, the value fields are borderless read-only text boxes rather than
		/// labels.
		/// </summary>
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox typeLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox databaseTypeLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox sizeLabel;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null until LoadVariable runs. DeleteVariable needs it to be set.
		/// </summary>
		private Column variable;

		public VariableControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Delete", "Delete this variable from the map's table", new ActionExecuteDelegate(DeleteVariable));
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
			this.label1 = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.typeLabel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.databaseTypeLabel = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.sizeLabel = new System.Windows.Forms.TextBox();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.nameLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nameLabel.Location = new System.Drawing.Point(128, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.ReadOnly = true;
			this.nameLabel.Size = new System.Drawing.Size(296, 13);
			this.nameLabel.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = ".NET type:";
			// 
			// typeLabel
			// 
			this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.typeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.typeLabel.Location = new System.Drawing.Point(128, 28);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.ReadOnly = true;
			this.typeLabel.Size = new System.Drawing.Size(296, 13);
			this.typeLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Database type:";
			// 
			// databaseTypeLabel
			// 
			this.databaseTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.databaseTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.databaseTypeLabel.Location = new System.Drawing.Point(128, 48);
			this.databaseTypeLabel.Name = "databaseTypeLabel";
			this.databaseTypeLabel.ReadOnly = true;
			this.databaseTypeLabel.Size = new System.Drawing.Size(296, 13);
			this.databaseTypeLabel.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Size:";
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.sizeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.sizeLabel.Location = new System.Drawing.Point(128, 68);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.ReadOnly = true;
			this.sizeLabel.Size = new System.Drawing.Size(296, 13);
			this.sizeLabel.TabIndex = 7;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(442, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 424);
			this.uiActionsControl.TabIndex = 8;
			// 
			// VariableControl
			// 
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.typeLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.databaseTypeLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "VariableControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadVariable(Column variable)
		{
			this.variable = variable;

			nameLabel.Text = variable.Name;
			typeLabel.Text = variable.Type.ToString();
			databaseTypeLabel.Text = variable.DatabaseType;
			sizeLabel.Text = variable.Size.ToString();
		}

		private string DeleteVariable()
		{
			// Only a Yes answer deletes. No leaves the variable untouched and raises nothing.
			if (MessageBox.Show("Delete this variable?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					variable.Delete();
				}
				// Raised only after Delete returns. If Delete throws, the exception leaves before
				// this line is reached.
				OnItemDeleted();
			}
			return null;
		}
	}
}
