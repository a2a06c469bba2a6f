/*
 * Displays one procedure's name, its last publish time and the counts of its maps, forms, roles,
 * versions and scripts in read-only borderless text boxes. It also offers Refresh and Delete
 * through the side actions panel. LoadProcedure stores the procedure that both actions work on, so
 * it must be called before either one runs. Refresh reloads the procedure, redraws the boxes and
 * raises OnRefreshRequired. Delete asks for confirmation first and raises OnItemDeleted only when
 * the deletion returns without throwing.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Details of one procedure, with Refresh and Delete actions.
	/// </summary>
	public class ProcedureControl : AdminUserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox lastPublishedLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox mapsLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox formsLabel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox rolesLabel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox versionsLabel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox scriptsLabel;
		private FreeFlowAdministrator.UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Kept so the action handlers can reach the procedure on show; it is null until
		/// LoadProcedure runs.
		/// </summary>
		private Procedure procedure;

		public ProcedureControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the details of the procedure", new ActionExecuteDelegate(RefreshProcedure));
			actions.Add("Delete", "Delete this procedure, with its maps, forms, roles and versions", new ActionExecuteDelegate(DeleteProcedure));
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
			this.lastPublishedLabel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.mapsLabel = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.formsLabel = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.rolesLabel = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.versionsLabel = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.scriptsLabel = new System.Windows.Forms.TextBox();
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
			this.label2.Text = "Last published:";
			// 
			// lastPublishedLabel
			// 
			this.lastPublishedLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lastPublishedLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lastPublishedLabel.Location = new System.Drawing.Point(128, 28);
			this.lastPublishedLabel.Name = "lastPublishedLabel";
			this.lastPublishedLabel.ReadOnly = true;
			this.lastPublishedLabel.Size = new System.Drawing.Size(296, 13);
			this.lastPublishedLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Maps:";
			// 
			// mapsLabel
			// 
			this.mapsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.mapsLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mapsLabel.Location = new System.Drawing.Point(128, 48);
			this.mapsLabel.Name = "mapsLabel";
			this.mapsLabel.ReadOnly = true;
			this.mapsLabel.Size = new System.Drawing.Size(296, 13);
			this.mapsLabel.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Forms:";
			// 
			// formsLabel
			// 
			this.formsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.formsLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.formsLabel.Location = new System.Drawing.Point(128, 68);
			this.formsLabel.Name = "formsLabel";
			this.formsLabel.ReadOnly = true;
			this.formsLabel.Size = new System.Drawing.Size(296, 13);
			this.formsLabel.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Roles:";
			// 
			// rolesLabel
			// 
			this.rolesLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.rolesLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rolesLabel.Location = new System.Drawing.Point(128, 88);
			this.rolesLabel.Name = "rolesLabel";
			this.rolesLabel.ReadOnly = true;
			this.rolesLabel.Size = new System.Drawing.Size(296, 13);
			this.rolesLabel.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 108);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Versions:";
			// 
			// versionsLabel
			// 
			this.versionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.versionsLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.versionsLabel.Location = new System.Drawing.Point(128, 108);
			this.versionsLabel.Name = "versionsLabel";
			this.versionsLabel.ReadOnly = true;
			this.versionsLabel.Size = new System.Drawing.Size(296, 13);
			this.versionsLabel.TabIndex = 11;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Scripts:";
			// 
			// scriptsLabel
			// 
			this.scriptsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.scriptsLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.scriptsLabel.Location = new System.Drawing.Point(128, 128);
			this.scriptsLabel.Name = "scriptsLabel";
			this.scriptsLabel.ReadOnly = true;
			this.scriptsLabel.Size = new System.Drawing.Size(296, 13);
			this.scriptsLabel.TabIndex = 13;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(442, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 424);
			this.uiActionsControl.TabIndex = 14;
			// 
			// ProcedureControl
			// 
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lastPublishedLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.mapsLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.formsLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.rolesLabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.versionsLabel);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.scriptsLabel);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "ProcedureControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadProcedure(Procedure procedure)
		{
			this.procedure = procedure;

			nameLabel.Text = procedure.Name;
			lastPublishedLabel.Text = procedure.LastPublished.ToString();
			mapsLabel.Text = procedure.Maps.Count.ToString();
			formsLabel.Text = procedure.Forms.Count.ToString();
			rolesLabel.Text = procedure.Roles.Count.ToString();
			versionsLabel.Text = procedure.Versions.Count.ToString();
			scriptsLabel.Text = procedure.Scripts.Count.ToString();
		}

		private string RefreshProcedure()
		{
			procedure.Refresh();
			// The boxes hold copies of the values, so they must be filled again after Refresh for
			// new counts to appear.
			LoadProcedure(procedure);
			OnRefreshRequired();
			return null;
		}

		private string DeleteProcedure()
		{
			if (MessageBox.Show("Delete this procedure?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The using block disposes the CursorHandler whether Delete returns or throws.
				using (new CursorHandler())
				{
					procedure.Delete();
				}
				// Reached only after a Yes answer and a Delete that did not throw, so listeners
				// hear only of deletions that completed.
				OnItemDeleted();
			}
			return null;
		}
	}
}
