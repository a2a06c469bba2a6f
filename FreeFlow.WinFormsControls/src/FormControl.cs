/*
 * Turns a FreeFlow Form into a WinForms surface and reports user actions back to the host through
 * events. Populate calls CreateControls, which builds and places one child control per field and
 * stores the form, and then PopulateControls, which fills the controls with values. Children are
 * paired with fields only by control Name, which is set to the field name. UpdateFormValues,
 * ValidateFields and the click handlers all rely on that pairing, so Populate must run before
 * them. Button, grid, status and auto-refill activity becomes the SubmitForm, CancelForm,
 * OpenFolder, OpenBlankForm and RefillForm events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using FreeFlow.Client;
using FreeFlow.Client.Events;
using FreeFlow.WinFormsControls.HelperClasses;
using Form = FreeFlow.Client.Form;

namespace FreeFlow.WinFormsControls
{
    public class FormControl : UserControl
    {
        #region Private Static Methods

        #region ExecuteScript

        private static void ExecuteScript(ClientScriptEvent script)
        {
        }
        #endregion

        #region ExecuteScripts

        /// <summary>
        /// Walks the events in order and passes each one whose EventName exactly equals
        /// scriptEventName to ExecuteScript. For example, events named OnClick, OnChange and
        /// OnClick with the name "OnClick" produce two calls, in list order. scriptEvents must not
        /// be null.
        /// </summary>
        private static void ExecuteScripts(ClientScriptEvents scriptEvents, string scriptEventName)
        {
            // Execute event scripts that have the specified event name:
            for (int ii = 0; (ii < scriptEvents.Count); ii = (ii + 1))
            {
                if ((scriptEvents[ii].EventName == scriptEventName))
                {
                    ExecuteScript(scriptEvents[ii]);
                }
            }
        }
        #endregion

        #region MakeFieldReadOnly

        /// <summary>
        /// Puts one child into its read-only form based on its runtime type, and the first matching
        /// branch wins. Text boxes stay enabled so their text can still be selected. Grids and
        /// attachments use their own ReadOnly flag, and most other inputs are disabled. Labels,
        /// rules and pictures have nothing to lock. Any other type throws.
        /// </summary>
        private static void MakeFieldReadOnly(Control control)
        {
            // Set control in read-only state:
            if ((control is TextBox))
            {
                TextBox textBox = ((TextBox)(control));
                textBox.ReadOnly = true;
                textBox.BorderStyle = BorderStyle.FixedSingle;
                // Setting ReadOnly on a TextBox normally switches it to the grey control
                // background, so the window colour is set back to keep the usual look.
                textBox.BackColor = SystemColors.Window;
            }
            else if ((control is ComboBox))
            {
                control.Enabled = false;
            }
            else if ((control is CheckBox))
            {
                control.Enabled = false;
            }
            else if ((control is GridControl))
            {
                ((GridControl)(control)).ReadOnly = true;
            }
            else if ((control is Button))
            {
                control.Enabled = false;
            }
            else if ((control is DateTimePicker))
            {
                control.Enabled = false;
            }
            else if ((control is ListBox))
            {
                control.Enabled = false;
            }
            else if ((control is LabelControl))
            {
                // Display-only controls are returned from unchanged.
                return;
            }
            else if ((control is RuleControl))
            {
                return;
            }
            else if ((control is AttachmentControl))
            {
                ((AttachmentControl)(control)).ReadOnly = true;
            }
            else if ((control is PictureBox))
            {
                return;
            }
            else if ((control is RadioGroupControl))
            {
                control.Enabled = false;
            }
            else
            {
                // Throws for any control type not listed above, so callers that loop over children
                // stop at the first unknown one.
                throw new FreeFlowException(("Unrecognized field - " + control.GetType().Name));
            }
        }
        #endregion
        #endregion

        #region Private Constants and Fields

        /// <summary>
        /// Owns the tool tip and error provider, so that disposing it in Dispose releases both.
        /// </summary>
        private IContainer components;
        private ErrorProvider errorProvider;
        private ToolTip toolTip;
        /// <summary>
        /// Backing delegates for the explicit event accessors below. Each is null while it has no
        /// subscribers, which is why every raise is guarded by a null check.
        /// </summary>
        private EventHandler submitFormEvent;
        private EventHandler cancelFormEvent;
        private EventHandler<OpenBlankFormEventArgs> openBlankFormEvent;
        private EventHandler<OpenFolderEventArgs> openFolderEvent;

        private EventHandler<RefillFormEventArgs> refillFormEvent;
        /// <summary>
        /// The form last passed to CreateControls. Click handlers, ValidateFields and
        /// PreferredControlSize look up fields in it by control name.
        /// </summary>
        private Form form;
        #endregion

        #region Constructors

        public FormControl()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Protected Methods

        #region Dispose

        /// <summary>
        /// Disposes the owned components only when disposing is true, that is, when called from
        /// Dispose rather than a finalizer, and then lets the base release the window and its
        /// children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region Private Methods

        #region InitializeComponent

        /// <summary>
        /// ContainerControl ties the error icons to this control. AutoScroll is on because fields
        /// are placed at absolute coordinates and may extend past the visible area.
        /// </summary>
        private void InitializeComponent()
        {
           this.components = new System.ComponentModel.Container();
           this.toolTip = new System.Windows.Forms.ToolTip(this.components);
           this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
           this.errorProvider.ContainerControl = this;
           this.AutoScroll = true;
           this.Name = "FormControl";
           this.Size = new System.Drawing.Size(472, 240);
        }
        #endregion

        #region button_Click

        /// <summary>
        /// Runs the action named by the button field's Operation. The field is found by the
        /// button's Name, so the stored form must still contain that field, or the switch
        /// dereferences null.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            Button button = (sender as Button);
            ButtonField buttonField = (form.Field(button.Name) as ButtonField);

            switch (buttonField.Operation)
            {
                // Submit and Cancel pass the original click EventArgs through unchanged.
                case ButtonOperation.Submit:
                    if ((submitFormEvent != null))
                    {
                        this.submitFormEvent(this, e);
                    }
                    break;
                case ButtonOperation.Cancel:
                    if ((cancelFormEvent != null))
                    {
                        this.cancelFormEvent(this, e);
                    }
                    break;
                case ButtonOperation.Server:
                    // A server button sends the click through OnRefillForm, so the refill request
                    // carries this button's name.
                    this.OnRefillForm(sender);
                    break;
                case ButtonOperation.Folder:
                    if ((openFolderEvent != null))
                    {
                        // The folder event is raised only when a folder id is set. An empty
                        // OpenFolderId makes the click do nothing.
                        if ((buttonField.OpenFolderId.Length > 0))
                        {
                            this.openFolderEvent(this, new OpenFolderEventArgs(buttonField.OpenFolderId));
                        }
                    }
                    break;
                case ButtonOperation.BlankForm:
                    if ((openBlankFormEvent != null))
                    {
                        this.openBlankFormEvent(this, new OpenBlankFormEventArgs(buttonField.BlankFormProcess, buttonField.BlankFormAction));
                    }
                    break;
                case ButtonOperation.Client:
                    // Client buttons run only the field's scripts registered under "OnClick".
                    ExecuteScripts(buttonField.ClientScriptEvents, "OnClick");
                    break;
                default:
                    // Any Operation value without a case above throws instead of being ignored.
                    throw new FreeFlowException(("Unrecognized button operation - " + buttonField.Operation.ToString()));
            }
        }
        #endregion
        #endregion

        #region Public Events

        #region SubmitForm

        [Description("Event triggered when the user presses a button that submits the form.")]
        [Category("FreeFlow")]
        public event EventHandler SubmitForm
        {
            add
            {
                // Delegate.Combine appends the handler. Delegate.Remove returns null once the last
                // handler is gone, which brings the field back to the unsubscribed state tested
                // before raising.
                this.submitFormEvent = ((EventHandler)(System.Delegate.Combine(this.submitFormEvent, value)));
            }

            remove
            {
               this.submitFormEvent = ((EventHandler)(System.Delegate.Remove(this.submitFormEvent, value)));
            }
        }
        #endregion

        #region CancelForm

        [Description("Event triggered when the user presses a button that cancels the form.")]
        [Category("FreeFlow")]
        public event EventHandler CancelForm
        {
            add
            {
                this.cancelFormEvent = ((EventHandler)(System.Delegate.Combine(this.cancelFormEvent, value)));
            }

            remove
            {
               this.cancelFormEvent = ((EventHandler)(System.Delegate.Remove(this.cancelFormEvent, value)));
            }
        }
        #endregion

        #region OpenBlankForm

        [Description("Event triggered when the user presses a button that opens a blank form.")]
        [Category("FreeFlow")]
        public event EventHandler<OpenBlankFormEventArgs> OpenBlankForm
        {
            add
            {
                this.openBlankFormEvent = ((EventHandler<OpenBlankFormEventArgs>)(System.Delegate.Combine(this.openBlankFormEvent, value)));
            }

            remove
            {
               this.openBlankFormEvent = ((EventHandler<OpenBlankFormEventArgs>)(System.Delegate.Remove(this.openBlankFormEvent, value)));
            }
        }
        #endregion

        #region OpenFolder

        [Description("Event triggered when the user presses a button that opens a folder.")]
        [Category("FreeFlow")]
        public event EventHandler<OpenFolderEventArgs> OpenFolder
        {
            add
            {
                this.openFolderEvent = ((EventHandler<OpenFolderEventArgs>)(System.Delegate.Combine(this.openFolderEvent, value)));
            }

            remove
            {
               this.openFolderEvent = ((EventHandler<OpenFolderEventArgs>)(System.Delegate.Remove(this.openFolderEvent, value)));
            }
        }
        #endregion

        #region RefillForm

        [Description("Event triggered when the form should be refilled.")]
        [Category("FreeFlow")]
        public event EventHandler<RefillFormEventArgs> RefillForm
        {
            add
            {
                this.refillFormEvent = ((EventHandler<RefillFormEventArgs>)(System.Delegate.Combine(this.refillFormEvent, value)));
            }

            remove
            {
               this.refillFormEvent = ((EventHandler<RefillFormEventArgs>)(System.Delegate.Remove(this.refillFormEvent, value)));
            }
        }
        #endregion
        #endregion

        #region Public Methods and Properties

        #region FormControl_Refill
        /// <summary>
        /// Raises RefillForm with the triggering control's Name, so the handler knows which field
        /// asked for it. Unlike the other events, the sender passed on is the child control, not
        /// this FormControl. The CursorHandler is disposed when the using block ends, even if a
        /// handler throws. sender must be a Control.
        /// </summary>
        private void OnRefillForm(object sender)
        {
            using (new CursorHandler())
            {
                if ((refillFormEvent != null))
                {
                    this.refillFormEvent(sender, new RefillFormEventArgs((sender as Control).Name));
                }
            }
        }
        /// <summary>
        /// Attached in CreateControls to the Refill event of IRefillable controls whose field has
        /// AutoRefill set.
        /// </summary>
        private void FormControl_Refill(object sender, EventArgs e)
        {
            this.OnRefillForm(sender);
        }
        #endregion

        #region grid_Click

        /// <summary>
        /// Folder grids open the folder whose id is in the selected row's "eFolderID" column, and
        /// nothing happens when no row is selected. Refill grids request a refill. Grids of any
        /// other type ignore clicks.
        /// </summary>
        private void grid_Click(object sender, EventArgs e)
        {
            GridControl grid = ((GridControl)(sender));
            GridField gridField = ((GridField)(form.Field(grid.Name)));

            if ((gridField.GridType == GridType.Folder))
            {
                if ((grid.SelectedRow != null))
                {
                    string folderId = grid.SelectedRow["eFolderID"].ToString();

                    if ((openFolderEvent != null))
                    {
                        this.openFolderEvent(this, new OpenFolderEventArgs(folderId));
                    }
                }
            }
            else if ((gridField.GridType == GridType.Refill))
            {
                this.OnRefillForm(sender);
            }
        }
        #endregion

        #region status_Click
        private void status_Click(object sender, EventArgs e)
        {
            StatusControl status = ((StatusControl)(sender));
            StatusField statusField = ((StatusField)(form.Field(status.Name)));

            // A non-empty Url takes priority. When it is present, the Process branch is not tried,
            // even if the URL is then rejected.
            if (((statusField.Url != null) && (statusField.Url.ToString().Length > 0)))
            {
                Uri statusUri;
                if ((Uri.TryCreate(statusField.Url.ToString(), UriKind.Absolute, out statusUri)
                            && ((statusUri.Scheme == Uri.UriSchemeHttp) || (statusUri.Scheme == Uri.UriSchemeHttps))))
                {
                    Process.Start(statusUri.AbsoluteUri);
                }
            }
            else if (((statusField.Process != null) && (statusField.Process.Length > 0)))
            {
                // Opens a blank form for the status field's Process and Action, but only when some
                // subscriber is attached.
                if ((openBlankFormEvent != null))
                {
                    this.openBlankFormEvent(this, new OpenBlankFormEventArgs(statusField.Process, statusField.Action));
                }
            }
        }
        #endregion

        #region Populate

        /// <summary>
        /// The order matters: values can only be filled after CreateControls has made and named the
        /// children that PopulateControls looks up.
        /// </summary>
        public void Populate(Form form)
        {
            this.CreateControls(form);
            this.PopulateControls(form);
        }
        #endregion

        #region PopulateControls

        /// <summary>
        /// Fills each child from the field with the same name in the given form. That form need not
        /// be the stored one, as long as its field names match. Children with no matching field are
        /// skipped, and a null form does nothing. A matched child that is not IFillable throws.
        /// </summary>
        public void PopulateControls(Form form)
        {
            if ((form != null))
            {
                foreach (Control control in this.Controls)
                {
                    Field field = form.Field(control.Name);
                    if ((field != null))
                    {
                        if ((control is IFillable))
                        {
                            ((IFillable)(control)).Fill(field);
                        }
                        else
                        {
                            throw new FreeFlowException(("Unrecognized control - " + control.GetType().Name));
                        }
                    }
                }
            }
        }
        #endregion

        #region CreateControl

        /// <summary>
        /// Chooses the control class from the field's runtime type, and the first matching check
        /// wins. Only buttons, grids and status controls get click handlers wired here. An
        /// unrecognized field throws, so the method never returns null.
        /// </summary>
        private Control CreateControl(Field field)
        {
            Control control = null;

            if ((field is RuleField))
            {
                control = new RuleControl();
            }
            else if ((field is LabelField))
            {
                control = new LabelControl();
            }
            else if ((field is TextField))
            {
                control = new TextControl();
            }
            else if ((field is MemoField))
            {
                control = new MemoControl();
            }
            else if ((field is DropDownField))
            {
                control = new DropDownControl();
            }
            else if ((field is DateTimeField))
            {
                control = new DateTimeControl();
            }
            else if ((field is CheckField))
            {
                control = new CheckBoxControl();
            }
            else if ((field is ButtonField))
            {
                control = new ButtonControl();
                ((ButtonControl)(control)).Click += new EventHandler(this.button_Click);
            }
            else if ((field is ListField))
            {
                control = new ListControl();
            }
            else if ((field is NumberField))
            {
                control = new NumberControl();
            }
            else if ((field is CurrencyField))
            {
                control = new CurrencyControl();
            }
            else if ((field is RadioGroupField))
            {
                control = new RadioGroupControl();
            }
            else if ((field is ImageField))
            {
                control = new ImageControl();
            }
            else if ((field is GridField))
            {
                control = new GridControl();
                ((GridControl)(control)).Click += new EventHandler(this.grid_Click);
            }
            else if ((field is AttachmentField))
            {
                control = new AttachmentControl();
            }
            else if ((field is StatusField))
            {
                control = new StatusControl();
                ((StatusControl)(control)).Click += new EventHandler(this.status_Click);
            }
            else if ((field is SignatureField))
            {
                control = new SignatureControl();
            }
            else
            {
                throw new FreeFlowException(("Unrecognized field - " + field.GetType().Name));
            }
            return control;
        }
        #endregion

        #region CreateControls

        /// <summary>
        /// Stores the form before the null check, so passing null clears the stored form but leaves
        /// the existing children in place.
        /// </summary>
        private void CreateControls(Form form)
        {
            this.form = form;

            if ((form != null))
            {
                this.BackColor = form.Color;
                this.Font = form.Font;
                this.ForeColor = form.FontColor;

                // Clear out any old fields (disposing each removes it):
                while (this.Controls.Count > 0)
                    this.Controls[0].Dispose();

                // Create controls for the fields:
                for (int fieldIndex = 0; (fieldIndex < form.FieldCount); fieldIndex = (fieldIndex + 1))
                {
                    Field field = form.Field(fieldIndex);
                    Control control = this.CreateControl(field);
                    if ((control != null))
                    {
                        // Make field read-only:
                        if ((field.Usage == FieldUsage.Optional))
                        {
                            // Keep mode.
                        }
                        else if ((field.Usage == FieldUsage.Hidden))
                        {
                            control.Visible = false;
                        }
                        else if ((field.Usage == FieldUsage.ReadOnly))
                        {
                            MakeFieldReadOnly(control);
                        }

                        // A label also hides when its linked field is Hidden, even though the
                        // label's own usage was already applied above. A missing or unknown link
                        // name leaves the label as it is.
                        if ((field is LabelField))
                        {
                            // Hide field usage based on label:
                            string linkFieldName = ((field as LabelField).LinkField);
                            Field linkField = null;
                            if ((linkFieldName != null))
                            {
                                linkField = form.Field(linkFieldName);
                            }
                            if ((linkField != null))
                            {
                                if ((linkField.Usage == FieldUsage.Hidden))
                                {
                                    control.Visible = false;
                                }
                            }
                        }

                        // Add the control to the container:
                        this.Controls.Add(control);
                        // Each new child is brought to the front, so where fields overlap, the one
                        // later in form order is drawn on top.
                        control.BringToFront();

                        control.Top = field.Top;
                        control.Left = field.Left;

                        // Size is overridden only by positive values. A zero width or height keeps
                        // the control's default size.
                        if ((field.Width > 0))
                        {
                            control.Width = field.Width;
                        }

                        if ((field.Height > 0))
                        {
                            control.Height = field.Height;
                        }

                        // The name is the key that every later lookup uses to pair this control
                        // with its field.
                        control.Name = field.Name;
                        this.toolTip.SetToolTip(control, field.Hint);

                        // Render control:
                        if ((control is IFillable))
                        {
                            (control as IFillable).Render(field);
                        }

                        // Hook-up refill event:
                        if ((field.AutoRefill == true))
                        {
                            // Only fields marked AutoRefill whose control is IRefillable are
                            // hooked to FormControl_Refill. Other AutoRefill fields never trigger
                            // a refill.
                            if ((control is IRefillable))
                            {
                                ((IRefillable)(control)).Refill += new EventHandler(this.FormControl_Refill);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ValidateFields

        /// <summary>
        /// Checks every named child whose field is neither Hidden nor ReadOnly, and does not stop
        /// at the first failure, so all error icons are shown together. The message comes from the
        /// Field rather than the control, so it reflects whatever values the field currently holds.
        /// A null message clears any earlier error icon on that control. A null stored form gives
        /// true.
        /// </summary>
        public bool ValidateFields()
        {
            bool valid = true;

            if ((form != null))
            {
                foreach (Control control in this.Controls)
                {
                    Field field = form.Field(control.Name);
                    if ((field != null))
                    {
                        if ((field.Usage != FieldUsage.Hidden)
                                    && (field.Usage != FieldUsage.ReadOnly))
                        {
                            string message = field.GetValidationMessage();
                            if ((message != null))
                            {
                                valid = false;
                            }
                            this.errorProvider.SetError(control, message);
                        }
                    }
                }
            }
            return valid;
        }
        #endregion

        #region UpdateFormValues

        /// <summary>
        /// Copies values from each named child back into the matching field of the given form, the
        /// reverse of PopulateControls. The skipping and throwing rules are the same.
        /// </summary>
        public void UpdateFormValues(Form form)
        {
            if ((form != null))
            {
                foreach (Control control in this.Controls)
                {
                    Field field = form.Field(control.Name);
                    if ((field != null))
                    {
                        if ((control is IFillable))
                        {
                            ((IFillable)(control)).FillField(field);
                        }
                        else
                        {
                            throw new FreeFlowException(("Unrecognized field - " + control.GetType().Name));
                        }
                    }
                }
            }
        }
        #endregion

        #region MakeFieldsReadOnly

        /// <summary>
        /// Locks every child whatever its field usage is. If a child's type matches no branch in
        /// MakeFieldReadOnly, the exception stops the loop partway, and the children before it stay
        /// locked.
        /// </summary>
        public void MakeFieldsReadOnly()
        {
            foreach (Control control in this.Controls)
            {
                MakeFieldReadOnly(control);
            }
        }
        #endregion

        #region PreferredControlSize

        public Size PreferredControlSize
        {
            get
            {
                // Returns the form's own size while a form is stored, and otherwise the control's
                // current size.
                if ((form != null))
                {
                    return form.Size;
                }
                else
                {
                    return this.Size;
                }
            }
        }
        #endregion
        #endregion
    }
}
