using System.Data;
using System.Windows.Forms;
using FreeFlow.Client;

namespace FreeFlow.WinFormsControls
{
	/// <summary>
	/// A grid field's rows, as the engine sent them; whole rows are selected, and SelectedRow is the
	/// current one (null when none).
	/// </summary>
	public class GridControl : System.Windows.Forms.DataGridView, IFillable
	{
		public void Render(Field field)
		{
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.RowHeadersVisible = false;
			this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.MultiSelect = false;
			this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		}

		public void Fill(Field field)
		{
			if (field != null)
			{
				this.DataSource = ((GridField)field).Rows;
			}
		}

		public void FillField(Field field)
		{
		}

		public DataRow SelectedRow
		{
			get
			{
				if (this.CurrentRow == null) return null;
				DataRowView rowView = this.CurrentRow.DataBoundItem as DataRowView;
				return (rowView == null) ? null : rowView.Row;
			}
		}
	}
}
