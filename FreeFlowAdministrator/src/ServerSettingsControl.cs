/*
 * Shows one engine server's settings for editing and runs maintenance actions against it from a
 * side panel. The constructor lays out the controls, then registers each action as a delegate
 * returning a message string and appends the actions of the embedded attachments control.
 * LoadServerSettings stores the server in a field that every handler then shares, fills the
 * controls from it and hides fields the schema lacks. ApplyChanges copies the controls back into
 * that same object and commits them with one call. RefreshServer reloads from the engine and
 * refills the controls through LoadServerSettings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;

using FreeFlow;
using FreeFlow.WinFormsControls;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Layout is a settings panel docked at the top, the attachments list filling the space below
	/// it, and the action panel docked on the right.
	/// </summary>
	public class ServerSettingsControl : FreeFlowAdministrator.AdminUserControl
	{
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox raisedFlagImage;
        private System.Windows.Forms.TextBox eventHandlerFunctionTextBox;
        private System.Windows.Forms.Label eventHandlerFunctionLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label raisedFlaglabel;
        /// <summary>
        /// A NumericUpDown despite the TextBox suffix, like the folder lock and keep-alive fields,
        /// so it is read and written through Value as a decimal.
        /// </summary>
        private System.Windows.Forms.NumericUpDown sessionTimeoutTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox enableAlertGeneration;
        private System.Windows.Forms.NumericUpDown folderLockTimeoutTextBox;
        private System.Windows.Forms.CheckBox enableDeletionAlerts;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox notificationFormulaTextBox;
        private System.Windows.Forms.Label databaseTypeLabel;
        private System.Windows.Forms.Label notificationFormulaLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown keepAliveIntervalTextBox;
        private System.Windows.Forms.Label keepAliveIntervalLabel;
        private System.Windows.Forms.Label keepAliveMinutesLabel;
        private System.Windows.Forms.TextBox guestUserNameTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label schemaVersionLabel;
        private UIActionsControl uiActionsControl;
        private AttachmentsControl attachmentsControl;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.Container components;

        /// <summary>
        /// The server being edited. It is null until LoadServerSettings runs and is replaced on
        /// each later call.
        /// </summary>
        private FreeFlow.Administration.Server server;

		public ServerSettingsControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        
            UIActionList uiActionList = new UIActionList();
            // Each action returns a string: a message to report, or null/empty when there is
            // nothing to say. The order here is the order shown in the actions panel.
            uiActionList.Add("Apply changes", "Apply any changes made. Some of these changes may require a restart of the engine", new ActionExecuteDelegate(ApplyChanges));
            // RefreshServer returns null, so this action reports no message.
            uiActionList.Add("Refresh", "Refresh the data for this server", new ActionExecuteDelegate(RefreshServer));
            // UpdateGroups also returns null, so a successful run shows no message.
            uiActionList.Add("Update blank forms groups", "Update any blank form group to the procedure name if it is set to 'Forms'", new ActionExecuteDelegate(UpdateGroups));
            // Opens a folder dialog first, so this action waits for the user before it makes any
            // server call.
            uiActionList.Add("Save procedures...", "Retrieve and save the latest versions of all procedures and libraries", new ActionExecuteDelegate(RetrieveProcedures));
            // RunEventViewer returns an empty string, which likewise reports nothing.
            uiActionList.Add("Run Event Viewer", "View engine messages written to the event log", new ActionExecuteDelegate(RunEventViewer));

            // This entry has a title and no handler, and it names the group of actions that follow
            // it.
            uiActionList.Add("Maintenance");
            // This handler and the next two report the count that the server call returns.
            uiActionList.Add("Delete alerts without a folder", "Remove any alerts for non-existent folders", new ActionExecuteDelegate(DeleteAlerts));
            uiActionList.Add("Delete events without a folder", "Remove any event entries for non-existent folders", new ActionExecuteDelegate(DeleteEvents));
            uiActionList.Add("Purge stages", "Remove any stages that are no longer part of procedures and have no folders still at the stage", new ActionExecuteDelegate(PurgeStages));
            uiActionList.Add("Delete deletion alerts", "Remove deletion alerts older than 30 days old", new ActionExecuteDelegate(DeleteDeletionAlerts));

            uiActionList.Add("Attachments");
            // The attachments control supplies its own actions. attachmentsControl has to exist
            // before this line, so InitializeComponent must run first.
            uiActionList.Add(attachmentsControl.ActionList);

            // Assigned only once the list holds every entry. It replaces the null that the
            // designer code set.
            uiActionsControl.Actions = uiActionList;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose and not during finalization,
			// because managed objects may already have been finalized by then.
			if( disposing )
			{
				// The designer code never creates a container, so components stays null and this
				// step disposes nothing.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs in both cases, so the base control still releases its own resources during
			// finalization.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettingsControl));
			this.schemaVersionLabel = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
			this.guestUserNameTextBox = new System.Windows.Forms.TextBox();
			this.keepAliveMinutesLabel = new System.Windows.Forms.Label();
			this.keepAliveIntervalLabel = new System.Windows.Forms.Label();
			this.keepAliveIntervalTextBox = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.notificationFormulaLabel = new System.Windows.Forms.Label();
			this.databaseTypeLabel = new System.Windows.Forms.Label();
			this.notificationFormulaTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.enableDeletionAlerts = new System.Windows.Forms.CheckBox();
			this.folderLockTimeoutTextBox = new System.Windows.Forms.NumericUpDown();
			this.enableAlertGeneration = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.sessionTimeoutTextBox = new System.Windows.Forms.NumericUpDown();
			this.raisedFlaglabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.eventHandlerFunctionLabel = new System.Windows.Forms.Label();
			this.attachmentsControl = new FreeFlowAdministrator.AttachmentsControl();
			this.eventHandlerFunctionTextBox = new System.Windows.Forms.TextBox();
			this.raisedFlagImage = new System.Windows.Forms.PictureBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.keepAliveIntervalTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.folderLockTimeoutTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sessionTimeoutTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.raisedFlagImage)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// schemaVersionLabel
			// 
			this.schemaVersionLabel.Location = new System.Drawing.Point(109, 52);
			this.schemaVersionLabel.Name = "schemaVersionLabel";
			this.schemaVersionLabel.Size = new System.Drawing.Size(192, 16);
			this.schemaVersionLabel.TabIndex = 17;
			this.schemaVersionLabel.Text = "schemaVersionLabel";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(5, 122);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(100, 16);
			this.label9.TabIndex = 13;
			this.label9.Text = "Guest user name:";
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Location = new System.Drawing.Point(784, 0);
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(168, 695);
			this.uiActionsControl.TabIndex = 21;
			// 
			// guestUserNameTextBox
			// 
			this.guestUserNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.guestUserNameTextBox.Location = new System.Drawing.Point(109, 120);
			this.guestUserNameTextBox.Name = "guestUserNameTextBox";
			this.guestUserNameTextBox.Size = new System.Drawing.Size(668, 20);
			this.guestUserNameTextBox.TabIndex = 14;
			this.guestUserNameTextBox.Text = "guestUserNameTextBox";
			// 
			// keepAliveMinutesLabel
			// 
			this.keepAliveMinutesLabel.Location = new System.Drawing.Point(187, 146);
			this.keepAliveMinutesLabel.Name = "keepAliveMinutesLabel";
			this.keepAliveMinutesLabel.Size = new System.Drawing.Size(48, 16);
			this.keepAliveMinutesLabel.TabIndex = 12;
			this.keepAliveMinutesLabel.Text = "minutes";
			// 
			// keepAliveIntervalLabel
			// 
			this.keepAliveIntervalLabel.Location = new System.Drawing.Point(5, 146);
			this.keepAliveIntervalLabel.Name = "keepAliveIntervalLabel";
			this.keepAliveIntervalLabel.Size = new System.Drawing.Size(100, 16);
			this.keepAliveIntervalLabel.TabIndex = 10;
			this.keepAliveIntervalLabel.Text = "Keep alive interval:";
			// 
			// keepAliveIntervalTextBox
			// 
			this.keepAliveIntervalTextBox.Increment = new System.Decimal(new int[] {
            5,
            0,
            0,
            0});
			this.keepAliveIntervalTextBox.Location = new System.Drawing.Point(109, 144);
			this.keepAliveIntervalTextBox.Maximum = new System.Decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.keepAliveIntervalTextBox.Name = "keepAliveIntervalTextBox";
			this.keepAliveIntervalTextBox.Size = new System.Drawing.Size(72, 20);
			this.keepAliveIntervalTextBox.TabIndex = 11;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(5, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 14);
			this.label2.TabIndex = 2;
			this.label2.Text = "Database type:";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(5, 52);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(100, 16);
			this.label10.TabIndex = 16;
			this.label10.Text = "Schema version:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// notificationFormulaLabel
			// 
			this.notificationFormulaLabel.Location = new System.Drawing.Point(5, 280);
			this.notificationFormulaLabel.Name = "notificationFormulaLabel";
			this.notificationFormulaLabel.Size = new System.Drawing.Size(120, 16);
			this.notificationFormulaLabel.TabIndex = 26;
			this.notificationFormulaLabel.Text = "Notification formula:";
			// 
			// databaseTypeLabel
			// 
			this.databaseTypeLabel.Location = new System.Drawing.Point(109, 32);
			this.databaseTypeLabel.Name = "databaseTypeLabel";
			this.databaseTypeLabel.Size = new System.Drawing.Size(192, 16);
			this.databaseTypeLabel.TabIndex = 3;
			this.databaseTypeLabel.Text = "databaseTypeLabel";
			// 
			// notificationFormulaTextBox
			// 
			this.notificationFormulaTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.notificationFormulaTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.notificationFormulaTextBox.Location = new System.Drawing.Point(8, 299);
			this.notificationFormulaTextBox.Multiline = true;
			this.notificationFormulaTextBox.Name = "notificationFormulaTextBox";
			this.notificationFormulaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.notificationFormulaTextBox.Size = new System.Drawing.Size(769, 72);
			this.notificationFormulaTextBox.TabIndex = 27;
			this.notificationFormulaTextBox.Text = "notificationFormulaTextBox";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(5, 74);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Folder lock timeout:";
			// 
			// enableDeletionAlerts
			// 
			this.enableDeletionAlerts.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.enableDeletionAlerts.Location = new System.Drawing.Point(8, 377);
			this.enableDeletionAlerts.Name = "enableDeletionAlerts";
			this.enableDeletionAlerts.Size = new System.Drawing.Size(127, 16);
			this.enableDeletionAlerts.TabIndex = 28;
			this.enableDeletionAlerts.Text = "Enable deletion alerts";
			// 
			// folderLockTimeoutTextBox
			// 
			this.folderLockTimeoutTextBox.Increment = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
			this.folderLockTimeoutTextBox.Location = new System.Drawing.Point(109, 72);
			this.folderLockTimeoutTextBox.Maximum = new System.Decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.folderLockTimeoutTextBox.Name = "folderLockTimeoutTextBox";
			this.folderLockTimeoutTextBox.Size = new System.Drawing.Size(72, 20);
			this.folderLockTimeoutTextBox.TabIndex = 5;
			// 
			// enableAlertGeneration
			// 
			this.enableAlertGeneration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.enableAlertGeneration.Location = new System.Drawing.Point(150, 377);
			this.enableAlertGeneration.Name = "enableAlertGeneration";
			this.enableAlertGeneration.Size = new System.Drawing.Size(144, 16);
			this.enableAlertGeneration.TabIndex = 29;
			this.enableAlertGeneration.Text = "Enable alert generation";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(5, 98);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 16);
			this.label5.TabIndex = 7;
			this.label5.Text = "Session timeout:";
			// 
			// sessionTimeoutTextBox
			// 
			this.sessionTimeoutTextBox.Increment = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
			this.sessionTimeoutTextBox.Location = new System.Drawing.Point(109, 96);
			this.sessionTimeoutTextBox.Maximum = new System.Decimal(new int[] {
            1440,
            0,
            0,
            0});
			this.sessionTimeoutTextBox.Name = "sessionTimeoutTextBox";
			this.sessionTimeoutTextBox.Size = new System.Drawing.Size(72, 20);
			this.sessionTimeoutTextBox.TabIndex = 8;
			// 
			// raisedFlaglabel
			// 
			this.raisedFlaglabel.Location = new System.Drawing.Point(30, 167);
			this.raisedFlaglabel.Name = "raisedFlaglabel";
			this.raisedFlaglabel.Size = new System.Drawing.Size(742, 16);
			this.raisedFlaglabel.TabIndex = 31;
			this.raisedFlaglabel.Text = "There are more than 10 flags waiting to be processed. This may indicate a problem" +
				" with the eRaisedFlag table";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(8, 396);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 16);
			this.label7.TabIndex = 19;
			this.label7.Text = "Attachments";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(745, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 32;
			this.pictureBox1.TabStop = false;
			// 
			// nameTextBox
			// 
			this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nameTextBox.Location = new System.Drawing.Point(109, 8);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(630, 20);
			this.nameTextBox.TabIndex = 1;
			this.nameTextBox.Text = "nameTextBox";
			// 
			// eventHandlerFunctionLabel
			// 
			this.eventHandlerFunctionLabel.Location = new System.Drawing.Point(5, 186);
			this.eventHandlerFunctionLabel.Name = "eventHandlerFunctionLabel";
			this.eventHandlerFunctionLabel.Size = new System.Drawing.Size(184, 16);
			this.eventHandlerFunctionLabel.TabIndex = 33;
			this.eventHandlerFunctionLabel.Text = "Event handler function:";
			// 
			// attachmentsControl
			// 
			this.attachmentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attachmentsControl.Location = new System.Drawing.Point(0, 417);
			this.attachmentsControl.Name = "attachmentsControl";
			this.attachmentsControl.Size = new System.Drawing.Size(784, 278);
			this.attachmentsControl.TabIndex = 18;
			// 
			// eventHandlerFunctionTextBox
			// 
			this.eventHandlerFunctionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.eventHandlerFunctionTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.eventHandlerFunctionTextBox.Location = new System.Drawing.Point(8, 205);
			this.eventHandlerFunctionTextBox.Multiline = true;
			this.eventHandlerFunctionTextBox.Name = "eventHandlerFunctionTextBox";
			this.eventHandlerFunctionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.eventHandlerFunctionTextBox.Size = new System.Drawing.Size(769, 72);
			this.eventHandlerFunctionTextBox.TabIndex = 34;
			this.eventHandlerFunctionTextBox.Text = "eventHandlerFunctionTextBox";
			// 
			// raisedFlagImage
			// 
			this.raisedFlagImage.Image = ((System.Drawing.Image)(resources.GetObject("raisedFlagImage.Image")));
			this.raisedFlagImage.Location = new System.Drawing.Point(8, 167);
			this.raisedFlagImage.Name = "raisedFlagImage";
			this.raisedFlagImage.Size = new System.Drawing.Size(16, 16);
			this.raisedFlagImage.TabIndex = 30;
			this.raisedFlagImage.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(187, 74);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "minutes";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(187, 98);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "minutes";
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.databaseTypeLabel,
                                                                                 this.label6,
                                                                                 this.notificationFormulaTextBox,
                                                                                 this.label3,
                                                                                 this.label4,
                                                                                 this.notificationFormulaLabel,
                                                                                 this.raisedFlagImage,
                                                                                 this.enableDeletionAlerts,
                                                                                 this.label1,
                                                                                 this.eventHandlerFunctionTextBox,
                                                                                 this.folderLockTimeoutTextBox,
                                                                                 this.nameTextBox,
                                                                                 this.label10,
                                                                                 this.eventHandlerFunctionLabel,
                                                                                 this.enableAlertGeneration,
                                                                                 this.schemaVersionLabel,
                                                                                 this.label2,
                                                                                 this.label9,
                                                                                 this.label5,
                                                                                 this.pictureBox1,
                                                                                 this.keepAliveIntervalTextBox,
                                                                                 this.guestUserNameTextBox,
                                                                                 this.sessionTimeoutTextBox,
                                                                                 this.label7,
                                                                                 this.keepAliveIntervalLabel,
                                                                                 this.keepAliveMinutesLabel,
                                                                                 this.raisedFlaglabel});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(784, 417);
			this.panel1.TabIndex = 35;
			// 
			// ServerSettingsControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.attachmentsControl,
                                                                          this.panel1,
                                                                          this.uiActionsControl});
			this.Name = "ServerSettingsControl";
			this.Size = new System.Drawing.Size(952, 695);
			((System.ComponentModel.ISupportInitialize)(this.keepAliveIntervalTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.folderLockTimeoutTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sessionTimeoutTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.raisedFlagImage)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Keeps the server for all later actions. Every action handler except RetrieveProcedures
        /// uses this field without a null check, so this method must run before any action is
        /// invoked.
        /// </summary>
        public void LoadServerSettings(FreeFlow.Administration.Server server)
        {
            // Stored first, so every action handler works on this instance; a second call switches
            // the whole panel to the new server.
            this.server = server;

            this.nameTextBox.Text = server.Name;
            this.databaseTypeLabel.Text = EnumDescription.GetDescription(server.DatabaseType);
            // A stored value above Maximum (1000 here, 1440 for session timeout) is shown capped.
            // Value, not Text: Mono's NumericUpDown never parses Text set from code into Value.
            this.folderLockTimeoutTextBox.Value = Math.Min(server.FolderLockTimeout, folderLockTimeoutTextBox.Maximum);
            // ApplyChanges writes these controls back, so a capped value is saved as the cap. For
            // example, a stored session timeout of 1500 is shown as 1440 and becomes 1440 on the
            // next apply.
            this.sessionTimeoutTextBox.Value = Math.Min(server.SessionTimeout, sessionTimeoutTextBox.Maximum);
            this.guestUserNameTextBox.Text = server.GuestUserName;
            this.schemaVersionLabel.Text = EnumDescription.GetDescription(server.SchemaVersion);

            // Same capping against a maximum of 1000, with the arrows stepping by 5.
            this.keepAliveIntervalTextBox.Value = Math.Min(server.KeepAliveInterval, keepAliveIntervalTextBox.Maximum);
            // Each newer field is shown only when the database schema is at least the version that
            // introduced it, so an older schema hides settings it cannot store.
            keepAliveIntervalLabel.Visible = keepAliveIntervalTextBox.Visible = keepAliveMinutesLabel.Visible = (server.SchemaVersion >= FreeFlow.Administration.SchemaVersion.Version66);
            notificationFormulaLabel.Visible = notificationFormulaTextBox.Visible = (server.SchemaVersion >= FreeFlow.Administration.SchemaVersion.Version70);
            notificationFormulaTextBox.Text = server.NotificationFormula;
            enableDeletionAlerts.Visible = (server.SchemaVersion >= FreeFlow.Administration.SchemaVersion.Version701);
            // Checked is set even when the box is hidden, so ApplyChanges sends back the server's
            // own value.
            enableDeletionAlerts.Checked = server.EnableDeletionAlerts;
            // Uses the same schema threshold as deletion alerts, so the two checkboxes appear or
            // hide together.
            enableAlertGeneration.Visible = (server.SchemaVersion >= FreeFlow.Administration.SchemaVersion.Version701);
            enableAlertGeneration.Checked = server.EnableAlertGeneration;
            eventHandlerFunctionLabel.Visible = eventHandlerFunctionTextBox.Visible = (server.SchemaVersion >= FreeFlow.Administration.SchemaVersion.Version75);
            eventHandlerFunctionTextBox.Text = server.EventHandlerFunction;

            // Fills the list from the server's attachments. The control's own actions were already
            // added to the panel in the constructor.
            attachmentsControl.LoadAttachments(server.Attachments);
            // Read once into a local, so the comparison below and both visibility flags use a
            // single value.
            int raisedFlags = server.RaisedFlagsPending;
            // The warning appears only when more than 10 flags are pending; exactly 10 keeps it
            // hidden. The threshold matches the text fixed in the designer label, so change both
            // together.
            raisedFlagImage.Visible = raisedFlaglabel.Visible = raisedFlags > 10;
        }

        private string ApplyChanges()
        {
            string appliedChangesMessage;
            // CursorHandler is disposed at the end of the block even if an exception is thrown, so
            // the cursor change is undone on failure too.
            using(new CursorHandler())
            {
                server.Name = nameTextBox.Text;
                // The designer sets no decimal places, so the values are whole minutes within the
                // designer's minimum and maximum.
                server.FolderLockTimeout = TypedValue(folderLockTimeoutTextBox);
                // Like the folder lock timeout, a value capped on load is written back at the cap.
                server.SessionTimeout = TypedValue(sessionTimeoutTextBox);
                server.GuestUserName = guestUserNameTextBox.Text;
                // Every field is written back even when it is hidden for the current schema, so a
                // hidden field sends back whatever LoadServerSettings placed in it.
                server.KeepAliveInterval = TypedValue(keepAliveIntervalTextBox);
                server.NotificationFormula = notificationFormulaTextBox.Text;
                server.EnableDeletionAlerts = enableDeletionAlerts.Checked;
                server.EnableAlertGeneration = enableAlertGeneration.Checked;
                server.EventHandlerFunction = eventHandlerFunctionTextBox.Text;

                // The setters above only stage values on the server object; nothing is saved until
                // this call. If it throws, the success message is never returned.
                server.ApplyChanges();

                appliedChangesMessage = "The changes have been successfully saved";
            }

            return appliedChangesMessage;
        }

        /// <summary>
        /// Reloading goes through LoadServerSettings, so visibility by schema and the raised-flag
        /// warning are recomputed as well.
        /// </summary>
        private string RefreshServer()
        {
            // The data is reloaded from the engine first and the controls are rebuilt from it,
            // which discards any edits not yet applied.
            server.Refresh();
            LoadServerSettings(server);
            return null;
        }

        /// <summary>
        /// The handlers in this group hold the wait cursor only around the server call. The count
        /// is formatted after the cursor is restored.
        /// </summary>
        private string DeleteAlerts()
        {
            int alertsDeleted;
            using(new CursorHandler())
            {
                alertsDeleted = server.DeleteAlertsWithoutFolder();
            }

            // For example, a return of 3 gives "3 alerts deleted", and a return of 0 still
            // produces a message.
            return String.Format("{0} alerts deleted", alertsDeleted);
        }

        private string DeleteEvents()
        {
            int eventsDeleted;
            using(new CursorHandler())
            {
                // Like DeleteAlerts, this returns a count that is reported even when it is zero.
                eventsDeleted = server.DeleteEventsWithoutFolder();
            }

            return String.Format("{0} events deleted", eventsDeleted);
        }

        private string DeleteDeletionAlerts()
        {
            int alertsDeleted;
            // The wait cursor covers only the deletion call. The message is built after the cursor
            // is restored.
            using(new CursorHandler())
            {
                // 30 is the age in days, matching the "older than 30 days" text in the action's
                // description; change both together.
                alertsDeleted = server.DeleteDeletionAlerts(30);
            }

            // Unlike the other counts this uses concatenation, so an int gives the same result as
            // String.Format.
            return alertsDeleted + " deletion alerts deleted";
        }

        private string UpdateGroups()
        {
            using(new CursorHandler())
            {
                // No count comes back from this call, so only an exception would tell the user
                // anything went wrong.
                server.UpdateBlankFormsGroups();
            }

            return null;
        }

        private string PurgeStages()
        {
            int stagesPurged;
            using(new CursorHandler())
            {
                stagesPurged = server.PurgeStages();
            }

            // For example, a return of 0 gives "0 stages purged".
            return String.Format("{0} stages purged", stagesPurged);
        }

        /// <summary>
        /// This is the one handler that checks server for null. Without a loaded server it still
        /// shows the dialog, then does nothing and reports nothing.
        /// </summary>
        private string RetrieveProcedures()
        {
            // Nothing is saved if the dialog is cancelled. The dialog is disposed when the block
            // exits.
            using(FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // The wait cursor starts after the dialog closes, so it covers only the
                    // retrieval and not the time spent choosing a folder.
                    using(new CursorHandler())
                    {
                        if (server != null)
                        {
                            // The chosen path is passed exactly as the dialog returned it.
                            server.RetrieveLatestProcedures(folderBrowserDialog.SelectedPath);
                        }
                    }
                }
            }

            return null;
        }

        private string RunEventViewer()
        {
            // Starts the Windows Event Viewer snap-in through the shell and does not wait for it
            // to close. The empty string means there is nothing to report.
            System.Diagnostics.Process.Start("eventvwr.msc");
            return "";
        }
	}
}
