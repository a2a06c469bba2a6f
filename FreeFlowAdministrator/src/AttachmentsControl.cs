/*
 * Shows an attachment collection in a grid and exposes save and delete actions through ActionList
 * for the host's panel. LoadAttachments stores the collection and binds it to the grid. Both
 * actions take their targets from SelectedAttachments, which indexes that stored collection by
 * grid row. Deleting refreshes the collection and reloads the grid, so the same control stays in
 * use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
	/// <summary>
	/// Grid of attachments. It has no actions panel of its own: the host adds ActionList to its
	/// panel (server settings, folders, maps).
	/// </summary>
	public class AttachmentsControl : AdminUserControl
	{
		private ExtendedDataGrid attachmentsGrid;
		private System.ComponentModel.Container components = null;

		public AttachmentsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			actionList = new UIActionList();
			actionList.Add("Save attachment...", "Save the selected attachment to a file", new ActionExecuteDelegate(this.SaveAttachment));
			actionList.Add("Delete attachments", "Delete the selected attachments", new ActionExecuteDelegate(this.DeleteAttachments));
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
			this.attachmentsGrid = new ExtendedDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.attachmentsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// attachmentsGrid
			// 
			this.attachmentsGrid.DataMember = "";
			this.attachmentsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attachmentsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.attachmentsGrid.Location = new System.Drawing.Point(0, 0);
			this.attachmentsGrid.Name = "attachmentsGrid";
			this.attachmentsGrid.Size = new System.Drawing.Size(400, 200);
			this.attachmentsGrid.TabIndex = 0;
			// 
			// AttachmentsControl
			// 
			this.Controls.Add(this.attachmentsGrid);
			this.Name = "AttachmentsControl";
			this.Size = new System.Drawing.Size(400, 200);
			((System.ComponentModel.ISupportInitialize)(this.attachmentsGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadAttachments(AttachmentCollection attachments)
		{
			// Kept because SelectedAttachments and DeleteAttachments index and refresh this
			// collection.
			this.attachments = attachments;

			// Cleared before rebinding, as in the alerts grid; DeleteAttachments passes the same
			// collection back in.
			attachmentsGrid.DataSource = null;
			attachmentsGrid.DataSource = attachments;
			attachmentsGrid.ClearColumns();
			attachmentsGrid.AddColumn("FileName", "File name");
			attachmentsGrid.AddColumn("Owner");
			attachmentsGrid.AddColumn("Type");
			attachmentsGrid.AddColumn("Size", "Size (in bytes)");
			attachmentsGrid.AutosizeColumns();
		}

		/// <summary>
		/// The actions on the selected attachments, for the host's actions panel.
		/// </summary>
		public UIActionList ActionList
		{
			get { return actionList; }
		}

		/// <summary>
		/// Returns the highlighted rows plus the current row, in index order. With rows 1 and 3
		/// highlighted and row 0 current, the result is rows 0, 1 and 3. Before LoadAttachments it
		/// returns an empty list.
		/// </summary>
		private List<Attachment> SelectedAttachments()
		{
			List<Attachment> selected = new List<Attachment>();
			if (attachments != null)
				for (int i = 0; i < attachments.Count; i++)
					if (attachmentsGrid.IsSelected(i) || (attachmentsGrid.CurrentRowIndex == i))
						selected.Add(attachments[i]);
			return selected;
		}

		/// <summary>
		/// Only the first selected attachment, the lowest row, is saved. Cancelling the dialog
		/// returns null with no message.
		/// </summary>
		private string SaveAttachment()
		{
			List<Attachment> selected = SelectedAttachments();
			if (selected.Count == 0)
				return "Select an attachment first";
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.FileName = selected[0].FileName;
				if (dialog.ShowDialog() != DialogResult.OK)
					return null;
				selected[0].SaveToFile(dialog.FileName);
				return selected[0].FileName + " saved to " + dialog.FileName;
			}
		}

		private string DeleteAttachments()
		{
			List<Attachment> selected = SelectedAttachments();
			if (selected.Count == 0)
				return "Select an attachment first";
			// Answering No returns null and deletes nothing.
			if (MessageBox.Show("Delete the selected attachments?", "Confirm", MessageBoxButtons.YesNo) != DialogResult.Yes)
				return null;
			foreach (Attachment attachment in selected)
				attachment.Delete();
			// Refreshed and reloaded so the deleted rows leave the grid. If a Delete throws, the
			// later attachments are not deleted and no refresh happens.
			attachments.Refresh();
			LoadAttachments(attachments);
			// For example, two selected rows give "2 attachments deleted".
			return selected.Count + " attachments deleted";
		}

		/// <summary>
		/// Set by LoadAttachments; null until then.
		/// </summary>
		private AttachmentCollection attachments;
		private UIActionList actionList;
	}
}
