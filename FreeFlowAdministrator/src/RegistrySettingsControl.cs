/*
 * Shows the engine's settings in a scrollable Windows Forms page, writes them back when the user
 * applies changes, and starts or stops the local engine service. The constructor finds the
 * service, shows its status and builds the side action list. It then copies every RegistrySettings
 * property into its control, and ApplyChanges copies them back in the same order. Start and stop
 * requests wait for the target service state on a thread-pool thread through an asynchronous
 * delegate, and the completion callback moves back to the UI thread to refresh the status label
 * and the action list. The engineService and registrySettings fields are set once in the
 * constructor and shared by every later handler.
 */
namespace FreeFlowAdministrator
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ServiceProcess;
	using FreeFlow.Administration;
	/// <summary>
	/// A user control that pairs a settings form with an action panel; its work is done in the
	/// constructor and in delegates run from the action panel or from check-box events.
	/// </summary>
	public class RegistrySettingsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Docked on the right; UpdateActions replaces its Actions list, and each entry calls one
		/// of the string-returning methods below.
		/// </summary>
		private UIActionsControl uiActionsControl;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown scriptTimeoutTextBox;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown jscriptNetTimeoutTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox activateCallerIdCheckBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown queryTimeoutTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown loginTimeoutTextBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox forceCaseSensitiveRolesCheckBox;
		private System.Windows.Forms.CheckBox forceCaseSensitiveAuthenticationCheckBox;
		private System.Windows.Forms.CheckBox fireWhenchangedOnSubmitCheckBox;
		private System.Windows.Forms.CheckBox staticRoleResolutionCheckBox;
		private System.Windows.Forms.NumericUpDown asyncJobsTextBox;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox allowGuestUserToRaiseFlagCheckBox;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox engineNameTextBox;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox baseUrlTextBox;
		private System.Windows.Forms.CheckBox logToFileCheckBox;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox eventLogFileTextBox;
		private System.Windows.Forms.CheckBox precompileCheckBox;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.Label engineStatusLabel;
		/// <summary>
		/// Created in the constructor and kept for the life of the control, so ApplyChanges writes
		/// through the same instance the form was loaded from.
		/// </summary>
		private FreeFlow.Administration.RegistrySettings registrySettings;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown wfTimeoutTextBox;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label alertGeneratorThreadLabel;
		private System.Windows.Forms.NumericUpDown alertGeneratorPollInterval;
		private System.Windows.Forms.Label alertGeneratorPollLabel;
		private System.Windows.Forms.CheckBox alertGeneratorEnabled;
		private System.Windows.Forms.NumericUpDown alertGeneratorBatchSize;
		private System.Windows.Forms.Label alertGeneratorBatchLabel;
		private System.Windows.Forms.NumericUpDown alertGeneratorThreadCount;
		private System.Windows.Forms.NumericUpDown eventManagerThreadCount;
		private System.Windows.Forms.Label eventManagerThreadLabel;
		private System.Windows.Forms.NumericUpDown eventManagerPollInterval;
		private System.Windows.Forms.Label eventManagerPollLabel;
		private System.Windows.Forms.CheckBox eventManagerEnabled;
		private System.Windows.Forms.NumericUpDown eventManagerBatchSize;
		private System.Windows.Forms.Label eventManagerBatchLabel;
        /// <summary>
        /// Fills everything left of the action panel and holds all the other controls, so the long
        /// form can scroll.
        /// </summary>
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private GroupBox groupControl1;
        private GroupBox groupControl3;
        private GroupBox groupControl2;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox emailConnectionString;

		// Service registered by the server app
		ServiceController engineService;

		/// <summary>
		/// InitializeComponent has to run first, because every later step writes into controls it
		/// creates. The services are enumerated only once, so a service installed after the control
		/// is built is not found.
		/// </summary>
		public RegistrySettingsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Get the services on the local machine.
			ServiceController[] services = ServiceController.GetServices();

			//Get the status and display.
			foreach (ServiceController svc in services)
			{
				// The first service with either name is used. If none matches, engineService stays
				// null and every service action and status check treats the engine as absent.
				if (svc.ServiceName == "e-Work Engine" || svc.ServiceName == "Metastorm Process Engine")													
				{
					engineService = svc;
					break;
				}
			}

			// The status and actions are set up before the registry is read, so they are in place
			// even if reading fails below.
			ShowEngineStatus();
			UpdateActions();

			// Get current settings from registry and set the text boxes
			// to these values

			registrySettings = new RegistrySettings();

			// A SecurityException leaves earlier fields filled and later ones showing designer
			// placeholder text, and then disables the whole control.
			try
			{
				// Every numeric box accepts 0 to 100000, from the default Minimum and the designer
				// Maximum, with no decimal places.
				scriptTimeoutTextBox.Value =  (decimal)registrySettings.ScriptTimeout;

				jscriptNetTimeoutTextBox.Value =  (decimal)registrySettings.JScriptNetScriptTimeout;

				activateCallerIdCheckBox.Checked = registrySettings.ActivateCallerId;

				queryTimeoutTextBox.Value =  (decimal)registrySettings.QueryTimeout;

				loginTimeoutTextBox.Value =  (decimal)registrySettings.LoginTimeout;

				forceCaseSensitiveAuthenticationCheckBox.Checked =  registrySettings.CaseSensitiveAuthentication;

				forceCaseSensitiveRolesCheckBox.Checked = registrySettings.CaseSensitiveRoleEvaluation;

				fireWhenchangedOnSubmitCheckBox.Checked = registrySettings.FireWhenChangedOnSubmit;

				staticRoleResolutionCheckBox.Checked = registrySettings.StaticRoleResolution;

				asyncJobsTextBox.Value = (decimal)registrySettings.MaximumSimultaneousAsynchronousJobs;

				allowGuestUserToRaiseFlagCheckBox.Checked = registrySettings.AllowGuestUserToRaiseFlag;

				engineNameTextBox.Text = registrySettings.EngineName;

				baseUrlTextBox.Text = registrySettings.BaseUrl;

				precompileCheckBox.Checked = registrySettings.PrecompileJScriptNet;

				wfTimeoutTextBox.Value = (decimal)registrySettings.WorkflowTimeout;

				emailConnectionString.Text = registrySettings.EmailConnectionString;

				logToFileCheckBox.Checked = registrySettings.LogEventLogEntriesToFile;

				eventLogFileTextBox.Text = registrySettings.LogFile;

				// Setting Checked raises CheckedChanged only when the value actually changes. When
				// the stored value equals the designer default, no event fires, so the enabled
				// state is applied explicitly here.
				EnableLogTextBox();

                // Checked is set before the three values, and a NumericUpDown accepts a value
                // while disabled, so this order does not change what is loaded.
                eventManagerEnabled.Checked = registrySettings.EventManagerEnabled;

                eventManagerBatchSize.Value = (decimal)registrySettings.EventManagerBatchSize;

                eventManagerPollInterval.Value = (decimal)registrySettings.EventManagerPollInterval;

                eventManagerThreadCount.Value = (decimal)registrySettings.EventManagerThreadCount;

                // This is called explicitly for the same reason as EnableLogTextBox above.
                EnableEventManager();

                alertGeneratorEnabled.Checked = registrySettings.AlertGeneratorEnabled;

                alertGeneratorBatchSize.Value = (decimal)registrySettings.AlertGeneratorBatchSize;

                alertGeneratorPollInterval.Value = (decimal)registrySettings.AlertGeneratorPollInterval;

                alertGeneratorThreadCount.Value = (decimal)registrySettings.AlertGeneratorThreadCount;

                // This is called explicitly for the same reason as EnableLogTextBox above.
                EnableAlertGenerator();

            }
			catch (System.Security.SecurityException)
			{
				infoLabel.Text = "Unable to access one or more registry keys on the local machine. Check your access rights";
				// The new font copies the label's current font with only the style changed to
				// bold, so its family and size stay as the designer set them.
				System.Drawing.Font newFont = new System.Drawing.Font(infoLabel.Font, System.Drawing.FontStyle.Bold);
				infoLabel.Font = newFont;
				// Disabling the user control also disables its children, including the action
				// panel, so neither Apply changes nor the service actions can be used after a
				// failed read.
				this.Enabled = false;
			}
		}

		/// <summary>
		/// Builds the side-panel action list from the current service state; it is called once from
		/// the constructor and again from WaitedCallBack after each start or stop wait.
		/// </summary>
		private void UpdateActions()
		{
			UIActionList actions = new UIActionList();

			// Apply changes is always the first entry, whatever the service state.
			actions.Add
				("Apply changes", 
				"Apply any changes made. Some of these changes may require a restart of the engine",
				new ActionExecuteDelegate(ApplyChanges));

			// Start is offered only when the service is stopped, and Stop only when it is running.
			// In pending states, or with no service found, neither is listed. The list is rebuilt
			// and replaced as a whole on every call.
			if (engineService != null && engineService.Status == ServiceControllerStatus.Stopped)
			{
				actions.Add
					("Start engine", 
					"Start the engine on this machine",
					new ActionExecuteDelegate(StartEngine));
			}
			if (engineService != null && engineService.Status == ServiceControllerStatus.Running)
			{
				actions.Add
					("Stop engine", 
					"Stop the engine on this machine",
					new ActionExecuteDelegate(StopEngine));
			}
			// RegEdit and Event Viewer come last and, like Apply changes, are listed even when no
			// engine service was found.
			actions.Add
				("Run RegEdit", 
				"Modify engine settings directly through the registry",
				new ActionExecuteDelegate(RunRegEdit));
			actions.Add
				("Run Event Viewer", 
				"View engine messages written to the event log",
				new ActionExecuteDelegate(RunEventViewer));

			// The old list is replaced as a whole, so an action that no longer applies, such as
			// Start once the service is running, disappears.
			uiActionsControl.Actions = actions;	

		}
		private void ShowEngineStatus()
		{
			// A null service means neither of the two service names was found when the control was
			// built.
			if (engineService == null)
			{
				engineStatusLabel.Text = "Engine status: No engine found";
			}
			else
			{
				// ToString gives the enum member name, so a pending service shows as, for example,
				// "Engine status: StartPending".
				engineStatusLabel.Text = "Engine status: " + engineService.Status.ToString();
			}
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
					// components is initialised to null and InitializeComponent never assigns it,
					// so this check skips the call.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrySettingsControl));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.scriptTimeoutTextBox = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.jscriptNetTimeoutTextBox = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.activateCallerIdCheckBox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.queryTimeoutTextBox = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.loginTimeoutTextBox = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.forceCaseSensitiveAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
            this.forceCaseSensitiveRolesCheckBox = new System.Windows.Forms.CheckBox();
            this.fireWhenchangedOnSubmitCheckBox = new System.Windows.Forms.CheckBox();
            this.staticRoleResolutionCheckBox = new System.Windows.Forms.CheckBox();
            this.asyncJobsTextBox = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.allowGuestUserToRaiseFlagCheckBox = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.engineNameTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.baseUrlTextBox = new System.Windows.Forms.TextBox();
            this.logToFileCheckBox = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.eventLogFileTextBox = new System.Windows.Forms.TextBox();
            this.precompileCheckBox = new System.Windows.Forms.CheckBox();
            this.infoLabel = new System.Windows.Forms.Label();
            this.engineStatusLabel = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.wfTimeoutTextBox = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.alertGeneratorBatchLabel = new System.Windows.Forms.Label();
            this.alertGeneratorBatchSize = new System.Windows.Forms.NumericUpDown();
            this.alertGeneratorEnabled = new System.Windows.Forms.CheckBox();
            this.alertGeneratorPollLabel = new System.Windows.Forms.Label();
            this.alertGeneratorPollInterval = new System.Windows.Forms.NumericUpDown();
            this.alertGeneratorThreadLabel = new System.Windows.Forms.Label();
            this.alertGeneratorThreadCount = new System.Windows.Forms.NumericUpDown();
            this.eventManagerThreadCount = new System.Windows.Forms.NumericUpDown();
            this.eventManagerThreadLabel = new System.Windows.Forms.Label();
            this.eventManagerPollInterval = new System.Windows.Forms.NumericUpDown();
            this.eventManagerPollLabel = new System.Windows.Forms.Label();
            this.eventManagerEnabled = new System.Windows.Forms.CheckBox();
            this.eventManagerBatchSize = new System.Windows.Forms.NumericUpDown();
            this.eventManagerBatchLabel = new System.Windows.Forms.Label();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupControl3 = new System.Windows.Forms.GroupBox();
            this.groupControl2 = new System.Windows.Forms.GroupBox();
            this.groupControl1 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.emailConnectionString = new System.Windows.Forms.TextBox();
            this.uiActionsControl = new FreeFlowAdministrator.UIActionsControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptTimeoutTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jscriptNetTimeoutTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryTimeoutTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginTimeoutTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.asyncJobsTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wfTimeoutTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertGeneratorBatchSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertGeneratorPollInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertGeneratorThreadCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventManagerThreadCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventManagerPollInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventManagerBatchSize)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            this.groupControl3.SuspendLayout();
            this.groupControl2.SuspendLayout();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(626, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 16);
            this.label1.TabIndex = 34;
            this.label1.Text = "JScript and VBScript timeout:";
            // 
            // scriptTimeoutTextBox
            // 
            this.scriptTimeoutTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptTimeoutTextBox.Location = new System.Drawing.Point(223, 14);
            this.scriptTimeoutTextBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.scriptTimeoutTextBox.Name = "scriptTimeoutTextBox";
            this.scriptTimeoutTextBox.Size = new System.Drawing.Size(64, 20);
            this.scriptTimeoutTextBox.TabIndex = 36;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(293, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 37;
            this.label2.Text = "seconds";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(293, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 40;
            this.label3.Text = "seconds";
            // 
            // jscriptNetTimeoutTextBox
            // 
            this.jscriptNetTimeoutTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.jscriptNetTimeoutTextBox.Location = new System.Drawing.Point(223, 38);
            this.jscriptNetTimeoutTextBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.jscriptNetTimeoutTextBox.Name = "jscriptNetTimeoutTextBox";
            this.jscriptNetTimeoutTextBox.Size = new System.Drawing.Size(64, 20);
            this.jscriptNetTimeoutTextBox.TabIndex = 39;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 16);
            this.label4.TabIndex = 38;
            this.label4.Text = "JScript.NET timeout:";
            // 
            // activateCallerIdCheckBox
            // 
            this.activateCallerIdCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.activateCallerIdCheckBox.Location = new System.Drawing.Point(14, 313);
            this.activateCallerIdCheckBox.Name = "activateCallerIdCheckBox";
            this.activateCallerIdCheckBox.Size = new System.Drawing.Size(120, 24);
            this.activateCallerIdCheckBox.TabIndex = 41;
            this.activateCallerIdCheckBox.Text = "Activate caller ID";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(293, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 16);
            this.label5.TabIndex = 44;
            this.label5.Text = "seconds";
            // 
            // queryTimeoutTextBox
            // 
            this.queryTimeoutTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.queryTimeoutTextBox.Location = new System.Drawing.Point(223, 62);
            this.queryTimeoutTextBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.queryTimeoutTextBox.Name = "queryTimeoutTextBox";
            this.queryTimeoutTextBox.Size = new System.Drawing.Size(64, 20);
            this.queryTimeoutTextBox.TabIndex = 43;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(6, 64);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 16);
            this.label6.TabIndex = 42;
            this.label6.Text = "Query timeout:";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(293, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 47;
            this.label7.Text = "seconds";
            // 
            // loginTimeoutTextBox
            // 
            this.loginTimeoutTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginTimeoutTextBox.Location = new System.Drawing.Point(223, 86);
            this.loginTimeoutTextBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.loginTimeoutTextBox.Name = "loginTimeoutTextBox";
            this.loginTimeoutTextBox.Size = new System.Drawing.Size(64, 20);
            this.loginTimeoutTextBox.TabIndex = 46;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(6, 88);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 16);
            this.label8.TabIndex = 45;
            this.label8.Text = "Login timeout:";
            // 
            // forceCaseSensitiveAuthenticationCheckBox
            // 
            this.forceCaseSensitiveAuthenticationCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.forceCaseSensitiveAuthenticationCheckBox.Location = new System.Drawing.Point(14, 337);
            this.forceCaseSensitiveAuthenticationCheckBox.Name = "forceCaseSensitiveAuthenticationCheckBox";
            this.forceCaseSensitiveAuthenticationCheckBox.Size = new System.Drawing.Size(176, 24);
            this.forceCaseSensitiveAuthenticationCheckBox.TabIndex = 50;
            this.forceCaseSensitiveAuthenticationCheckBox.Text = "Case-sensitive authentication";
            // 
            // forceCaseSensitiveRolesCheckBox
            // 
            this.forceCaseSensitiveRolesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.forceCaseSensitiveRolesCheckBox.Location = new System.Drawing.Point(14, 361);
            this.forceCaseSensitiveRolesCheckBox.Name = "forceCaseSensitiveRolesCheckBox";
            this.forceCaseSensitiveRolesCheckBox.Size = new System.Drawing.Size(176, 24);
            this.forceCaseSensitiveRolesCheckBox.TabIndex = 49;
            this.forceCaseSensitiveRolesCheckBox.Text = "Case-sensitive role evaluation";
            // 
            // fireWhenchangedOnSubmitCheckBox
            // 
            this.fireWhenchangedOnSubmitCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fireWhenchangedOnSubmitCheckBox.Location = new System.Drawing.Point(192, 313);
            this.fireWhenchangedOnSubmitCheckBox.Name = "fireWhenchangedOnSubmitCheckBox";
            this.fireWhenchangedOnSubmitCheckBox.Size = new System.Drawing.Size(184, 24);
            this.fireWhenchangedOnSubmitCheckBox.TabIndex = 51;
            this.fireWhenchangedOnSubmitCheckBox.Text = "Fire \'When Changed\' on submit";
            // 
            // staticRoleResolutionCheckBox
            // 
            this.staticRoleResolutionCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.staticRoleResolutionCheckBox.Location = new System.Drawing.Point(192, 337);
            this.staticRoleResolutionCheckBox.Name = "staticRoleResolutionCheckBox";
            this.staticRoleResolutionCheckBox.Size = new System.Drawing.Size(184, 24);
            this.staticRoleResolutionCheckBox.TabIndex = 52;
            this.staticRoleResolutionCheckBox.Text = "Static role resolution";
            // 
            // asyncJobsTextBox
            // 
            this.asyncJobsTextBox.Location = new System.Drawing.Point(245, 289);
            this.asyncJobsTextBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.asyncJobsTextBox.Name = "asyncJobsTextBox";
            this.asyncJobsTextBox.Size = new System.Drawing.Size(64, 20);
            this.asyncJobsTextBox.TabIndex = 54;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 291);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(229, 16);
            this.label9.TabIndex = 53;
            this.label9.Text = "Maximum simultaneous asynchronous jobs:";
            // 
            // allowGuestUserToRaiseFlagCheckBox
            // 
            this.allowGuestUserToRaiseFlagCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowGuestUserToRaiseFlagCheckBox.Location = new System.Drawing.Point(192, 361);
            this.allowGuestUserToRaiseFlagCheckBox.Name = "allowGuestUserToRaiseFlagCheckBox";
            this.allowGuestUserToRaiseFlagCheckBox.Size = new System.Drawing.Size(256, 24);
            this.allowGuestUserToRaiseFlagCheckBox.TabIndex = 55;
            this.allowGuestUserToRaiseFlagCheckBox.Text = "Allow guest user to raise flags (version 7.0+)";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 391);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 16);
            this.label10.TabIndex = 56;
            this.label10.Text = "Engine name:";
            // 
            // engineNameTextBox
            // 
            this.engineNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.engineNameTextBox.Location = new System.Drawing.Point(88, 391);
            this.engineNameTextBox.Name = "engineNameTextBox";
            this.engineNameTextBox.Size = new System.Drawing.Size(574, 20);
            this.engineNameTextBox.TabIndex = 57;
            this.engineNameTextBox.Text = "engineNameTextBox";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 415);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 16);
            this.label11.TabIndex = 58;
            this.label11.Text = "Base URL:";
            // 
            // baseUrlTextBox
            // 
            this.baseUrlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.baseUrlTextBox.Location = new System.Drawing.Point(88, 415);
            this.baseUrlTextBox.Name = "baseUrlTextBox";
            this.baseUrlTextBox.Size = new System.Drawing.Size(574, 20);
            this.baseUrlTextBox.TabIndex = 59;
            this.baseUrlTextBox.Text = "baseUrlTextBox";
            // 
            // logToFileCheckBox
            // 
            this.logToFileCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.logToFileCheckBox.Location = new System.Drawing.Point(14, 441);
            this.logToFileCheckBox.Name = "logToFileCheckBox";
            this.logToFileCheckBox.Size = new System.Drawing.Size(192, 16);
            this.logToFileCheckBox.TabIndex = 60;
            this.logToFileCheckBox.Text = "Log event log entries to a text file";
            this.logToFileCheckBox.CheckedChanged += new System.EventHandler(this.logToFileCheckBox_CheckedChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(11, 460);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 16);
            this.label12.TabIndex = 61;
            this.label12.Text = "Event log file:";
            // 
            // eventLogFileTextBox
            // 
            this.eventLogFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eventLogFileTextBox.Location = new System.Drawing.Point(88, 457);
            this.eventLogFileTextBox.Name = "eventLogFileTextBox";
            this.eventLogFileTextBox.Size = new System.Drawing.Size(574, 20);
            this.eventLogFileTextBox.TabIndex = 62;
            this.eventLogFileTextBox.Text = "eventLogFileTextBox";
            // 
            // precompileCheckBox
            // 
            this.precompileCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.precompileCheckBox.Location = new System.Drawing.Point(14, 489);
            this.precompileCheckBox.Name = "precompileCheckBox";
            this.precompileCheckBox.Size = new System.Drawing.Size(184, 16);
            this.precompileCheckBox.TabIndex = 63;
            this.precompileCheckBox.Text = "Precompile JScript.NET scripts";
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.Location = new System.Drawing.Point(360, 46);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(298, 101);
            this.infoLabel.TabIndex = 64;
            this.infoLabel.Text = "Any changes made here will affect the engine running on this machine. You may nee" +
                "d to restart the engine for the changes to take effect";
            // 
            // engineStatusLabel
            // 
            this.engineStatusLabel.Location = new System.Drawing.Point(9, 542);
            this.engineStatusLabel.Name = "engineStatusLabel";
            this.engineStatusLabel.Size = new System.Drawing.Size(344, 16);
            this.engineStatusLabel.TabIndex = 65;
            this.engineStatusLabel.Text = "Engine status:";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(293, 111);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(48, 16);
            this.label13.TabIndex = 68;
            this.label13.Text = "seconds";
            // 
            // wfTimeoutTextBox
            // 
            this.wfTimeoutTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wfTimeoutTextBox.Location = new System.Drawing.Point(223, 109);
            this.wfTimeoutTextBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.wfTimeoutTextBox.Name = "wfTimeoutTextBox";
            this.wfTimeoutTextBox.Size = new System.Drawing.Size(64, 20);
            this.wfTimeoutTextBox.TabIndex = 67;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(6, 111);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(218, 16);
            this.label14.TabIndex = 66;
            this.label14.Text = "Windows Workflow timeout (version 7.6+):";
            // 
            // alertGeneratorBatchLabel
            // 
            this.alertGeneratorBatchLabel.AutoSize = true;
            this.alertGeneratorBatchLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertGeneratorBatchLabel.Location = new System.Drawing.Point(6, 45);
            this.alertGeneratorBatchLabel.Name = "alertGeneratorBatchLabel";
            this.alertGeneratorBatchLabel.Size = new System.Drawing.Size(159, 13);
            this.alertGeneratorBatchLabel.TabIndex = 0;
            this.alertGeneratorBatchLabel.Text = "Batch size threshhold for thread:";
            // 
            // alertGeneratorBatchSize
            // 
            this.alertGeneratorBatchSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertGeneratorBatchSize.Location = new System.Drawing.Point(181, 43);
            this.alertGeneratorBatchSize.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.alertGeneratorBatchSize.Name = "alertGeneratorBatchSize";
            this.alertGeneratorBatchSize.Size = new System.Drawing.Size(64, 20);
            this.alertGeneratorBatchSize.TabIndex = 68;
            // 
            // alertGeneratorEnabled
            // 
            this.alertGeneratorEnabled.AutoSize = true;
            this.alertGeneratorEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertGeneratorEnabled.Location = new System.Drawing.Point(9, 23);
            this.alertGeneratorEnabled.Name = "alertGeneratorEnabled";
            this.alertGeneratorEnabled.Size = new System.Drawing.Size(65, 17);
            this.alertGeneratorEnabled.TabIndex = 69;
            this.alertGeneratorEnabled.Text = "Enabled";
            this.alertGeneratorEnabled.UseVisualStyleBackColor = true;
            this.alertGeneratorEnabled.CheckedChanged += new System.EventHandler(this.alertGeneratorEnabled_CheckedChanged);
            // 
            // alertGeneratorPollLabel
            // 
            this.alertGeneratorPollLabel.AutoSize = true;
            this.alertGeneratorPollLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertGeneratorPollLabel.Location = new System.Drawing.Point(6, 71);
            this.alertGeneratorPollLabel.Name = "alertGeneratorPollLabel";
            this.alertGeneratorPollLabel.Size = new System.Drawing.Size(96, 13);
            this.alertGeneratorPollLabel.TabIndex = 70;
            this.alertGeneratorPollLabel.Text = "Poll Interval (secs):";
            // 
            // alertGeneratorPollInterval
            // 
            this.alertGeneratorPollInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertGeneratorPollInterval.Location = new System.Drawing.Point(181, 69);
            this.alertGeneratorPollInterval.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.alertGeneratorPollInterval.Name = "alertGeneratorPollInterval";
            this.alertGeneratorPollInterval.Size = new System.Drawing.Size(64, 20);
            this.alertGeneratorPollInterval.TabIndex = 71;
            // 
            // alertGeneratorThreadLabel
            // 
            this.alertGeneratorThreadLabel.AutoSize = true;
            this.alertGeneratorThreadLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertGeneratorThreadLabel.Location = new System.Drawing.Point(7, 95);
            this.alertGeneratorThreadLabel.Name = "alertGeneratorThreadLabel";
            this.alertGeneratorThreadLabel.Size = new System.Drawing.Size(74, 13);
            this.alertGeneratorThreadLabel.TabIndex = 72;
            this.alertGeneratorThreadLabel.Text = "Thread count:";
            // 
            // alertGeneratorThreadCount
            // 
            this.alertGeneratorThreadCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alertGeneratorThreadCount.Location = new System.Drawing.Point(181, 93);
            this.alertGeneratorThreadCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.alertGeneratorThreadCount.Name = "alertGeneratorThreadCount";
            this.alertGeneratorThreadCount.Size = new System.Drawing.Size(64, 20);
            this.alertGeneratorThreadCount.TabIndex = 73;
            // 
            // eventManagerThreadCount
            // 
            this.eventManagerThreadCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventManagerThreadCount.Location = new System.Drawing.Point(183, 95);
            this.eventManagerThreadCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.eventManagerThreadCount.Name = "eventManagerThreadCount";
            this.eventManagerThreadCount.Size = new System.Drawing.Size(64, 20);
            this.eventManagerThreadCount.TabIndex = 73;
            // 
            // eventManagerThreadLabel
            // 
            this.eventManagerThreadLabel.AutoSize = true;
            this.eventManagerThreadLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventManagerThreadLabel.Location = new System.Drawing.Point(6, 97);
            this.eventManagerThreadLabel.Name = "eventManagerThreadLabel";
            this.eventManagerThreadLabel.Size = new System.Drawing.Size(74, 13);
            this.eventManagerThreadLabel.TabIndex = 72;
            this.eventManagerThreadLabel.Text = "Thread count:";
            // 
            // eventManagerPollInterval
            // 
            this.eventManagerPollInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventManagerPollInterval.Location = new System.Drawing.Point(183, 69);
            this.eventManagerPollInterval.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.eventManagerPollInterval.Name = "eventManagerPollInterval";
            this.eventManagerPollInterval.Size = new System.Drawing.Size(64, 20);
            this.eventManagerPollInterval.TabIndex = 71;
            // 
            // eventManagerPollLabel
            // 
            this.eventManagerPollLabel.AutoSize = true;
            this.eventManagerPollLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventManagerPollLabel.Location = new System.Drawing.Point(5, 71);
            this.eventManagerPollLabel.Name = "eventManagerPollLabel";
            this.eventManagerPollLabel.Size = new System.Drawing.Size(96, 13);
            this.eventManagerPollLabel.TabIndex = 70;
            this.eventManagerPollLabel.Text = "Poll Interval (secs):";
            // 
            // eventManagerEnabled
            // 
            this.eventManagerEnabled.AutoSize = true;
            this.eventManagerEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventManagerEnabled.Location = new System.Drawing.Point(8, 23);
            this.eventManagerEnabled.Name = "eventManagerEnabled";
            this.eventManagerEnabled.Size = new System.Drawing.Size(65, 17);
            this.eventManagerEnabled.TabIndex = 69;
            this.eventManagerEnabled.Text = "Enabled";
            this.eventManagerEnabled.UseVisualStyleBackColor = true;
            this.eventManagerEnabled.CheckedChanged += new System.EventHandler(this.eventManagerEnabled_CheckedChanged);
            // 
            // eventManagerBatchSize
            // 
            this.eventManagerBatchSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventManagerBatchSize.Location = new System.Drawing.Point(183, 43);
            this.eventManagerBatchSize.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.eventManagerBatchSize.Name = "eventManagerBatchSize";
            this.eventManagerBatchSize.Size = new System.Drawing.Size(64, 20);
            this.eventManagerBatchSize.TabIndex = 68;
            // 
            // eventManagerBatchLabel
            // 
            this.eventManagerBatchLabel.AutoSize = true;
            this.eventManagerBatchLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eventManagerBatchLabel.Location = new System.Drawing.Point(5, 45);
            this.eventManagerBatchLabel.Name = "eventManagerBatchLabel";
            this.eventManagerBatchLabel.Size = new System.Drawing.Size(159, 13);
            this.eventManagerBatchLabel.TabIndex = 0;
            this.eventManagerBatchLabel.Text = "Batch size threshhold for thread:";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.emailConnectionString);
            this.xtraScrollableControl1.Controls.Add(this.label15);
            this.xtraScrollableControl1.Controls.Add(this.groupControl3);
            this.xtraScrollableControl1.Controls.Add(this.groupControl2);
            this.xtraScrollableControl1.Controls.Add(this.groupControl1);
            this.xtraScrollableControl1.Controls.Add(this.engineStatusLabel);
            this.xtraScrollableControl1.Controls.Add(this.precompileCheckBox);
            this.xtraScrollableControl1.Controls.Add(this.infoLabel);
            this.xtraScrollableControl1.Controls.Add(this.eventLogFileTextBox);
            this.xtraScrollableControl1.Controls.Add(this.label9);
            this.xtraScrollableControl1.Controls.Add(this.label12);
            this.xtraScrollableControl1.Controls.Add(this.asyncJobsTextBox);
            this.xtraScrollableControl1.Controls.Add(this.logToFileCheckBox);
            this.xtraScrollableControl1.Controls.Add(this.pictureBox1);
            this.xtraScrollableControl1.Controls.Add(this.baseUrlTextBox);
            this.xtraScrollableControl1.Controls.Add(this.fireWhenchangedOnSubmitCheckBox);
            this.xtraScrollableControl1.Controls.Add(this.label11);
            this.xtraScrollableControl1.Controls.Add(this.activateCallerIdCheckBox);
            this.xtraScrollableControl1.Controls.Add(this.engineNameTextBox);
            this.xtraScrollableControl1.Controls.Add(this.label10);
            this.xtraScrollableControl1.Controls.Add(this.forceCaseSensitiveAuthenticationCheckBox);
            this.xtraScrollableControl1.Controls.Add(this.forceCaseSensitiveRolesCheckBox);
            this.xtraScrollableControl1.Controls.Add(this.allowGuestUserToRaiseFlagCheckBox);
            this.xtraScrollableControl1.Controls.Add(this.staticRoleResolutionCheckBox);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(670, 656);
            this.xtraScrollableControl1.TabIndex = 72;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.alertGeneratorThreadCount);
            this.groupControl3.Controls.Add(this.alertGeneratorPollInterval);
            this.groupControl3.Controls.Add(this.alertGeneratorThreadLabel);
            this.groupControl3.Controls.Add(this.alertGeneratorBatchLabel);
            this.groupControl3.Controls.Add(this.alertGeneratorBatchSize);
            this.groupControl3.Controls.Add(this.alertGeneratorPollLabel);
            this.groupControl3.Controls.Add(this.alertGeneratorEnabled);
            this.groupControl3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl3.Location = new System.Drawing.Point(273, 153);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(267, 126);
            this.groupControl3.TabIndex = 74;
            this.groupControl3.TabStop = false;
            this.groupControl3.Text = "Alert generator";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.eventManagerThreadCount);
            this.groupControl2.Controls.Add(this.eventManagerEnabled);
            this.groupControl2.Controls.Add(this.eventManagerThreadLabel);
            this.groupControl2.Controls.Add(this.eventManagerBatchLabel);
            this.groupControl2.Controls.Add(this.eventManagerPollInterval);
            this.groupControl2.Controls.Add(this.eventManagerBatchSize);
            this.groupControl2.Controls.Add(this.eventManagerPollLabel);
            this.groupControl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl2.Location = new System.Drawing.Point(5, 153);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(262, 126);
            this.groupControl2.TabIndex = 73;
            this.groupControl2.TabStop = false;
            this.groupControl2.Text = "Event manager";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.jscriptNetTimeoutTextBox);
            this.groupControl1.Controls.Add(this.label6);
            this.groupControl1.Controls.Add(this.label7);
            this.groupControl1.Controls.Add(this.label13);
            this.groupControl1.Controls.Add(this.loginTimeoutTextBox);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.label8);
            this.groupControl1.Controls.Add(this.label5);
            this.groupControl1.Controls.Add(this.wfTimeoutTextBox);
            this.groupControl1.Controls.Add(this.queryTimeoutTextBox);
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.scriptTimeoutTextBox);
            this.groupControl1.Controls.Add(this.label4);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.label14);
            this.groupControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.Location = new System.Drawing.Point(5, 9);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(349, 138);
            this.groupControl1.TabIndex = 72;
            this.groupControl1.TabStop = false;
            this.groupControl1.Text = "Timeouts";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(9, 518);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(119, 13);
            this.label15.TabIndex = 75;
            this.label15.Text = "Email connection string:";
            // 
            // emailConnectionString
            // 
            this.emailConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.emailConnectionString.Location = new System.Drawing.Point(135, 515);
            this.emailConnectionString.Name = "emailConnectionString";
            this.emailConnectionString.Size = new System.Drawing.Size(527, 20);
            this.emailConnectionString.TabIndex = 76;
            this.emailConnectionString.Text = "emailConnectionString";
            // 
            // uiActionsControl
            // 
            this.uiActionsControl.Actions = null;
            this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.uiActionsControl.Location = new System.Drawing.Point(670, 0);
            this.uiActionsControl.Name = "uiActionsControl";
            this.uiActionsControl.Size = new System.Drawing.Size(150, 656);
            this.uiActionsControl.TabIndex = 0;
            // 
            // RegistrySettingsControl
            // 
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.uiActionsControl);
            this.Name = "RegistrySettingsControl";
            this.Size = new System.Drawing.Size(820, 656);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptTimeoutTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jscriptNetTimeoutTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryTimeoutTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginTimeoutTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.asyncJobsTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wfTimeoutTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertGeneratorBatchSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertGeneratorPollInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertGeneratorThreadCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventManagerThreadCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventManagerPollInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventManagerBatchSize)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            this.xtraScrollableControl1.PerformLayout();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Copies every control back into registrySettings in the order the constructor read them.
		/// It returns a message as the result of the Apply changes action.
		/// </summary>
		private string ApplyChanges()
		{
			// Only UnauthorizedAccessException is turned into a message. Settings assigned before
			// the failure keep their new values.
			try
			{
				// The values are whole numbers between 0 and 100000, so they neither round nor
				// overflow.
				registrySettings.ScriptTimeout = AdminUserControl.TypedValue(scriptTimeoutTextBox);
				registrySettings.JScriptNetScriptTimeout = AdminUserControl.TypedValue(jscriptNetTimeoutTextBox);
				registrySettings.ActivateCallerId = activateCallerIdCheckBox.Checked;
				registrySettings.QueryTimeout = AdminUserControl.TypedValue(queryTimeoutTextBox);
				registrySettings.LoginTimeout = AdminUserControl.TypedValue(loginTimeoutTextBox);
				registrySettings.CaseSensitiveAuthentication = forceCaseSensitiveAuthenticationCheckBox.Checked;
				registrySettings.CaseSensitiveRoleEvaluation = forceCaseSensitiveRolesCheckBox.Checked;
				registrySettings.FireWhenChangedOnSubmit = fireWhenchangedOnSubmitCheckBox.Checked;
				registrySettings.StaticRoleResolution = staticRoleResolutionCheckBox.Checked;
				registrySettings.MaximumSimultaneousAsynchronousJobs = AdminUserControl.TypedValue(asyncJobsTextBox);
				registrySettings.AllowGuestUserToRaiseFlag = allowGuestUserToRaiseFlagCheckBox.Checked;
				registrySettings.EngineName = engineNameTextBox.Text;
				registrySettings.BaseUrl = baseUrlTextBox.Text;
				registrySettings.LogEventLogEntriesToFile = logToFileCheckBox.Checked;
				registrySettings.LogFile = eventLogFileTextBox.Text;
				registrySettings.PrecompileJScriptNet = precompileCheckBox.Checked;
				registrySettings.WorkflowTimeout = AdminUserControl.TypedValue(wfTimeoutTextBox);
				registrySettings.EmailConnectionString = emailConnectionString.Text;
				registrySettings.EventManagerEnabled = eventManagerEnabled.Checked;
				registrySettings.EventManagerBatchSize = AdminUserControl.TypedValue(eventManagerBatchSize);
				registrySettings.EventManagerPollInterval = AdminUserControl.TypedValue(eventManagerPollInterval);
				registrySettings.EventManagerThreadCount = AdminUserControl.TypedValue(eventManagerThreadCount);
				registrySettings.AlertGeneratorEnabled = alertGeneratorEnabled.Checked;
				registrySettings.AlertGeneratorBatchSize = AdminUserControl.TypedValue(alertGeneratorBatchSize);
				registrySettings.AlertGeneratorPollInterval = AdminUserControl.TypedValue(alertGeneratorPollInterval);
				registrySettings.AlertGeneratorThreadCount = AdminUserControl.TypedValue(alertGeneratorThreadCount);
				// The success text is returned only after the last assignment, so it means every
				// property was set.
				return "The changes have been successfully saved";
			}
			catch (UnauthorizedAccessException)
			{
				// Other exceptions, such as a SecurityException, are not caught here and leave the
				// method.
				return "You do not have the required rights to update the registry on this machine";
			}
		}
		/// <summary>
		/// Starts the registry editor as a separate process and returns without waiting for it.
		/// </summary>
		private string RunRegEdit()
		{
			// The executable is located by name through the shell. An empty result means there is
			// no feedback text to show.
			System.Diagnostics.Process.Start("regedit");
			return "";
		}
		/// <summary>
		/// Process.Start opens the .msc file through the shell's file association; as with
		/// RunRegEdit, the method returns at once with no feedback text.
		/// </summary>
		private string RunEventViewer()
		{
			System.Diagnostics.Process.Start("eventvwr.msc");
			return "";
		}
		/// <summary>
		/// Matches the signature of WaitForStatus, so the delegate's BeginInvoke and EndInvoke can
		/// run the wait asynchronously.
		/// </summary>
		private delegate void WaitForStatusDelegate(ServiceControllerStatus status);
		/// <summary>
		/// Asks the service to start and returns at once. The label shows Starting until
		/// WaitedCallBack replaces it with the status that was reached.
		/// </summary>
		private string StartEngine()
		{
			// A repeated click while the service is already starting does not call Start a second
			// time. The same message is returned whether or not anything was started.
			if (engineService != null && 
				engineService.Status != ServiceControllerStatus.StartPending)
			{
				engineStatusLabel.Text = "Engine status: Starting";
				engineService.Start();

				// The wait runs on a pool thread so the form stays responsive. The action list is
				// refreshed only when WaitedCallBack runs, so until then the start action stays
				// listed.
				WaitForStatusDelegate del = new WaitForStatusDelegate(WaitForStatus);
				// The target state is Running. The state argument is null because WaitedCallBack
				// recovers the delegate from the AsyncResult.
				del.BeginInvoke(ServiceControllerStatus.Running, new AsyncCallback(WaitedCallBack), null);
			}
			return "Starting engine";
		}

		/// <summary>
		/// Works like StartEngine in the other direction: the label changes at once, and
		/// WaitedCallBack refreshes it when the service reaches Stopped or the one-minute wait
		/// ends.
		/// </summary>
		private string StopEngine()
		{
			// A repeated click while the service is already stopping does not call Stop a second
			// time.
			if (engineService != null && 
				engineService.Status != ServiceControllerStatus.StopPending)
			{
				engineStatusLabel.Text = "Engine status: Stopping";
				engineService.Stop();

				WaitForStatusDelegate del = new WaitForStatusDelegate(WaitForStatus);
				del.BeginInvoke(ServiceControllerStatus.Stopped, 
					new AsyncCallback(WaitedCallBack), null);
			}
			return "Stopping engine";
		}
		/// <summary>
		/// Runs on a thread-pool thread through the delegate, so only that thread, not the UI, is
		/// blocked while the service is polled.
		/// </summary>
		private void WaitForStatus(ServiceControllerStatus status)
		{
			// The wait gives up after a minute, so the callback still runs and shows the service's state.
			try
			{
				// For example, passing Running blocks until the service reports Running or 60
				// seconds have passed.
				engineService.WaitForStatus(status, TimeSpan.FromMinutes(1));
			}
			catch (System.ServiceProcess.TimeoutException)
			{
			}
		}
		private void WaitedCallBack(IAsyncResult result)
		{
			// This callback runs on the thread pool thread that did the wait. Invoke re-enters it
			// on the UI thread, because the labels and action list below may only be touched
			// there.
			if (this.InvokeRequired)
			{
				// Invoke blocks the pool thread until the UI-thread call finishes. The return
				// stops the rest of the method from also running off the UI thread.
				this.Invoke(new AsyncCallback(WaitedCallBack), new object[]{result} );
				return;
			}
			//The returned result is passed in that can be cast as AsyncResult. 
			//The AsyncDelegate returns the specific instance of the delegate created
			//to call this method. Can now call EndInvoke on that delegate.		
			WaitForStatusDelegate del = (WaitForStatusDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
			// EndInvoke completes the call begun with BeginInvoke and rethrows, here on the UI
			// thread, any exception from WaitForStatus other than the timeout it catches.
			del.EndInvoke(result);

			// The label is refreshed before the action list, and both show the state that was
			// reached, or the state at the timeout.
			ShowEngineStatus();
			UpdateActions();
			// Passes empty text to the action panel's feedback once the wait has ended.
			uiActionsControl.SetFeedback("");

		}
		/// <summary>
		/// This also fires when the constructor loads a value that differs from the designer
		/// default; the explicit EnableLogTextBox call after loading then gives the same result.
		/// </summary>
		private void logToFileCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableLogTextBox();
		}
		private void EnableLogTextBox()
		{
			// The file path can be edited only while logging to a file is switched on. Its text is
			// saved whether or not the box is enabled.
			eventLogFileTextBox.Enabled = logToFileCheckBox.Checked;
		}
		/// <summary>
		/// Works like logToFileCheckBox_CheckedChanged, for the event manager group.
		/// </summary>
		private void eventManagerEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableEventManager();
		}
		/// <summary>
		/// All six controls always share one enabled state, taken from the single check box.
		/// </summary>
		private void EnableEventManager()
		{
			// The batch size, poll interval and thread count, with their labels, are editable only
			// while the event manager is enabled. Their values are still saved when it is
			// disabled.
			eventManagerBatchSize.Enabled = eventManagerEnabled.Checked;
			eventManagerBatchLabel.Enabled = eventManagerEnabled.Checked;
			eventManagerPollInterval.Enabled = eventManagerEnabled.Checked;
			eventManagerPollLabel.Enabled = eventManagerEnabled.Checked;
			eventManagerThreadCount.Enabled = eventManagerEnabled.Checked;
			eventManagerThreadLabel.Enabled = eventManagerEnabled.Checked;
		}
		/// <summary>
		/// Keeps the alert generator fields in step with its Enabled check box.
		/// </summary>
		private void alertGeneratorEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableAlertGenerator();
		}

		private void EnableAlertGenerator()
		{
			// This follows the same rule as EnableEventManager, applied to the alert generator
			// group.
			alertGeneratorBatchSize.Enabled = alertGeneratorEnabled.Checked;
			alertGeneratorBatchLabel.Enabled = alertGeneratorEnabled.Checked;
			alertGeneratorPollInterval.Enabled = alertGeneratorEnabled.Checked;
			alertGeneratorPollLabel.Enabled = alertGeneratorEnabled.Checked;
			alertGeneratorThreadCount.Enabled = alertGeneratorEnabled.Checked;
			alertGeneratorThreadLabel.Enabled = alertGeneratorEnabled.Checked;
		}
	}
}
