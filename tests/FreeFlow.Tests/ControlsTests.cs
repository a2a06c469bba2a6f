/*
 * Drives the WinForms controls built on the client SDK. A FormControl, alone or inside an
 * ActionPageControl, renders an engine form as one control per field, named after that field. It
 * writes edited values back and raises events when a form is submitted or cancelled or a folder is
 * to be opened. Show docks controls into a plain window, and Find looks them up by field name, so
 * each test types and clicks as a user would. Results are checked in the controls and, through a
 * FolderPage, in the folders the engine stored.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FreeFlow.Client;
using FreeFlow.Client.Events;
using FreeFlow.WinFormsControls;
using Xunit;
using Form = FreeFlow.Client.Form;
using ListControl = FreeFlow.WinFormsControls.ListControl;

namespace FreeFlow.Tests
{
	/// <summary>
	/// The controls library (003) against the engine stand-in, which test.sh starts; windows are
	/// shown under Xvfb.
	/// </summary>
	public class ControlsTests
	{
		static Connection LogOn()
		{
			Connection connection = new Connection();
			Form form = connection.LogOnForm();
			form.Field("User").Value = "admin";
			form.Field("Password").Value = "admin";
			connection.LogOn(form);
			return connection;
		}

		/// <summary>
		/// Docks the control into a 600 × 560 window and pumps messages once, so handles and layout
		/// exist before the test touches them. Disposing the returned window disposes the control
		/// with it.
		/// </summary>
		static System.Windows.Forms.Form Show(Control control)
		{
			System.Windows.Forms.Form window = new System.Windows.Forms.Form();
			window.ClientSize = new Size(600, 560);
			control.Dock = DockStyle.Fill;
			window.Controls.Add(control);
			window.Show();
			Application.DoEvents();
			return window;
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches every descendant by name. With no match, [0] throws, and a control of
			// another type fails the cast.
			return (T)parent.Controls.Find(name, true)[0];
		}

		static ActionPageControl NewOrder(Connection connection)
		{
			ActionPageControl control = new ActionPageControl();
			control.Connection = connection;
			control.StartBlankForm("Orders");
			return control;
		}

		[Fact]
		public void FormControlRendersEveryFieldKindWritesValuesBackAndOpensAFolderFromTheGrid()
		{
			Connection connection = LogOn();
			ActionPageControl first = NewOrder(connection);
			// One order is submitted first, so the grid named Orders has at least one row to open.
			Find<TextControl>(first, "Customer").Text = "Grid";
			first.Submit();

			ActionPage page = new ActionPage();
			page.Connection = connection;
			page.StartBlankForm("Orders");
			// Documents and Signed are set on the fields before Populate, and UpdateFormValues
			// must hand them back unchanged.
			page.Form.Field("Documents").Value = "a.txt;b.txt";
			page.Form.Field("Signed").Value = "1,2 3,4;5,6 7,8";
			FormControl formControl = new FormControl();
			formControl.Populate(page.Form);
			using (Show(formControl))
			{
				Assert.IsType<ImageControl>(Find<Control>(formControl, "Logo"));
				Assert.IsType<RuleControl>(Find<Control>(formControl, "TopRule"));
				Find<TextControl>(formControl, "Customer").Text = "Zed";
				// A drop-down filled with no field keeps what it shows, as the other controls do.
				Find<DropDownControl>(formControl, "Product").Fill(null);
				Find<DropDownControl>(formControl, "Product").SelectedItem = "Toner";
				Find<ListControl>(formControl, "Colour").SelectedItem = "Red";
				DateTimeControl due = Find<DateTimeControl>(formControl, "Due");
				due.Checked = true;
				due.Value = new DateTime(2030, 1, 2);
				Find<CheckBoxControl>(formControl, "Urgent").Checked = true;
				((RadioButton)Find<RadioGroupControl>(formControl, "Delivery").Controls[1]).Checked = true;
				Find<MemoControl>(formControl, "Notes").Text = "Note";
				// UpdateFormValues copies each control's state into its field: the checked box
				// becomes "1", the second radio button "Courier", and the date picker the field's
				// DateTime.
				formControl.UpdateFormValues(page.Form);
				Assert.Equal("Zed", page.Form.Field("Customer").Value);
				Assert.Equal("Toner", page.Form.Field("Product").Value);
				Assert.Equal("Red", page.Form.Field("Colour").Value);
				Assert.Equal(new DateTime(2030, 1, 2), ((DateTimeField)page.Form.Field("Due")).DateTime);
				Assert.Equal("1", page.Form.Field("Urgent").Value);
				Assert.Equal("Courier", page.Form.Field("Delivery").Value);
				Assert.Equal("Note", page.Form.Field("Notes").Value);
				Assert.Equal("a.txt;b.txt", page.Form.Field("Documents").Value);
				Assert.Equal("1,2 3,4;5,6 7,8", page.Form.Field("Signed").Value);

				string opened = null;
				formControl.OpenFolder += delegate(object sender, OpenFolderEventArgs e) { opened = e.FolderId; };
				GridControl grid = Find<GridControl>(formControl, "Orders");
				grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
				// The last row is made current and the grid's protected OnClick is raised through
				// reflection. The FormControl then passes that row's eFolderID on through
				// OpenFolder.
				typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { EventArgs.Empty });
				Assert.Equal(grid.SelectedRow["eFolderID"].ToString(), opened);

				// MakeFieldsReadOnly reaches text boxes, the grid and the attachment control
				// alike.
				formControl.MakeFieldsReadOnly();
				Assert.True(Find<TextControl>(formControl, "Customer").ReadOnly);
				Assert.True(grid.ReadOnly);
				Assert.True(Find<AttachmentControl>(formControl, "Documents").ReadOnly);
			}
		}

		[Fact]
		public void ActionPageControlRefusesAnEmptyRequiredFieldSubmitsOpensTheFolderAndCancels()
		{
			Connection connection = LogOn();
			ActionPageControl control = NewOrder(connection);
			string opened = null;
			bool submitted = false;
			control.OpenFolder += delegate(object sender, OpenFolderEventArgs e) { opened = e.FolderId; };
			control.SubmitActionForm += delegate { submitted = true; };
			using (Show(control))
			{
				// Customer is still empty, so Submit stops at validation and neither event fires.
				control.Submit();
				Assert.False(submitted);
				Assert.Null(opened);
				// The error icon blinks on a timer (11 ticks of 250 ms under Mono) that must end
				// while its window is still there.
				for (DateTime end = DateTime.Now.AddSeconds(3.5); DateTime.Now < end; )
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
				// Removing the control from its window keeps it alive when the using block
				// disposes the window, so the same control can be filled and submitted again
				// below.
				control.Parent.Controls.Remove(control);
			}

			Find<TextControl>(control, "Customer").Text = "Hale";
			control.Submit();
			Assert.True(submitted);
			FolderPage folder = new FolderPage();
			folder.Connection = connection;
			// opened is the folder id that OpenFolder reported after the submit that succeeded.
			folder.FolderId = opened;
			Assert.Equal("Hale", folder.Form(0).Field("Customer").Value);

			bool cancelled = false;
			control.CancelActionForm += delegate { cancelled = true; };
			control.StartBlankForm("Orders");
			control.Cancel();
			Assert.True(cancelled);
		}

		[Fact]
		public void OneActionPageControlShowsEachActionsOwnPage()
		{
			Connection connection = LogOn();
			ActionPageControl control = NewOrder(connection);
			string opened = null;
			bool submitted = false;
			control.OpenFolder += delegate(object sender, OpenFolderEventArgs e) { opened = e.FolderId; };
			control.SubmitActionForm += delegate { submitted = true; };
			string[] ids = new string[3];
			for (int i = 0; i < 3; i++)
			{
				// The same control starts a fresh blank form each time, and the OpenFolder raised
				// by each submit gives that order's id.
				control.StartBlankForm("Orders");
				Find<TextControl>(control, "Customer").Text = "Page" + i;
				control.Submit();
				ids[i] = opened;
			}
			using (Show(control))
			{
				// The child holding the current action's fields is kept, so the test can look at
				// what each action puts into it.
				FormControl page = Find<FormControl>(control, "formControl");
				control.StartAction(ids[0], "Review");
				Find<MemoControl>(control, "Comment").Text = "Seen";
				control.Submit();
				control.StartAction(ids[1], "Approve");
				// A confirmation action shows a single control carrying its question instead of
				// fields.
				Assert.Equal("Are you sure?", ((Control)Assert.Single(page.Controls)).Text);
				control.Submit();
				// submitted is cleared so the next check sees only what Reject does. Reject
				// submits as soon as it starts and leaves the page without controls.
				submitted = false;
				control.StartAction(ids[2], "Reject");
				Assert.True(submitted);
				Assert.Empty(page.Controls);
			}
			FolderPage folder = new FolderPage();
			folder.Connection = connection;
			string[] stages = { "Reviewed", "Approved", "Rejected" };
			for (int i = 0; i < 3; i++)
			{
				folder.FolderId = ids[i];
				Assert.Equal(stages[i], folder.StageName);
			}
		}

		[Fact]
		public void AServerButtonRefillsTheFormAndTheStatusAndImageShowTheirPictures()
		{
			ActionPageControl control = NewOrder(LogOn());
			using (Show(control))
			{
				Assert.Equal(32, Find<ImageControl>(control, "Logo").Image.Width);
				StatusControl status = Find<StatusControl>(control, "Progress");
				Assert.Equal(Color.FromArgb(0x20, 0xa0, 0x20).ToArgb(), ((Bitmap)status.Image).GetPixel(0, 0).ToArgb());
				// Quantity 400 at a price of 2.5 gives a Total of 1000 once the server button
				// refills the form, and the status image's top-left pixel changes colour.
				Find<NumberControl>(control, "Quantity").Text = "400";
				Find<CurrencyControl>(control, "Price").Text = "2.5";
				Find<ButtonControl>(control, "Recalculate").PerformClick();
				Assert.Equal("1000", Find<NumberControl>(control, "Total").Text);
				Assert.Equal(Color.FromArgb(0xd0, 0x20, 0x20).ToArgb(), ((Bitmap)status.Image).GetPixel(0, 0).ToArgb());
			}
		}

		[Fact]
		public void LoginControlShowsTheRefusalOfAWrongPasswordAndLogsOnWithTheRightOne()
		{
			LoginControl login = new LoginControl();
			login.Connection = new Connection();
			// PopulateForm builds the user and password boxes from the connection's log-on form
			// before the control is shown.
			login.PopulateForm();
			bool loggedIn = false;
			login.LoggedIn += delegate { loggedIn = true; };
			using (System.Windows.Forms.Form window = Show(login))
			{
				Find<TextControl>(login, "User").Text = "admin";
				Find<TextControl>(login, "Password").Text = "wrong";
				// The refusal is a message box; the timer closes it once it is up.
				int shown = 0;
				// Every 200 ms the timer counts and closes the first open form other than the test
				// window. Until then, PerformClick stays blocked in the refusal's message box.
				Timer timer = new Timer();
				timer.Interval = 200;
				timer.Tick += delegate
				{
					foreach (System.Windows.Forms.Form open in Application.OpenForms)
						if (open != window) { shown++; open.Close(); break; }
				};
				timer.Start();
				login.LoginButton.PerformClick();
				timer.Stop();
				// Exactly one box came up, and the refused log-on left the connection logged out.
				Assert.Equal(1, shown);
				Assert.False(loggedIn);
				Assert.False(login.Connection.LoggedIn);

				Find<TextControl>(login, "Password").Text = "admin";
				login.LoginButton.PerformClick();
				Assert.True(loggedIn);
				Assert.True(login.Connection.LoggedIn);
			}
		}
	}
}
