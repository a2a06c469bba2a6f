/*
 * Shows one stage's details and statistics as pairs of captions and read-only, borderless text
 * boxes. LoadStage fills all twelve boxes from a Stage and can be called again to show another
 * stage.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Details of one stage, with its statistics.
	/// </summary>
	public class StageControl : AdminUserControl
	{
		/// <summary>
		/// Each labelN is the caption for the text box declared after it; the fields whose names
		/// end in Label are read-only TextBoxes, not labels.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox nameLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox typeLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox priorityLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox toDoListLabel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox watchListLabel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox whenStartedLabel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox whenCompletedLabel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox folderPagesLabel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox foldersLabel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox passThroughLabel;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox eventsLabel;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox averageTimeLabel;
		private System.ComponentModel.Container components = null;

		public StageControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.typeLabel = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.priorityLabel = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.toDoListLabel = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.watchListLabel = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.whenStartedLabel = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.whenCompletedLabel = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.folderPagesLabel = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.foldersLabel = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.passThroughLabel = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.eventsLabel = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.averageTimeLabel = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.nameLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nameLabel.Location = new System.Drawing.Point(128, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.ReadOnly = true;
			this.nameLabel.Size = new System.Drawing.Size(296, 13);
			this.nameLabel.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Stage type:";
			// 
			// typeLabel
			// 
			this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.typeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.typeLabel.Location = new System.Drawing.Point(128, 28);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.ReadOnly = true;
			this.typeLabel.Size = new System.Drawing.Size(296, 13);
			this.typeLabel.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Priority:";
			// 
			// priorityLabel
			// 
			this.priorityLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.priorityLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.priorityLabel.Location = new System.Drawing.Point(128, 48);
			this.priorityLabel.Name = "priorityLabel";
			this.priorityLabel.ReadOnly = true;
			this.priorityLabel.Size = new System.Drawing.Size(296, 13);
			this.priorityLabel.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "To-do list:";
			// 
			// toDoListLabel
			// 
			this.toDoListLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.toDoListLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.toDoListLabel.Location = new System.Drawing.Point(128, 68);
			this.toDoListLabel.Name = "toDoListLabel";
			this.toDoListLabel.ReadOnly = true;
			this.toDoListLabel.Size = new System.Drawing.Size(296, 13);
			this.toDoListLabel.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Watch list:";
			// 
			// watchListLabel
			// 
			this.watchListLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.watchListLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.watchListLabel.Location = new System.Drawing.Point(128, 88);
			this.watchListLabel.Name = "watchListLabel";
			this.watchListLabel.ReadOnly = true;
			this.watchListLabel.Size = new System.Drawing.Size(296, 13);
			this.watchListLabel.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 108);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "When started:";
			// 
			// whenStartedLabel
			// 
			this.whenStartedLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.whenStartedLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.whenStartedLabel.Location = new System.Drawing.Point(128, 108);
			this.whenStartedLabel.Name = "whenStartedLabel";
			this.whenStartedLabel.ReadOnly = true;
			this.whenStartedLabel.Size = new System.Drawing.Size(296, 13);
			this.whenStartedLabel.TabIndex = 11;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "When completed:";
			// 
			// whenCompletedLabel
			// 
			this.whenCompletedLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.whenCompletedLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.whenCompletedLabel.Location = new System.Drawing.Point(128, 128);
			this.whenCompletedLabel.Name = "whenCompletedLabel";
			this.whenCompletedLabel.ReadOnly = true;
			this.whenCompletedLabel.Size = new System.Drawing.Size(296, 13);
			this.whenCompletedLabel.TabIndex = 13;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 148);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 14;
			this.label8.Text = "Folder pages:";
			// 
			// folderPagesLabel
			// 
			this.folderPagesLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.folderPagesLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.folderPagesLabel.Location = new System.Drawing.Point(128, 148);
			this.folderPagesLabel.Name = "folderPagesLabel";
			this.folderPagesLabel.ReadOnly = true;
			this.folderPagesLabel.Size = new System.Drawing.Size(296, 13);
			this.folderPagesLabel.TabIndex = 15;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 168);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 16);
			this.label9.TabIndex = 16;
			this.label9.Text = "Folders at stage:";
			// 
			// foldersLabel
			// 
			this.foldersLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.foldersLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.foldersLabel.Location = new System.Drawing.Point(128, 168);
			this.foldersLabel.Name = "foldersLabel";
			this.foldersLabel.ReadOnly = true;
			this.foldersLabel.Size = new System.Drawing.Size(296, 13);
			this.foldersLabel.TabIndex = 17;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 188);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(112, 16);
			this.label10.TabIndex = 18;
			this.label10.Text = "Folders passed:";
			// 
			// passThroughLabel
			// 
			this.passThroughLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.passThroughLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.passThroughLabel.Location = new System.Drawing.Point(128, 188);
			this.passThroughLabel.Name = "passThroughLabel";
			this.passThroughLabel.ReadOnly = true;
			this.passThroughLabel.Size = new System.Drawing.Size(296, 13);
			this.passThroughLabel.TabIndex = 19;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 208);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(112, 16);
			this.label11.TabIndex = 20;
			this.label11.Text = "Events:";
			// 
			// eventsLabel
			// 
			this.eventsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.eventsLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.eventsLabel.Location = new System.Drawing.Point(128, 208);
			this.eventsLabel.Name = "eventsLabel";
			this.eventsLabel.ReadOnly = true;
			this.eventsLabel.Size = new System.Drawing.Size(296, 13);
			this.eventsLabel.TabIndex = 21;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 228);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(112, 16);
			this.label12.TabIndex = 22;
			this.label12.Text = "Average time:";
			// 
			// averageTimeLabel
			// 
			this.averageTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.averageTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.averageTimeLabel.Location = new System.Drawing.Point(128, 228);
			this.averageTimeLabel.Name = "averageTimeLabel";
			this.averageTimeLabel.ReadOnly = true;
			this.averageTimeLabel.Size = new System.Drawing.Size(296, 13);
			this.averageTimeLabel.TabIndex = 23;
			// 
			// StageControl
			// 
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.typeLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.priorityLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.toDoListLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.watchListLabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.whenStartedLabel);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.whenCompletedLabel);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.folderPagesLabel);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.foldersLabel);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.passThroughLabel);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.eventsLabel);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.averageTimeLabel);
			this.Controls.Add(this.label12);
			this.Name = "StageControl";
			this.Size = new System.Drawing.Size(592, 424);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void LoadStage(Stage stage)
		{
			nameLabel.Text = stage.Name;
			// Stage type and priority are shown through ToString, so their text is whatever those
			// types produce.
			typeLabel.Text = stage.StageType.ToString();
			priorityLabel.Text = stage.Priority.ToString();
			toDoListLabel.Text = stage.ToDoList;
			watchListLabel.Text = stage.WatchList;
			whenStartedLabel.Text = stage.WhenStarted;
			whenCompletedLabel.Text = stage.WhenCompleted;
			// Folder pages are joined with ", ", so a count of 3 with pages A, B and C gives "A,
			// B, C", and a count of 0 leaves the text empty.
			string pages = "";
			for (int i = 0; i < stage.FolderPageCount; i++)
				pages += (i > 0 ? ", " : "") + stage.FolderPage(i);
			folderPagesLabel.Text = pages;
			// This shows how many folders are at the stage, not their names.
			foldersLabel.Text = stage.Folders.Count.ToString();
			passThroughLabel.Text = stage.FoldersPassThroughCount.ToString();
			eventsLabel.Text = stage.EventCount.ToString();
			averageTimeLabel.Text = stage.AverageTime.ToString();
		}
	}
}
