/*
 * Hosts a form-filling control above a docked Submit/Cancel button bar and drives an ActionPage
 * through it. StartBlankForm and StartAction load a form into the ActionPage, and HandleForm shows
 * it. Submit copies the control values back into that form, validates them and submits. It then
 * either reports completion or loads the next action in the same folder. Events from the inner
 * form control are routed to Submit, Cancel or a refill round trip, or re-raised with this control
 * as sender. The Connection setter passes the connection on to the ActionPage, so both share it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	#region ActionPageControl

	public class ActionPageControl : FreeFlow.WinFormsControls.ConnectableControl
	{
		private System.Windows.Forms.Button submitButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel panel2;
		private FormControl formControl;
		private System.Windows.Forms.Panel buttonPanel;
		/// <summary>
		/// Created once in the constructor and kept for the control's life; every form, folder,
		/// submit, cancel and refill call goes through it.
		/// </summary>
		private ActionPage actionPage;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.Container components = null;

		public ActionPageControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			actionPage = new ActionPage();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Child controls are disposed by the base class; only the designer container is
				// handled here.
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
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.submitButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.formControl = new FreeFlow.WinFormsControls.FormControl();
            this.buttonPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.submitButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 264);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(544, 40);
            this.buttonPanel.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(464, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // submitButton
            // 
            this.submitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.submitButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.submitButton.Location = new System.Drawing.Point(384, 8);
            this.submitButton.Name = "submitButton";
            this.submitButton.Size = new System.Drawing.Size(75, 23);
            this.submitButton.TabIndex = 0;
            this.submitButton.Text = "Submit";
            this.submitButton.Click += new System.EventHandler(this.submitButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.formControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(544, 264);
            this.panel2.TabIndex = 2;
            // 
            // formControl
            // 
            this.formControl.AutoScroll = true;
            this.formControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formControl.Location = new System.Drawing.Point(0, 0);
            this.formControl.Name = "formControl";
            this.formControl.Size = new System.Drawing.Size(544, 264);
            this.formControl.TabIndex = 1;
            this.formControl.OpenBlankForm += new System.EventHandler<FreeFlow.Client.Events.OpenBlankFormEventArgs>(this.formControl_OpenBlankForm);
            this.formControl.SubmitForm += new System.EventHandler(this.formControl_SubmitForm);
            this.formControl.CancelForm += new System.EventHandler(this.formControl_CancelForm);
            this.formControl.RefillForm += new System.EventHandler<FreeFlow.Client.Events.RefillFormEventArgs>(this.formControl_RefillForm);
            this.formControl.OpenFolder += new System.EventHandler<FreeFlow.Client.Events.OpenFolderEventArgs>(this.formControl_OpenFolder);
            // 
            // ActionPageControl
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.buttonPanel);
            this.Name = "ActionPageControl";
            this.Size = new System.Drawing.Size(544, 304);
            this.buttonPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		[
		Description("The connection used to connect to the engine"),
        Category("FreeFlow")
		]
		public override Connection Connection
		{
			// Only the setter is overridden; it keeps the base control and the ActionPage on the
			// same connection.
			set
			{
				base.Connection = value;
				actionPage.Connection = value;
			}
		}

		/// <summary>
		/// Height needed to show the whole form plus the button bar, e.g. 264 + 40 = 304; with no
		/// form loaded it falls back to the current height.
		/// </summary>
		public int PreferredHeight
		{
			get
			{
				if (actionPage.Form != null)
				{
					return (actionPage.Form.Height + buttonPanel.Height);
				}
				return this.Height;
			}
		}

		/// <summary>
		/// Width of the loaded form, or the current width when there is none.
		/// </summary>
		public int PreferredWidth
		{
			get
			{
				if (actionPage.Form != null)
				{
					return actionPage.Form.Width;
				}
				return this.Width;
			}
		}

		public Size PreferredControlSize
		{
			get
			{
				return new Size(PreferredWidth, PreferredHeight);
			}
		}

		public String FolderName
		{
			get
			{
				return actionPage.FolderName;
			}
		}

		[
		Category("FreeFlow")
		]
		public event EventHandler SubmitActionForm;

		private void submitButton_Click(object sender, System.EventArgs e)
		{
			Submit();
		}

		/// <summary>
		/// Entries are copied into the form first so validation and submission see the user's
		/// latest input. If validation fails nothing else happens. Any folder returned is announced
		/// first. Then SubmitActionForm fires when there is no follow-on action; otherwise the
		/// named action starts in the ActionPage's current folder.
		/// </summary>
		public void Submit()
		{
			formControl.UpdateFormValues(actionPage.Form);
            string actionName;
            string folderName;

			if (formControl.ValidateFields())
			{
				actionPage.Submit(out actionName, out folderName);
                if (folderName != null)
                {
                    OnOpenFolder(new FreeFlow.Client.Events.OpenFolderEventArgs(folderName));
                }
				if (actionName == null)
				{
					OnSubmitActionForm();
				}
				else
				{
					StartAction(actionPage.FolderId, actionName);
				}
			}
		}

		private void OnSubmitActionForm()
		{
			if (SubmitActionForm != null) SubmitActionForm(this, EventArgs.Empty);
		}

		private void formControl_SubmitForm(object sender, System.EventArgs e)
		{
			Submit();
		}

		[
		Category("FreeFlow")
		]
		public event EventHandler CancelActionForm;

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Cancel();
		}

		public void Cancel()
		{
			actionPage.Cancel();
			// The ActionPage is cancelled before listeners are told.
			if (CancelActionForm != null) CancelActionForm(this, EventArgs.Empty);
		}

		private void formControl_CancelForm(object sender, System.EventArgs e)
		{
			Cancel();
		}

		public void StartBlankForm(String processName, String actionName)
		{
			actionPage.StartBlankForm(processName, actionName);
			HandleForm();
		}

		public void StartBlankForm(String processName)
		{
			// Passes String.Empty, not null, as the action name.
			StartBlankForm(processName, String.Empty);
		}

		public void StartAction(String folderId, String actionName)
		{
			actionPage.StartAction(folderId, actionName);
			HandleForm();
		}

		private void HandleForm()
		{
			// With no form, a confirm page shows only a prompt label. Any other page counts as
			// submitted at once. Either way the previous page's controls and label go.
			if (actionPage.Form == null)
			{
				// Disposing a child removes it from the collection, so index 0 names the next one
				// until the collection is empty.
				while (formControl.Controls.Count > 0)
					formControl.Controls[0].Dispose();
				if (actionPage.Confirm)
				{
					Label label = new Label();
					label.TextAlign = ContentAlignment.MiddleCenter;
					label.Text = "Are you sure?";
					label.Dock = DockStyle.Fill;
					formControl.Controls.Add(label);
				}
				else
					OnSubmitActionForm();
			}
			else
				formControl.Populate(actionPage.Form);
		}

		/// <summary>
		/// Current entries are copied into the form before the ActionPage refills from the changed
		/// field; the refreshed form is then pushed back into the existing controls.
		/// </summary>
		private void formControl_RefillForm(object sender, FreeFlow.Client.Events.RefillFormEventArgs e)
		{
            formControl.UpdateFormValues(actionPage.Form);
			actionPage.Refill(e.UpdatedField);
			formControl.PopulateControls(actionPage.Form);
		}

		private void formControl_OpenBlankForm(object sender, FreeFlow.Client.Events.OpenBlankFormEventArgs e)
		{
			// Re-raised unchanged, but with this control as sender.
			if (OpenBlankForm != null) OpenBlankForm(this, e);
		}

		[
		Category("FreeFlow")		
		]
		public event EventHandler<FreeFlow.Client.Events.OpenBlankFormEventArgs> OpenBlankForm;

		private void formControl_OpenFolder(object sender, FreeFlow.Client.Events.OpenFolderEventArgs e)
		{
			OnOpenFolder(e);
		}

		/// <summary>
		/// Raised both for a folder returned by Submit and for folder requests from the inner form
		/// control.
		/// </summary>
		private void OnOpenFolder(FreeFlow.Client.Events.OpenFolderEventArgs e)
		{
			if (OpenFolder != null) OpenFolder(this, e);
		}

		[
		Category("FreeFlow")
		]
		public event EventHandler<FreeFlow.Client.Events.OpenFolderEventArgs> OpenFolder;
    }

    #endregion
}
