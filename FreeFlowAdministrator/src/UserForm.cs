/*
 * Window that shows one user through a UserControl filling its client area. LoadUser passes the
 * user in and sets the title, and the window closes itself once the control raises ItemDeleted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using FreeFlow.Administration;
using FreeFlow.WinFormsControls;
using FreeFlow.WinFormsControls.HelperClasses;

namespace FreeFlowAdministrator
{
	public class UserForm : System.Windows.Forms.Form
	{
		private UserControl userControl;
		private RealPosition realPosition;

		private System.ComponentModel.IContainer components;


		public UserForm()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components holds the RealPosition helper, which was created with it, so
				// disposing the container disposes that helper too.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FreeFlowAdministrator.UserForm));
			this.userControl = new FreeFlowAdministrator.UserControl();
			this.realPosition = new FreeFlow.WinFormsControls.HelperClasses.RealPosition(this.components);
			this.SuspendLayout();
			// 
			// userControl
			// 
			this.userControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userControl.Location = new System.Drawing.Point(0, 0);
			this.userControl.Name = "userControl";
			this.userControl.Size = new System.Drawing.Size(808, 548);
			this.userControl.TabIndex = 0;
			this.userControl.ItemDeleted += new System.EventHandler(this.userControl_ItemDeleted);
			// 
			// realPosition
			// 
			this.realPosition.Parent = this;
			this.realPosition.RegistryPath = @"Software\FreeFlow\Administrator\UserForm";
			// 
			// UserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(808, 548);
			this.Controls.Add(this.userControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UserForm";
			this.realPosition.SetRestoreLocation(this, true);
			this.Text = "User";
			this.ResumeLayout(false);

		}
		#endregion

		public void LoadUser(User user)
		{
			this.userControl.LoadUser(user);
			// A user named Admin gives the title "Admin - User".
			this.Text = user.Name + " - User";
		}

		private void userControl_ItemDeleted(object sender, EventArgs e)
		{
			Close();
		}
	}
}
