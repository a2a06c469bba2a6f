/*
 * Runs the client SDK against a running engine. A test logs on through the connection's log-on
 * form and starts and fills an Orders form on an ActionPage. It then submits, cancels, refills or
 * validates the form and reads the result back through a FolderPage or an AlertsList. A page needs
 * its Connection set, and logged on, before it can start a form.
 */
using System.Drawing;
using System.IO;
using System.Xml;
using FreeFlow.Client;
using Xunit;

namespace FreeFlow.Tests
{
	/// <summary>
	/// The client SDK's jobs against the engine stand-in (stubs/engine), which test.sh starts.
	/// </summary>
	public class ClientTests
	{
		/// <summary>
		/// Fills the two fields of the form the connection hands out and logs on with it. A wrong
		/// password throws FreeFlowException, as the first test checks.
		/// </summary>
		static Connection LogOn(string user, string password)
		{
			Connection connection = new Connection();
			Form form = connection.LogOnForm();
			form.Field("User").Value = user;
			form.Field("Password").Value = password;
			connection.LogOn(form);
			return connection;
		}

		/// <summary>
		/// Starts a blank Orders form and fills it without submitting, with a fixed product and a
		/// price of 2.5. The page already holds the new folder's id, and Submit keeps it. urgent is
		/// the text "1" or "0".
		/// </summary>
		static ActionPage NewOrder(Connection connection, string customer, string quantity, string urgent)
		{
			ActionPage page = new ActionPage();
			page.Connection = connection;
			page.StartBlankForm("Orders");
			page.Form.Field("Customer").Value = customer;
			page.Form.Field("Product").Value = "Ink";
			page.Form.Field("Quantity").Value = quantity;
			page.Form.Field("Price").Value = "2.5";
			page.Form.Field("Urgent").Value = urgent;
			return page;
		}

		/// <summary>
		/// Setting FolderId is what loads the folder, so an unknown id throws here, before the page
		/// is returned.
		/// </summary>
		static FolderPage OpenFolder(Connection connection, string folderId)
		{
			FolderPage folder = new FolderPage();
			folder.Connection = connection;
			folder.FolderId = folderId;
			return folder;
		}

		[Fact]
		public void LogOnTakesTheRightPasswordAndRefusesAWrongOne()
		{
			Assert.True(LogOn("alice", "wonderland").LoggedIn);

			Connection refused = new Connection();
			Form form = refused.LogOnForm();
			form.Field("User").Value = "alice";
			form.Field("Password").Value = "rabbit";
			Assert.Throws<FreeFlowException>(() => refused.LogOn(form));
			Assert.False(refused.LoggedIn);
			ActionPage page = new ActionPage();
			page.Connection = refused;
			// A page on a connection whose log-on failed cannot start a form.
			Assert.Throws<FreeFlowException>(() => page.StartBlankForm("Orders"));
		}

		[Fact]
		public void ASubmittedBlankFormBecomesAFolderAndACancelledOneIsDropped()
		{
			Connection connection = LogOn("admin", "admin");
			ActionPage page = NewOrder(connection, "Acme", "3", "0");
			string folderId = page.FolderId;
			page.Submit();
			Assert.Equal(folderId, page.FolderId);
			// The folder name joins the id and the customer in the form "Order <id> - <customer>".
			Assert.Equal("Order " + folderId + " - Acme", page.FolderName);

			ActionPage cancelled = NewOrder(connection, "Nobody", "1", "0");
			cancelled.Cancel();
			// A cancelled form leaves no folder behind, so loading its id fails.
			Assert.Throws<FreeFlowException>(() => OpenFolder(connection, cancelled.FolderId));
		}

		[Fact]
		public void AFolderShowsItsFormsStageAndActionsAndRunsThem()
		{
			Connection connection = LogOn("admin", "admin");
			ActionPage page = NewOrder(connection, "Bolt", "4", "0");
			page.Submit();
			FolderPage folder = OpenFolder(connection, page.FolderId);
			Assert.Equal("Entered", folder.StageName);
			Assert.Equal("Order " + page.FolderId + " - Bolt", folder.FolderName);
			Assert.Equal("Bolt", folder.Form(0).Field("Customer").Value);
			// The formula field Total is quantity times price: 4 × 2.5 = 10.
			Assert.Equal("10", folder.Form("Order").Field("Total").Value);
			Assert.Equal(UserActionType.Confirm, folder.Action("Approve").Type);
			// Approve is a plain confirmation, while Review opens a form to fill in, so its page
			// has Confirm false.
			Assert.Equal(UserActionType.Form, folder.Action("Review").Type);

			ActionPage review = new ActionPage();
			review.Connection = connection;
			review.StartAction(page.FolderId, "Review");
			Assert.False(review.Confirm);
			review.Form.Field("Comment").Value = "Checked";
			review.Submit();
			// Setting the id again reloads the page, forms included.
			folder.FolderId = page.FolderId;
			Assert.Equal("Reviewed", folder.StageName);
			// Reloading shows the order form together with the review form the action added.
			Assert.Equal(2, folder.FormCount);
			Assert.Equal("Checked", folder.Form("Review").Field("Comment").Value);

			ActionPage other = NewOrder(connection, "Cask", "1", "0");
			other.Submit();
			ActionPage approve = new ActionPage();
			approve.Connection = connection;
			approve.StartAction(other.FolderId, "Approve");
			Assert.True(approve.Confirm);
			// A confirmation has no form, so Submit alone moves the folder to its next stage.
			Assert.Null(approve.Form);
			approve.Submit();
			folder.FolderId = other.FolderId;
			Assert.Equal("Approved", folder.StageName);
			Assert.Equal("Cask", folder.Form(0).Field("Customer").Value);
		}

		[Fact]
		public void ARefillWorksOutTheFormulaFieldsFromTheChangedInputs()
		{
			ActionPage page = NewOrder(LogOn("admin", "admin"), "Cog", "3", "0");
			page.Form.Field("Quantity").Value = "6";
			// Refill is told which field changed and works out the formula fields again: 6 × 2.5 =
			// 15. The changed Quantity keeps the value typed in.
			page.Refill("Quantity");
			Assert.Equal("15", page.Form.Field("Total").Value);
			Assert.Equal("6", page.Form.Field("Quantity").Value);
		}

		[Fact]
		public void ValidationRefusesAnEmptyRequiredFieldAndTakesItFilled()
		{
			// The customer is left empty, and Customer's Required usage makes Validate refuse it
			// with a message that names the field in quotes.
			ActionPage page = NewOrder(LogOn("admin", "admin"), "", "1", "0");
			Assert.Equal(FieldUsage.Required, page.Form.Field("Customer").Usage);
			FreeFlowException refused = Assert.Throws<FreeFlowException>(() => page.Validate());
			Assert.Contains("'Customer'", refused.Message);
			page.Form.Field("Customer").Value = "Dale";
			page.Validate();

			// An empty optional date passes its bounds; one before the earliest does not.
			XmlDocument bounds = new XmlDocument();
			// The FieldOutputList gives Due an earliest date of 2030-01-01 without giving it a
			// value, so the empty date passes and 2029-12-31, one day before, fails.
			bounds.LoadXml("<FieldOutputList><FieldOutput Field='Due' Earliest='2030-01-01' /></FieldOutputList>");
			page.Form.FillValues(bounds.DocumentElement);
			page.Validate();
			page.Form.Field("Due").Value = "2029-12-31";
			Assert.Contains("'Due'", Assert.Throws<FreeFlowException>(() => page.Validate()).Message);
		}

		[Fact]
		public void TheAlertListFiltersOrdersAndPagesWithoutPilingUpRows()
		{
			Connection connection = LogOn("admin", "admin");
			string[] ids = new string[3];
			for (int i = 0; i < 3; i++)
			{
				// Only the third order is urgent. Sorted by priority descending and then by folder
				// id, it comes first and the first order follows it. With two rows a page, the
				// second order is alone on page 2.
				ActionPage page = NewOrder(connection, "Alert" + i, "1", i == 2 ? "1" : "0");
				page.Submit();
				ids[i] = page.FolderId;
			}
			AlertsList alerts = new AlertsList();
			alerts.Connection = connection;
			alerts.Filter = "eFolderID IN (" + string.Join(",", ids) + ")";
			alerts.Order = "ePriority DESC, eFolderID";
			alerts.PageSize = 2;
			alerts.Page = 1;
			alerts.RefreshItems();
			// RefreshItems runs twice so that a list that added rows to the old ones would show
			// four rows instead of two. RecordCount still counts all three matches.
			alerts.RefreshItems();
			Assert.Equal(3, alerts.RecordCount);
			Assert.Equal(2, alerts.ListDataTable.Rows.Count);
			Assert.Equal(ids[2], alerts.ListDataTable.Rows[0][AlertsList.FolderIdColumn]);
			Assert.Equal(ids[0], alerts.ListDataTable.Rows[1][AlertsList.FolderIdColumn]);
			// The subject is built from the customer, the quantity and the product.
			Assert.Equal("Alert0: 1 x Ink", alerts.ListDataTable.Rows[1][AlertsList.SubjectColumn]);
			alerts.Page = 2;
			alerts.RefreshItems();
			Assert.Equal(1, alerts.ListDataTable.Rows.Count);
			Assert.Equal(ids[1], alerts.ListDataTable.Rows[0][AlertsList.FolderIdColumn]);
		}

		[Fact]
		public void AnAlertListKeepsItsTypeWhateverItsFilter()
		{
			Connection connection = LogOn("admin", "admin");
			NewOrder(connection, "Watched", "1", "0").Submit();
			AlertsList alerts = new AlertsList();
			alerts.Connection = connection;
			alerts.AlertListType = AlertType.Watch;
			alerts.Filter = "eSubject LIKE '%Ink%' OR eSubject LIKE '%Toner%'";
			alerts.RefreshItems();
			Assert.Equal(0, alerts.RecordCount);
			alerts.AlertListType = AlertType.ToDo;
			alerts.RefreshItems();
			Assert.NotEqual(0, alerts.RecordCount);
		}

		[Fact]
		public void ImageAndStatusFieldsFetchTheirImages()
		{
			ActionPage page = NewOrder(LogOn("admin", "admin"), "Eve", "4", "0");
			// The image field holds the picture's bytes, which decode to a bitmap 32 pixels wide.
			using (Bitmap logo = new Bitmap(new MemoryStream(((ImageField)page.Form.Field("Logo")).Image)))
				Assert.Equal(32, logo.Width);

			StatusField status = (StatusField)page.Form.Field("Progress");
			// After a refill the status shows the total, 4 × 2.5 = 10. Raising Quantity to 400, a
			// total of 1000, changes the colour of the status image's top-left pixel.
			page.Refill("Quantity");
			Assert.Equal("10", status.Value);
			using (Bitmap safe = new Bitmap(new MemoryStream(status.Image)))
				Assert.Equal(Color.FromArgb(0x20, 0xa0, 0x20).ToArgb(), safe.GetPixel(0, 0).ToArgb());
			page.Form.Field("Quantity").Value = "400";
			page.Refill("Quantity");
			using (Bitmap danger = new Bitmap(new MemoryStream(status.Image)))
				Assert.Equal(Color.FromArgb(0xd0, 0x20, 0x20).ToArgb(), danger.GetPixel(0, 0).ToArgb());
		}
	}
}
