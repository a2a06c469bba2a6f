/*
 * Shows one script's name and its text, both read-only. LoadScript fills both boxes and can be
 * called again to show another script.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// The text of one script.
	/// </summary>
	public class ScriptControl : AdminUserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.TextBox scriptTextBox;
		private System.ComponentModel.Container components = null;

		public ScriptControl()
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
			this.scriptTextBox = new System.Windows.Forms.TextBox();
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
			// scriptTextBox
			// 
			this.scriptTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.scriptTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.scriptTextBox.Location = new System.Drawing.Point(8, 32);
			this.scriptTextBox.Multiline = true;
			this.scriptTextBox.Name = "scriptTextBox";
			this.scriptTextBox.ReadOnly = true;
			this.scriptTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.scriptTextBox.Size = new System.Drawing.Size(576, 384);
			this.scriptTextBox.TabIndex = 2;
			this.scriptTextBox.WordWrap = false;
			// 
			// ScriptControl
			// 
			this.Controls.Add(this.scriptTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label1);
			this.Name = "ScriptControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadScript(Script script)
		{
			nameLabel.Text = script.Name;
			// The box is multiline, does not wrap, scrolls both ways and uses a fixed-width font,
			// so the script's lines and indentation keep their layout.
			scriptTextBox.Text = script.Text;
		}
	}
}
