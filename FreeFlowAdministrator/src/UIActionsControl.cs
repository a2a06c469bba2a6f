/*
 * Side panel that lists actions as clickable labels and shows the text an action returns in an
 * alerts area above them. Setting Actions disposes the old labels and builds new ones: a LinkLabel
 * for an action with a delegate or event handler, a shaded plain Label otherwise. A click is
 * queued through BeginInvoke; ExecuteAction then calls what the label's Tag holds and passes a
 * delegate's result to SetFeedback, which shows and sizes the alerts panel for the text, or hides
 * it for null or empty text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FreeFlow.Administration;
using FreeFlow.WinFormsControls.HelperClasses;
using FreeFlow.WinFormsControls;

namespace FreeFlowAdministrator
{
	public class UIActionsControl: System.Windows.Forms.UserControl
	{
		private FreeFlow.WinFormsControls.Bevel bevel1;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Panel actionsPanel;
		private System.Windows.Forms.Label actionsLabel;
		private System.Windows.Forms.Panel alertsPanel;
		private System.Windows.Forms.Label alertsLabel;
		private System.Windows.Forms.Label resultLabel;
		private System.Windows.Forms.Panel alertHeaderPanel;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Last list given to Actions; null leaves the button panel empty.
		/// </summary>
		private UIActionList actions;

		public UIActionsControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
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
			this.actionsPanel = new System.Windows.Forms.Panel();
			this.actionsLabel = new System.Windows.Forms.Label();
			this.bevel1 = new FreeFlow.WinFormsControls.Bevel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.alertsPanel = new System.Windows.Forms.Panel();
			this.resultLabel = new System.Windows.Forms.Label();
			this.alertHeaderPanel = new System.Windows.Forms.Panel();
			this.alertsLabel = new System.Windows.Forms.Label();
			this.actionsPanel.SuspendLayout();
			this.alertsPanel.SuspendLayout();
			this.alertHeaderPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// actionsPanel
			// 
			this.actionsPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.actionsPanel.Controls.Add(this.actionsLabel);
			this.actionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.actionsPanel.Location = new System.Drawing.Point(2, 88);
			this.actionsPanel.Name = "actionsPanel";
			this.actionsPanel.Size = new System.Drawing.Size(148, 32);
			this.actionsPanel.TabIndex = 0;
			// 
			// actionsLabel
			// 
			this.actionsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.actionsLabel.Location = new System.Drawing.Point(8, 8);
			this.actionsLabel.Name = "actionsLabel";
			this.actionsLabel.Size = new System.Drawing.Size(136, 24);
			this.actionsLabel.TabIndex = 0;
			this.actionsLabel.Text = "Actions";
			// 
			// bevel1
			// 
			this.bevel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.bevel1.Location = new System.Drawing.Point(0, 0);
			this.bevel1.Name = "bevel1";
			this.bevel1.Shape = System.Windows.Forms.Border3DSide.Left;
			this.bevel1.Size = new System.Drawing.Size(2, 328);
			this.bevel1.TabIndex = 1;
			this.bevel1.Text = "bevel1";
			// 
			// buttonPanel
			// 
			this.buttonPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonPanel.Location = new System.Drawing.Point(2, 120);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(148, 208);
			this.buttonPanel.TabIndex = 2;
			// 
			// alertsPanel
			// 
			this.alertsPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.alertsPanel.Controls.Add(this.resultLabel);
			this.alertsPanel.Controls.Add(this.alertHeaderPanel);
			this.alertsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.alertsPanel.Location = new System.Drawing.Point(2, 0);
			this.alertsPanel.Name = "alertsPanel";
			this.alertsPanel.Size = new System.Drawing.Size(148, 88);
			this.alertsPanel.TabIndex = 1;
			this.alertsPanel.Visible = false;
			// 
			// resultLabel
			// 
			this.resultLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultLabel.Location = new System.Drawing.Point(0, 32);
			this.resultLabel.Name = "resultLabel";
			this.resultLabel.Size = new System.Drawing.Size(148, 56);
			this.resultLabel.TabIndex = 2;
			this.resultLabel.Text = "resultLabel";
			// 
			// alertHeaderPanel
			// 
			this.alertHeaderPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.alertHeaderPanel.Controls.Add(this.alertsLabel);
			this.alertHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.alertHeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.alertHeaderPanel.Name = "alertHeaderPanel";
			this.alertHeaderPanel.Size = new System.Drawing.Size(148, 32);
			this.alertHeaderPanel.TabIndex = 1;
			// 
			// alertsLabel
			// 
			this.alertsLabel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.alertsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.alertsLabel.Location = new System.Drawing.Point(8, 8);
			this.alertsLabel.Name = "alertsLabel";
			this.alertsLabel.Size = new System.Drawing.Size(136, 24);
			this.alertsLabel.TabIndex = 0;
			this.alertsLabel.Text = "Alerts";
			// 
			// UIActionsControl
			// 
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.actionsPanel);
			this.Controls.Add(this.alertsPanel);
			this.Controls.Add(this.bevel1);
			this.Name = "UIActionsControl";
			this.Size = new System.Drawing.Size(150, 328);
			this.actionsPanel.ResumeLayout(false);
			this.alertsPanel.ResumeLayout(false);
			this.alertHeaderPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	
		public UIActionList Actions
		{
			get { return actions; }
			set
			{
				actions = value;
				buttonPanel.SuspendLayout();
				try
				{
					// Disposing each old label removes it from the panel.
					while (buttonPanel.Controls.Count > 0)
					{
						// Clearing the tooltip drops the ToolTip's entry for the label before the
						// label is disposed.
						toolTip.SetToolTip(buttonPanel.Controls[0], null);
						buttonPanel.Controls[0].Dispose();
					}
					if (actions != null)
						for (int i = actions.Count - 1; i >= 0; i--)
						{
							UIAction action = actions[i];
							Label linkLabel;

							// Such an action gets no click handler, so it only shows its caption.
							if (action.EventHandler == null && action.ExecuteDelegate == null)
							{
								linkLabel = new Label();
								linkLabel.BackColor = SystemColors.ControlLight;
							}
							else
							{
								linkLabel = new LinkLabel();
								((LinkLabel) linkLabel).LinkBehavior = LinkBehavior.HoverUnderline;
								toolTip.SetToolTip(linkLabel, action.Hint);
				
								if (action.ExecuteDelegate != null)
								{
									// The delegate wins when both are set; ExecuteAction tells the
									// two apart by the Tag's type.
									linkLabel.Tag = action.ExecuteDelegate;
								}
								else
								{
									linkLabel.Tag = action.EventHandler;
								}


								linkLabel.Click += new System.EventHandler(DeferAction);
							}

							buttonPanel.Controls.Add(linkLabel);

							linkLabel.Dock = DockStyle.Top;
							linkLabel.Text = action.Caption;
							linkLabel.TextAlign = ContentAlignment.MiddleLeft;
							// Docking to Top stretches the width to the panel, so only the
							// 20-pixel height takes effect.
							linkLabel.Size = new Size(20,20);
						}
				}
				finally
				{
					buttonPanel.ResumeLayout();
				}
			}
		}

		// Mono's LinkLabel draws itself again after its Click, so an action that disposes this
		// panel (a delete, or a reload of the tree) runs once the click is over.
		void DeferAction(object sender, System.EventArgs e)
		{
			BeginInvoke(new EventHandler(ExecuteDeferredAction), new object[] { sender, e });
		}

		// Mono keeps what a BeginInvoke'd call throws, so it is handed to WinForms' handler as a
		// click's exception would be.
		void ExecuteDeferredAction(object sender, System.EventArgs e)
		{
			try
			{
				ExecuteAction(sender, e);
			}
			catch (Exception exception)
			{
				Application.OnThreadException(exception);
			}
		}

		void ExecuteAction(object sender, System.EventArgs e)
		{
			// Only LinkLabels get the click handler, so the cast holds for every click routed
			// here.
			LinkLabel label = (LinkLabel) sender;

			if (label.Tag is ActionExecuteDelegate)
			{
				ActionExecuteDelegate executeDelegate = (ActionExecuteDelegate) label.Tag;
				// A null or empty result hides the alerts panel.
				SetFeedback(executeDelegate());
			}
			else if (label.Tag is EventHandler)
				((EventHandler)label.Tag)(sender, e);
		}

		public void SetFeedback(string text)
		{
			alertsPanel.Visible = !string.IsNullOrEmpty(text);
			resultLabel.Text = text;
			// CreateGraphics needs an undisposed control, so the panel is resized only while the
			// label is alive.
			if (!resultLabel.IsDisposed)
			{
				using (Graphics graphics = resultLabel.CreateGraphics())
				{
					SizeF size = graphics.MeasureString(text, resultLabel.Font, resultLabel.Width);
					// Height is the wrapped text height plus the header; text measured at 40
					// pixels under a 32-pixel header gives a 72-pixel panel.
					alertsPanel.Height = (int) size.Height + alertHeaderPanel.Height;
				}
			}
		}
	}
}
