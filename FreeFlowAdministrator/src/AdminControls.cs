/*
 * Provides three administration panels. RolesControl lists roles in a grid, MapControl shows one
 * map's settings and attachments, and LibraryVersionControl adds a table of procedure versions to
 * the base version view. Each panel hands its commands to a UIActionsControl docked on the right,
 * as delegates that return a result string or null. Nothing is shown, and no data-dependent action
 * can run, until the panel's Load method has been given an object. Actions that change or reload
 * data call Refresh on that object, run the Load method again, and then raise OnRefreshRequired.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FreeFlow.WinFormsControls;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	#region RolesControl
	/// <summary>
	/// The grid stays empty until LoadRoles supplies a collection, but the actions are fixed once,
	/// in the constructor.
	/// </summary>
	public class RolesControl : AdminUserControl
	{
		private FreeFlowAdministrator.ExtendedDataGrid rolesGrid;
		private UIActionsControl uiActionsControl;

		private System.ComponentModel.IContainer components;


		private RoleCollection roles;

		public RolesControl()
		{
			InitializeComponent();

			// The list is built once, unlike MapControl, where it is rebuilt on every load. Each
			// delegate returns a string, and both delegates here return null.
			UIActionList actions = new UIActionList();
			actions.Add("Refresh", "Refresh the list", new ActionExecuteDelegate(RefreshList));
			actions.Add("Copy to clipboard", "Copy the list of roles to the clipboard", new ActionExecuteDelegate(CopyToClipboard));
			uiActionsControl.Actions = actions;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit Dispose (disposing true).
			// base.Dispose runs in both cases.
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
			this.components = new System.ComponentModel.Container();
			this.rolesGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			this.uiActionsControl = new UIActionsControl();
			((System.ComponentModel.ISupportInitialize)(this.rolesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// rolesGrid
			// 
			this.rolesGrid.AllowNavigation = false;
			this.rolesGrid.CaptionVisible = false;
			this.rolesGrid.DataMember = "";
			this.rolesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rolesGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.rolesGrid.Location = new System.Drawing.Point(0, 0);
			this.rolesGrid.Name = "rolesGrid";
			this.rolesGrid.Size = new System.Drawing.Size(474, 400);
			this.rolesGrid.TabIndex = 0;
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
			// RolesControl
			// 
			this.Controls.Add(this.rolesGrid);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "RolesControl";
			this.Size = new System.Drawing.Size(624, 400);
			((System.ComponentModel.ISupportInitialize)(this.rolesGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Keeps the collection so RefreshList can reload it. RefreshList therefore needs LoadRoles
		/// to have been called first.
		/// </summary>
		public void LoadRoles(RoleCollection roles)
		{
			this.roles = roles;

			// Clearing the source first forces the grid to rebind, because assigning the same
			// collection again would leave the old rows in place.
			rolesGrid.DataSource = null;
			rolesGrid.DataSource = roles;
			// Columns are rebuilt after binding so they match the new source's fields.
			rolesGrid.ClearColumns();
			// A one-argument AddColumn uses the field name alone. The two-argument form pairs the
			// field "ProcedureCount" with the header text "Number of procedures".
			rolesGrid.AddColumn("Name");
			rolesGrid.AddColumn("ProcedureCount", "Number of procedures");
			rolesGrid.AutosizeColumns();
		}

		private string RefreshList() 
		{
			// The same collection is refreshed in place and then rebound.
			roles.Refresh();
			LoadRoles(roles);
			// The event is raised only after the grid has been rebound, so handlers run with the
			// refreshed rows already in place.
			OnRefreshRequired();
			return null;
		}

		private string CopyToClipboard()
		{
			rolesGrid.CopyToClipboard();
			return null;
		}
	}
#endregion

#region MapControl
	/// <summary>
	/// Every field is a borderless read-only TextBox except nameLabel, which keeps its border and
	/// stays editable. The name is the only value ApplyChanges writes back. The two delegate check
	/// boxes are disabled and only reflect the map.
	/// </summary>
	public class MapControl : AdminUserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox procedureLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox subjectLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox prefixLabel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox suffixLabel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox limitAccessToLabel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label7;
		private AttachmentsControl attachmentsControl;
		private UIActionsControl uiActionsControl;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox tableNameLabel;
		private System.Windows.Forms.CheckBox delegateEventsCheckBox;
		private System.Windows.Forms.CheckBox delegateEventsBeforeLocalCheckBox;
		private System.Windows.Forms.Label currentSuffixLabel;
		private System.Windows.Forms.TextBox currentFolderSuffixLabel;
		private System.Windows.Forms.TextBox foldersLabel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox activeFoldersLabel;
		private System.Windows.Forms.Label label10;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This is null until LoadMap runs, and every action dereferences it without a check.
		/// </summary>
		private Map map;

		public MapControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.label3 = new System.Windows.Forms.Label();
			this.procedureLabel = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.subjectLabel = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.prefixLabel = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.suffixLabel = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.limitAccessToLabel = new System.Windows.Forms.TextBox();
			this.attachmentsControl = new AttachmentsControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.foldersLabel = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.currentFolderSuffixLabel = new System.Windows.Forms.TextBox();
			this.currentSuffixLabel = new System.Windows.Forms.Label();
			this.delegateEventsBeforeLocalCheckBox = new System.Windows.Forms.CheckBox();
			this.delegateEventsCheckBox = new System.Windows.Forms.CheckBox();
			this.tableNameLabel = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.uiActionsControl = new UIActionsControl();
			this.label10 = new System.Windows.Forms.Label();
			this.activeFoldersLabel = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.nameLabel.Location = new System.Drawing.Point(120, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(600, 20);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "nameLabel";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Procedure:";
			// 
			// procedureLabel
			// 
			this.procedureLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.procedureLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.procedureLabel.Location = new System.Drawing.Point(120, 32);
			this.procedureLabel.Name = "procedureLabel";
			this.procedureLabel.ReadOnly = true;
			this.procedureLabel.Size = new System.Drawing.Size(600, 13);
			this.procedureLabel.TabIndex = 3;
			this.procedureLabel.Text = "procedureLabel";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Subject:";
			// 
			// subjectLabel
			// 
			this.subjectLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.subjectLabel.Location = new System.Drawing.Point(120, 48);
			this.subjectLabel.Name = "subjectLabel";
			this.subjectLabel.ReadOnly = true;
			this.subjectLabel.Size = new System.Drawing.Size(656, 13);
			this.subjectLabel.TabIndex = 5;
			this.subjectLabel.Text = "subjectLabel";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Folder prefix:";
			// 
			// prefixLabel
			// 
			this.prefixLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.prefixLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.prefixLabel.Location = new System.Drawing.Point(120, 64);
			this.prefixLabel.Name = "prefixLabel";
			this.prefixLabel.ReadOnly = true;
			this.prefixLabel.Size = new System.Drawing.Size(600, 13);
			this.prefixLabel.TabIndex = 7;
			this.prefixLabel.Text = "prefixLabel";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Suffix length:";
			// 
			// suffixLabel
			// 
			this.suffixLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.suffixLabel.Location = new System.Drawing.Point(120, 80);
			this.suffixLabel.Name = "suffixLabel";
			this.suffixLabel.ReadOnly = true;
			this.suffixLabel.Size = new System.Drawing.Size(100, 13);
			this.suffixLabel.TabIndex = 9;
			this.suffixLabel.Text = "suffixLabel";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Limit access to:";
			// 
			// limitAccessToLabel
			// 
			this.limitAccessToLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.limitAccessToLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.limitAccessToLabel.Location = new System.Drawing.Point(120, 112);
			this.limitAccessToLabel.Name = "limitAccessToLabel";
			this.limitAccessToLabel.ReadOnly = true;
			this.limitAccessToLabel.Size = new System.Drawing.Size(408, 13);
			this.limitAccessToLabel.TabIndex = 11;
			this.limitAccessToLabel.Text = "limitAccessToLabel";
			// 
			// attachmentsControl
			// 
			this.attachmentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attachmentsControl.Location = new System.Drawing.Point(0, 199);
			this.attachmentsControl.Name = "attachmentsControl";
			this.attachmentsControl.Size = new System.Drawing.Size(728, 289);
			this.attachmentsControl.TabIndex = 12;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.activeFoldersLabel);
			this.panel1.Controls.Add(this.label10);
			this.panel1.Controls.Add(this.foldersLabel);
			this.panel1.Controls.Add(this.label9);
			this.panel1.Controls.Add(this.currentFolderSuffixLabel);
			this.panel1.Controls.Add(this.currentSuffixLabel);
			this.panel1.Controls.Add(this.delegateEventsBeforeLocalCheckBox);
			this.panel1.Controls.Add(this.delegateEventsCheckBox);
			this.panel1.Controls.Add(this.tableNameLabel);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.limitAccessToLabel);
			this.panel1.Controls.Add(this.subjectLabel);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.nameLabel);
			this.panel1.Controls.Add(this.procedureLabel);
			this.panel1.Controls.Add(this.prefixLabel);
			this.panel1.Controls.Add(this.suffixLabel);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(728, 199);
			this.panel1.TabIndex = 13;
			// 
			// foldersLabel
			// 
			this.foldersLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.foldersLabel.Location = new System.Drawing.Point(120, 144);
			this.foldersLabel.Name = "foldersLabel";
			this.foldersLabel.ReadOnly = true;
			this.foldersLabel.Size = new System.Drawing.Size(100, 13);
			this.foldersLabel.TabIndex = 20;
			this.foldersLabel.Text = "foldersLabel";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 144);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(93, 13);
			this.label9.TabIndex = 19;
			this.label9.Text = "Number of folders:";
			// 
			// currentFolderSuffixLabel
			// 
			this.currentFolderSuffixLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.currentFolderSuffixLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.currentFolderSuffixLabel.Location = new System.Drawing.Point(120, 96);
			this.currentFolderSuffixLabel.Name = "currentFolderSuffixLabel";
			this.currentFolderSuffixLabel.ReadOnly = true;
			this.currentFolderSuffixLabel.Size = new System.Drawing.Size(408, 13);
			this.currentFolderSuffixLabel.TabIndex = 18;
			this.currentFolderSuffixLabel.Text = "currentFolderSuffixLabel";
			// 
			// currentSuffixLabel
			// 
			this.currentSuffixLabel.Location = new System.Drawing.Point(8, 96);
			this.currentSuffixLabel.Name = "currentSuffixLabel";
			this.currentSuffixLabel.Size = new System.Drawing.Size(112, 16);
			this.currentSuffixLabel.TabIndex = 17;
			this.currentSuffixLabel.Text = "Current folder suffix:";
			// 
			// delegateEventsBeforeLocalCheckBox
			// 
			this.delegateEventsBeforeLocalCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.delegateEventsBeforeLocalCheckBox.Enabled = false;
			this.delegateEventsBeforeLocalCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.delegateEventsBeforeLocalCheckBox.Location = new System.Drawing.Point(536, 120);
			this.delegateEventsBeforeLocalCheckBox.Name = "delegateEventsBeforeLocalCheckBox";
			this.delegateEventsBeforeLocalCheckBox.Size = new System.Drawing.Size(184, 24);
			this.delegateEventsBeforeLocalCheckBox.TabIndex = 16;
			this.delegateEventsBeforeLocalCheckBox.Text = "Delegate events before local";
			// 
			// delegateEventsCheckBox
			// 
			this.delegateEventsCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.delegateEventsCheckBox.Enabled = false;
			this.delegateEventsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.delegateEventsCheckBox.Location = new System.Drawing.Point(536, 104);
			this.delegateEventsCheckBox.Name = "delegateEventsCheckBox";
			this.delegateEventsCheckBox.Size = new System.Drawing.Size(184, 16);
			this.delegateEventsCheckBox.TabIndex = 15;
			this.delegateEventsCheckBox.Text = "Delegate events";
			// 
			// tableNameLabel
			// 
			this.tableNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tableNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tableNameLabel.Location = new System.Drawing.Point(120, 128);
			this.tableNameLabel.Name = "tableNameLabel";
			this.tableNameLabel.ReadOnly = true;
			this.tableNameLabel.Size = new System.Drawing.Size(408, 13);
			this.tableNameLabel.TabIndex = 14;
			this.tableNameLabel.Text = "tableNameLabel";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 128);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 16);
			this.label8.TabIndex = 13;
			this.label8.Text = "Table name:";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(8, 180);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Attachments";
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(728, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(152, 488);
			this.uiActionsControl.TabIndex = 14;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(8, 160);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(74, 13);
			this.label10.TabIndex = 21;
			this.label10.Text = "Active folders:";
			// 
			// activeFoldersLabel
			// 
			this.activeFoldersLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.activeFoldersLabel.Location = new System.Drawing.Point(120, 160);
			this.activeFoldersLabel.Name = "activeFoldersLabel";
			this.activeFoldersLabel.ReadOnly = true;
			this.activeFoldersLabel.Size = new System.Drawing.Size(100, 13);
			this.activeFoldersLabel.TabIndex = 22;
			this.activeFoldersLabel.Text = "activeFoldersLabel";
			// 
			// MapControl
			// 
			this.Controls.Add(this.attachmentsControl);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "MapControl";
			this.Size = new System.Drawing.Size(880, 488);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Must be called before any action runs, since every action works on this map.
		/// </summary>
		public void LoadMap(Map map)
		{
			this.map = map;

			nameLabel.Text = map.Name;
			procedureLabel.Text = map.ProcedureName;
			subjectLabel.Text = map.Subject;
			prefixLabel.Text = map.Prefix;
			// SuffixSize is shown as a plain number, so a size of 4 displays as "4".
			suffixLabel.Text = map.SuffixSize.ToString();
			// The current suffix row appears only for FreeFlowDB databases. Elsewhere its text is
			// left as it was, because it is hidden.
			currentFolderSuffixLabel.Visible = map.Server.DatabaseType == DatabaseType.FreeFlowDB;
			currentSuffixLabel.Visible = map.Server.DatabaseType == DatabaseType.FreeFlowDB;
			if (map.Server.DatabaseType == DatabaseType.FreeFlowDB)
			{
				currentFolderSuffixLabel.Text = map.CurrentFolderSuffix.ToString();
			}
			limitAccessToLabel.Text = map.LimitAccessTo;
			tableNameLabel.Text = map.TableName;

			// Attachments are loaded before the action list is built, which later includes
			// attachmentsControl.ActionList as the last group of entries.
			attachmentsControl.LoadAttachments(map.Attachments);

			// The total folder count and the active folder count are shown separately, so a map
			// with 10 folders and 3 active shows "10" and "3".
			foldersLabel.Text = map.Folders.Count.ToString();
			activeFoldersLabel.Text = map.ActiveFolderCount.ToString();

			// These boxes appear only from schema Version75. Checked is still set from the map even
			// when they are hidden.
			delegateEventsCheckBox.Visible = map.Server.SchemaVersion >= SchemaVersion.Version75;
			delegateEventsCheckBox.Checked = map.DelegateEvents;
			delegateEventsBeforeLocalCheckBox.Visible = map.Server.SchemaVersion >= SchemaVersion.Version75;
			delegateEventsBeforeLocalCheckBox.Checked = map.DelegateEventsBeforeLocal;

			// The action list is rebuilt on every load, because the purge and reset actions depend
			// on the map and the server type. Until the first LoadMap the control has no actions.
			UIActionList actions = new UIActionList();
			actions.Add("Apply changes", "Apply any changes made to this map. Rename a map in the database before republishing a procedure", new ActionExecuteDelegate(ApplyChanges));
			actions.Add("Refresh", "Refresh the details for the map", new ActionExecuteDelegate(RefreshMap));
			actions.Add("Delete", "Delete this map", new ActionExecuteDelegate(DeleteMap));
			// Administration maps are never offered a stage purge.
			if (!map.IsAdministration)
			{
				actions.Add("Purge stages", "Remove any old stages from the map if they have no folder still at the stage", new ActionExecuteDelegate(PurgeStages));
			}
			if (map.Server.DatabaseType == DatabaseType.FreeFlowDB)
			{
				actions.Add("Reset folder suffix", "Reset the folder suffix so the suffix for new folders will start from 1", new ActionExecuteDelegate(ResetFolderSuffix));
			}
			// A heading entry, followed by the attachments control's own actions.
			actions.Add("Attachments");
			actions.Add(attachmentsControl.ActionList);
			uiActionsControl.Actions = actions;
		}

		private string PurgeStages()
		{
			int purgeCount = map.PurgeStages();
			// For example, a purge count of 3 returns "3 stages purged".
			return purgeCount + " stages purged";
		}

		private string DeleteMap()
		{
			// Only a Yes answer deletes anything. On No, the method returns null and the control
			// stays as it was.
			if (MessageBox.Show("Delete this map?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The CursorHandler covers only the server call and is disposed before any event
				// is raised.
				using (new FreeFlow.WinFormsControls.HelperClasses.CursorHandler())
				{
					map.Delete();
				}

				OnItemDeleted();
				// The control disposes itself once the map is gone. OnItemDeleted runs first so
				// handlers still see a live control. Nothing may touch this control afterwards.
				Dispose();
			}
			// Both branches return null. After a Yes, the control has already been disposed at
			// this point.
			return null;
		}

		private string ApplyChanges()
		{
			string message;
			using (new FreeFlow.WinFormsControls.HelperClasses.CursorHandler())
			{
				// The name is the only field copied back from the screen. The refresh that follows
				// reloads the values as the server saved them before they are shown again.
				map.Name = nameLabel.Text;
				// If ApplyChanges throws, the exception leaves the using block, the map is not
				// refreshed or reloaded, and no message is returned. map.Name still holds the
				// edited text.
				map.ApplyChanges();
				map.Refresh();
				// LoadMap replaces uiActionsControl.Actions with a new list while this action's
				// own delegate is still running.
				LoadMap(map);
				OnRefreshRequired();

				message = "The changes have been successfully saved";
			}

			return message;
		}

		/// <summary>
		/// Any unsaved edit in nameLabel is overwritten, because LoadMap reloads the name from the
		/// refreshed map.
		/// </summary>
		private string RefreshMap()
		{
			map.Refresh();
			LoadMap(map);
			OnRefreshRequired();
			return null;
		}

		/// <summary>
		/// This action is added to the list only for FreeFlowDB servers, so it never runs against
		/// other database types.
		/// </summary>
		private string ResetFolderSuffix()
		{
			// Refresh comes after the reset so that LoadMap shows the new current suffix, not the
			// one it displayed before.
			map.ResetFolderSuffix();
			map.Refresh();
			LoadMap(map);
			OnRefreshRequired();
			return "Folder suffix reset";
		}
	}
#endregion

#region LibraryVersionControl
	/// <summary>
	/// Adds a label and a grid of procedure versions below the base VersionControl layout.
	/// SetChildIndex moves both to the front of the z-order, so the base control's children never
	/// cover them.
	/// </summary>
	public class LibraryVersionControl : VersionControl
	{
		private System.Windows.Forms.Label proceduresLabel;
		private FreeFlowAdministrator.ExtendedDataGrid proceduresGrid;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public LibraryVersionControl()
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
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.components = new System.ComponentModel.Container();
			this.proceduresLabel = new System.Windows.Forms.Label();
			this.proceduresGrid = new FreeFlowAdministrator.ExtendedDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.proceduresGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// proceduresLabel
			// 
			this.proceduresLabel.Location = new System.Drawing.Point(8, 224);
			this.proceduresLabel.Name = "proceduresLabel";
			this.proceduresLabel.Size = new System.Drawing.Size(288, 16);
			this.proceduresLabel.TabIndex = 19;
			this.proceduresLabel.Text = "Used in procedure versions:";
			// 
			// proceduresGrid
			// 
			this.proceduresGrid.AllowNavigation = false;
			this.proceduresGrid.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.proceduresGrid.CaptionVisible = false;
			this.proceduresGrid.DataMember = "";
			this.proceduresGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.proceduresGrid.Location = new System.Drawing.Point(8, 240);
			this.proceduresGrid.Name = "proceduresGrid";
			this.proceduresGrid.Size = new System.Drawing.Size(424, 176);
			this.proceduresGrid.TabIndex = 20;
			// 
			// LibraryVersionControl
			// 
			this.Controls.Add(this.proceduresGrid);
			this.Controls.Add(this.proceduresLabel);
			this.Name = "LibraryVersionControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.Controls.SetChildIndex(this.proceduresLabel, 0);
			this.Controls.SetChildIndex(this.proceduresGrid, 0);
			((System.ComponentModel.ISupportInitialize)(this.proceduresGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Overridden members
		public override void LoadVersion(FreeFlow.Administration.Version version)
		{
			// The base version details load first, and the procedure grid is filled afterwards.
			base.LoadVersion (version);

			// The procedure list exists only from schema Version70. Below that, both the label and
			// the grid are hidden and left unbound.
			proceduresLabel.Visible = version.Server.SchemaVersion >= SchemaVersion.Version70;
			proceduresGrid.Visible = version.Server.SchemaVersion >= SchemaVersion.Version70;

			if (version.Server.SchemaVersion >= SchemaVersion.Version70)
			{
				// For any other Version type the data source is left unchanged, but the columns
				// are still rebuilt.
				if (version is LibraryVersion)
				{
					proceduresGrid.DataSource = ((LibraryVersion) version).ProcedureVersions;
				}
				proceduresGrid.ClearColumns();
				proceduresGrid.AddColumn("Name");
				// Each two-argument call pairs a field with its header. For example, "Size"
				// appears under the heading "Size (in bytes)".
				proceduresGrid.AddColumn("PublishedTime", "Published");
				proceduresGrid.AddColumn("VersionNumber", "Version");
				proceduresGrid.AddColumn("Owner");
				proceduresGrid.AddColumn("Description");
				proceduresGrid.AddColumn("Type", "File type");
				proceduresGrid.AddColumn("EworkVersion", "e-Work version");
				proceduresGrid.AddColumn("Size", "Size (in bytes)");
				// Columns are autosized only after all eight have been added, so the widths
				// reflect the complete set.
				proceduresGrid.AutosizeColumns();
			}
		}
		#endregion
	}
#endregion
}
