/*
 * Edits one authentication script. LoadScript puts its text in the box, Apply changes writes the
 * box back and saves it, and Delete removes the script after a confirmation. Unlike the alerts and
 * attachments grids, this control shows its actions in its own side pane.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Shows an authentication script's text, which can be changed and applied, or the script
	/// deleted.
	/// </summary>
	public class AuthenticationScriptControl : AdminUserControl
	{
		private System.Windows.Forms.TextBox scriptTextBox;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set by LoadScript, which must run before either action is used.
		/// </summary>
		private AuthenticationScript script;

		public AuthenticationScriptControl()
		{
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Apply changes", "Save the changes made to the script", new ActionExecuteDelegate(ApplyChanges));
			actions.Add("Delete", "Delete this script", new ActionExecuteDelegate(DeleteScript));
			uiActionsControl.Actions = actions;
		}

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
			this.components = new System.ComponentModel.Container();
			this.scriptTextBox = new System.Windows.Forms.TextBox();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			this.SuspendLayout();
			// 
			// scriptTextBox
			// 
			this.scriptTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scriptTextBox.Font = new System.Drawing.Font("Courier New", 9F);
			this.scriptTextBox.Location = new System.Drawing.Point(0, 0);
			this.scriptTextBox.Multiline = true;
			this.scriptTextBox.Name = "scriptTextBox";
			this.scriptTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.scriptTextBox.Size = new System.Drawing.Size(474, 400);
			this.scriptTextBox.TabIndex = 0;
			this.scriptTextBox.WordWrap = false;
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
			// AuthenticationScriptControl
			// 
			this.Controls.Add(this.scriptTextBox);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "AuthenticationScriptControl";
			this.Size = new System.Drawing.Size(624, 400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadScript(AuthenticationScript script)
		{
			this.script = script;
			scriptTextBox.Text = script.Script;
		}

		private string ApplyChanges()
		{
			using (new CursorHandler())
			{
				// The box text replaces the script's text before saving. If ApplyChanges throws,
				// the success message is never returned.
				script.Script = scriptTextBox.Text;
				script.ApplyChanges();
			}
			return "The changes have been successfully saved";
		}

		private string DeleteScript()
		{
			if (MessageBox.Show("Delete this script?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				using (new CursorHandler())
				{
					script.Delete();
				}
				// The host is told of the deletion before the control disposes itself. The method
				// returns null whether or not the script was deleted.
				OnItemDeleted();
				Dispose();
			}
			return null;
		}
	}
}
