/*
 * Shows and saves one per-user setting for a server, the WebDllLocation value. LoadForServer must
 * run first, because it sets the dsn that ApplyChanges writes under. The static WebDllLocation
 * reads the same value, so other code can get it without creating the control.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// The program's settings for one server, kept per data source name under
	/// HKEY_CURRENT_USER\Software\FreeFlow\Administrator\Options\&lt;dsn&gt;: the address of the web
	/// client that opens folders.
	/// </summary>
	public class OptionsControl : AdminUserControl
	{
		private const string RegistryPath = "Software\\FreeFlow\\Administrator\\Options\\";

		private System.Windows.Forms.Label dsnLabel;
		private System.Windows.Forms.Label dsnValueLabel;
		private System.Windows.Forms.Label webDllLocationLabel;
		private System.Windows.Forms.TextBox webDllLocationTextBox;
		private UIActionsControl uiActionsControl;
		private System.ComponentModel.Container components = null;

		public OptionsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			UIActionList actions = new UIActionList();
			actions.Add("Apply changes", "Save the options for this server", new ActionExecuteDelegate(this.ApplyChanges));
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
		private void InitializeComponent()
		{
			this.dsnLabel = new System.Windows.Forms.Label();
			this.dsnValueLabel = new System.Windows.Forms.Label();
			this.webDllLocationLabel = new System.Windows.Forms.Label();
			this.webDllLocationTextBox = new System.Windows.Forms.TextBox();
			this.uiActionsControl = new UIActionsControl();
			this.SuspendLayout();
			// 
			// dsnLabel
			// 
			this.dsnLabel.Location = new System.Drawing.Point(8, 12);
			this.dsnLabel.Name = "dsnLabel";
			this.dsnLabel.Size = new System.Drawing.Size(130, 16);
			this.dsnLabel.Text = "Data source name:";
			// 
			// dsnValueLabel
			// 
			this.dsnValueLabel.Location = new System.Drawing.Point(140, 12);
			this.dsnValueLabel.Name = "dsnValueLabel";
			this.dsnValueLabel.Size = new System.Drawing.Size(300, 16);
			// 
			// webDllLocationLabel
			// 
			this.webDllLocationLabel.Location = new System.Drawing.Point(8, 40);
			this.webDllLocationLabel.Name = "webDllLocationLabel";
			this.webDllLocationLabel.Size = new System.Drawing.Size(130, 16);
			this.webDllLocationLabel.Text = "Web client address:";
			// 
			// webDllLocationTextBox
			// 
			this.webDllLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.webDllLocationTextBox.Location = new System.Drawing.Point(140, 38);
			this.webDllLocationTextBox.Name = "webDllLocationTextBox";
			this.webDllLocationTextBox.Size = new System.Drawing.Size(330, 20);
			this.webDllLocationTextBox.TabIndex = 0;
			// 
			// uiActionsControl
			// 
			this.uiActionsControl.Actions = null;
			this.uiActionsControl.Dock = System.Windows.Forms.DockStyle.Right;
			this.uiActionsControl.Name = "uiActionsControl";
			this.uiActionsControl.Size = new System.Drawing.Size(150, 400);
			this.uiActionsControl.TabIndex = 1;
			// 
			// OptionsControl
			// 
			this.Controls.Add(this.webDllLocationTextBox);
			this.Controls.Add(this.webDllLocationLabel);
			this.Controls.Add(this.dsnValueLabel);
			this.Controls.Add(this.dsnLabel);
			this.Controls.Add(this.uiActionsControl);
			this.Name = "OptionsControl";
			this.Size = new System.Drawing.Size(632, 400);
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadForServer(Server server)
		{
			this.dsn = server.Dsn;
			dsnValueLabel.Text = dsn;
			webDllLocationTextBox.Text = WebDllLocation(dsn);
		}

		/// <summary>
		/// The web client's address kept for the data source, or an empty string when none is set.
		/// </summary>
		public static string WebDllLocation(string dsn)
		{
			// OpenSubKey opens the key read-only and returns null when the key is absent, as for a
			// server whose options were never saved; that case gives an empty string.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath + dsn))
			{
				if (key == null)
					return "";
				// A missing value also falls back to the empty string, and the cast expects a
				// string value, which is how ApplyChanges stores it.
				return (string)key.GetValue("WebDllLocation", "");
			}
		}

		private string ApplyChanges()
		{
			// CreateSubKey opens the key for writing and creates it, with any missing parent keys,
			// on the first save for a data source.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath + dsn))
			{
				key.SetValue("WebDllLocation", webDllLocationTextBox.Text);
			}
			return "The changes have been successfully saved";
		}

		/// <summary>
		/// Set by LoadForServer; it names the registry subkey that both the read and the write use.
		/// </summary>
		private string dsn;
	}
}
