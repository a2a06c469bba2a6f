/*
 * Hosts a FormControl that displays the log-on form supplied by the connection and turns that
 * form's submit and cancel buttons into the LoggedIn and CancelledLogin events. PopulateForm has
 * to run before the buttons or the submit handler are used, since both read the loaded form. On
 * submit the control copies the entered values into the form, validates them and calls
 * Connection.LogOn. A FreeFlowException is shown in a message box instead of raising LoggedIn. The
 * preferred size properties report the form's dimensions once one is loaded and otherwise fall
 * back to the control's own size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Design;

using FreeFlow.Client;


namespace FreeFlow.WinFormsControls
{
	public class LoginControl : ConnectableControl
	{
        /// <summary>
        /// formControl renders the fields, while form holds the log-on form it was populated from
        /// and receives the entered values on submit.
        /// </summary>
        private FormControl formControl;
        private FreeFlow.Client.Form form;
        private System.ComponentModel.Container components = null;

        public LoginControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.formControl = new FormControl ();
            this.SuspendLayout();

            this.formControl.AutoScroll = true;
            this.formControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formControl.Location = new System.Drawing.Point(0, 0);
            this.formControl.Name = "formControl";
            this.formControl.Size = new System.Drawing.Size(304, 144);
            this.formControl.TabIndex = 0;
            this.formControl.SubmitForm += new System.EventHandler (this.formControl_CommitForm);
            this.formControl.CancelForm += new System.EventHandler(this.formControl_CancelForm);

            this.Controls.Add(this.formControl);
            this.Name = "LoginControl";
            this.Size = new System.Drawing.Size(304, 144);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// When LogOnForm returns null, form becomes null and formControl keeps whatever it showed
        /// before.
        /// </summary>
        public void PopulateForm()
        {
            if (Connection != null)
            {
                form = Connection.LogOnForm ();

                if (form != null)
                {
                    formControl.Populate (form);
                }
            }
        }

        /// <summary>
        /// Matches each child control to a form field by the control's Name and returns the first
        /// whose ButtonField has the requested operation, or null when none does. It needs a loaded
        /// form, because form.Field is called on it, and it assumes the matching control is a
        /// Button.
        /// </summary>
        private Button GetButton(ButtonOperation operation)
        {
            for (int n = 0; n < formControl.Controls.Count; n++)
            {
                Control control = formControl.Controls [n];
                Field field = form.Field(control.Name);

                if (field != null)
                {
                    if (field is ButtonField)
                    {
                        if (((ButtonField) field).Operation == operation)
                        {
                            return (Button) control;
                        }

                    }
                }
            }

            return null;
        }

        public Button LoginButton
        {
            get
            {
                return GetButton (ButtonOperation.Submit);
            }
        }

        public Button CancelButton
        {
            get
            {
                return GetButton (ButtonOperation.Cancel);
            }
        }

        private void formControl_CommitForm(object sender, EventArgs e)
        {
            // update form control
            formControl.UpdateFormValues(form);

            // The values were copied into form first so that LogOn receives what the user just
            // typed. Nothing is sent while ValidateFields returns false.
            if (formControl.ValidateFields())
            {
                // login
                try
                {
                    // If LogOn throws a FreeFlowException, the user sees its message and LoggedIn
                    // is not raised. Other exception types leave this handler unhandled.
                    Connection.LogOn (form);

                    // logged on
                    if (loggedIn != null)
                        loggedIn (this, EventArgs.Empty);
                }
                catch (FreeFlowException ffex)
                {
                    MessageBox.Show (ffex.Message);
                }
            }
        }

        /// <summary>
        /// Explicit add and remove accessors keep the handlers in this private delegate, which the
        /// submit handler invokes with this control as sender.
        /// </summary>
        private EventHandler loggedIn;
        [Category("FreeFlow")]
        public event EventHandler LoggedIn
        {
            add { loggedIn += value; }
            remove { loggedIn -= value; }
        }
    
        /// <summary>
        /// Forwards the form's cancel as CancelledLogin without contacting the connection.
        /// </summary>
        private void formControl_CancelForm(object sender, EventArgs e)
        {
            if (cancelledLogin != null)
                cancelledLogin (this, EventArgs.Empty);
        }


        private EventHandler cancelledLogin;
        [Category("FreeFlow")]
        public event EventHandler CancelledLogin
        {
            add { cancelledLogin += value; }
            remove { cancelledLogin -= value; }
        }


        public int PreferredHeight
        {
            get
            {
                if (form != null)
                    return form.Height;
                else
                    return Height;
            }
        }

        public int PreferredWidth
        {
            get
            {
                if (form != null)
                    return form.Width;
                else
                    return Width;
            }
        }

        /// <summary>
        /// Example: a loaded form of 300 by 200 gives Size(300, 200). Before any form is loaded it
        /// is the control's current size, 304 by 144 as set at design time unless it has been
        /// resized.
        /// </summary>
        public Size PreferredControlSize
        {
            get
            {
                return new Size (PreferredWidth, PreferredHeight);
            }
        }

    }
}
