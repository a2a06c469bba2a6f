/*
 * A fixed dialog for an attribute's name and value. Enter acts as OK and Escape as Cancel, and the
 * caller reads the two properties after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Dialog to enter a user attribute's name and value; OK or Cancel closes it.
	/// </summary>
	public class AttributeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.TextBox valueTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public AttributeForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 12);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(48, 16);
			this.nameLabel.Text = "Name:";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(64, 8);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(216, 20);
			this.nameTextBox.TabIndex = 0;
			// 
			// valueLabel
			// 
			this.valueLabel.Location = new System.Drawing.Point(8, 44);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new System.Drawing.Size(48, 16);
			this.valueLabel.Text = "Value:";
			// 
			// valueTextBox
			// 
			this.valueTextBox.Location = new System.Drawing.Point(64, 40);
			this.valueTextBox.Name = "valueTextBox";
			this.valueTextBox.Size = new System.Drawing.Size(216, 20);
			this.valueTextBox.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(124, 72);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(205, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// AttributeForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(290, 104);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.valueLabel);
			this.Controls.Add(this.valueTextBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AttributeForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Attribute";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Reads and writes the text box directly, without trimming or checking, so a value set
		/// before showing appears in the dialog.
		/// </summary>
		public string AttributeName
		{
			get { return nameTextBox.Text; }
			set { nameTextBox.Text = value; }
		}

		public string AttributeValue
		{
			get { return valueTextBox.Text; }
			set { valueTextBox.Text = value; }
		}
	}
}
