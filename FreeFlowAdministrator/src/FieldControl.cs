/*
 * Displays one form field's properties as nine read-only name and value rows. It keeps no
 * reference to the field and has no actions, so LoadField is its only input, and each call
 * overwrites all nine values.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Details of one field of a form.
	/// </summary>
	public class FieldControl : AdminUserControl
	{
		/// <summary>
		/// Rows sit 20 pixels apart starting at y 8. Captions span x 8 to 120, and values start at
		/// x 128, anchored right so they widen with the control.
		/// </summary>
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Read-only borderless text boxes look like labels while still letting the user select and
		/// copy the value.
		/// </summary>
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox idLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox dataValueLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox whenChangedLabel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox optionsLabel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox columnListLabel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox dataSetLabel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox dependentLabel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox autoRefillLabel;
		private System.ComponentModel.Container components = null;

		public FieldControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.idLabel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.dataValueLabel = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.whenChangedLabel = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.optionsLabel = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.columnListLabel = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.dataSetLabel = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.dependentLabel = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.autoRefillLabel = new System.Windows.Forms.TextBox();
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
			this.label2.Text = "ID:";
			// 
			// idLabel
			// 
			this.idLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.idLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.idLabel.Location = new System.Drawing.Point(128, 28);
			this.idLabel.Name = "idLabel";
			this.idLabel.ReadOnly = true;
			this.idLabel.Size = new System.Drawing.Size(296, 13);
			this.idLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Data value:";
			// 
			// dataValueLabel
			// 
			this.dataValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.dataValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataValueLabel.Location = new System.Drawing.Point(128, 48);
			this.dataValueLabel.Name = "dataValueLabel";
			this.dataValueLabel.ReadOnly = true;
			this.dataValueLabel.Size = new System.Drawing.Size(296, 13);
			this.dataValueLabel.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "When changed:";
			// 
			// whenChangedLabel
			// 
			this.whenChangedLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.whenChangedLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.whenChangedLabel.Location = new System.Drawing.Point(128, 68);
			this.whenChangedLabel.Name = "whenChangedLabel";
			this.whenChangedLabel.ReadOnly = true;
			this.whenChangedLabel.Size = new System.Drawing.Size(296, 13);
			this.whenChangedLabel.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Options:";
			// 
			// optionsLabel
			// 
			this.optionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.optionsLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.optionsLabel.Location = new System.Drawing.Point(128, 88);
			this.optionsLabel.Name = "optionsLabel";
			this.optionsLabel.ReadOnly = true;
			this.optionsLabel.Size = new System.Drawing.Size(296, 13);
			this.optionsLabel.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 108);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Column list:";
			// 
			// columnListLabel
			// 
			this.columnListLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.columnListLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.columnListLabel.Location = new System.Drawing.Point(128, 108);
			this.columnListLabel.Name = "columnListLabel";
			this.columnListLabel.ReadOnly = true;
			this.columnListLabel.Size = new System.Drawing.Size(296, 13);
			this.columnListLabel.TabIndex = 11;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Data set:";
			// 
			// dataSetLabel
			// 
			this.dataSetLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.dataSetLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataSetLabel.Location = new System.Drawing.Point(128, 128);
			this.dataSetLabel.Name = "dataSetLabel";
			this.dataSetLabel.ReadOnly = true;
			this.dataSetLabel.Size = new System.Drawing.Size(296, 13);
			this.dataSetLabel.TabIndex = 13;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 148);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 14;
			this.label8.Text = "Dependent:";
			// 
			// dependentLabel
			// 
			this.dependentLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.dependentLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dependentLabel.Location = new System.Drawing.Point(128, 148);
			this.dependentLabel.Name = "dependentLabel";
			this.dependentLabel.ReadOnly = true;
			this.dependentLabel.Size = new System.Drawing.Size(296, 13);
			this.dependentLabel.TabIndex = 15;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 168);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 16);
			this.label9.TabIndex = 16;
			this.label9.Text = "Auto refill:";
			// 
			// autoRefillLabel
			// 
			this.autoRefillLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.autoRefillLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.autoRefillLabel.Location = new System.Drawing.Point(128, 168);
			this.autoRefillLabel.Name = "autoRefillLabel";
			this.autoRefillLabel.ReadOnly = true;
			this.autoRefillLabel.Size = new System.Drawing.Size(296, 13);
			this.autoRefillLabel.TabIndex = 17;
			// 
			// FieldControl
			// 
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.idLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.dataValueLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.whenChangedLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.optionsLabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.columnListLabel);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.dataSetLabel);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.dependentLabel);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.autoRefillLabel);
			this.Controls.Add(this.label9);
			this.Name = "FieldControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadField(Field field)
		{
			nameLabel.Text = field.Name;
			// Id, IsDependent and AutoRefill are turned into text by ToString, and the other
			// properties are assigned as they are.
			idLabel.Text = field.Id.ToString();
			dataValueLabel.Text = field.DataValue;
			whenChangedLabel.Text = field.WhenChanged;
			optionsLabel.Text = field.Options;
			columnListLabel.Text = field.ColumnList;
			dataSetLabel.Text = field.DataSet;
			dependentLabel.Text = field.IsDependent.ToString();
			autoRefillLabel.Text = field.AutoRefill.ToString();
		}
	}
}
