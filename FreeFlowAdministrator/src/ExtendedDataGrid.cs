/*
 * Extends the WinForms DataGrid with one table style that callers fill column by column. It adds
 * helpers that size columns and rows, copy the grid as tab-separated text, select or delete rows,
 * and rebind the source. The style exists only when the constructor runs outside the designer, so
 * column and sizing methods need run time. Rebinding, by setting DataSource to null and back,
 * happens in RefreshGrid and AddColumn, and each bind renames the style in OnDataSourceChanged.
 * Sizing reaches private DataGrid members by reflection; AutosizeColumns measures text itself when
 * that member is absent.
 */
using System;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using FreeFlowAdministrator.Properties;

namespace FreeFlowAdministrator
{
	public delegate string ActionExecuteDelegate();

	public class ExtendedDataGrid : DataGrid
	{
		
		private ContextMenuStrip contextMenu;
		private IContainer components;
		private ToolStripMenuItem selectAllMenuItem;
		private ToolStripMenuItem copyToClipboardMenuItem;
		/// <summary>
		/// The single table style behind every column method; it stays null in the designer, where
		/// the constructor skips creating it.
		/// </summary>
		private DataGridTableStyle ts;

		public ExtendedDataGrid()
			: base()
		{
			InitializeComponent();
			AllowNavigation = false;
			CaptionVisible = false;
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				this.ts = new DataGridTableStyle();
				TableStyles.Add(ts);
			}
		}

		/// <summary>
		/// Setting the source to null and back forces a rebind. For a sorted IBindingList, its
		/// current sort is then applied again.
		/// </summary>
		public void RefreshGrid()
		{
			object o = DataSource;
			DataSource = null;
			DataSource = o;

			if (DataSource is IBindingList && ((IBindingList)DataSource).IsSorted)
			{
				IBindingList list = (IBindingList)DataSource;
				list.ApplySort(list.SortProperty, list.SortDirection);
			}

			this.Refresh();
		}

		public void RemoveColumn(string columnName)
		{
			if (ts.GridColumnStyles.Contains(columnName))
			{
				ts.GridColumnStyles.Remove(ts.GridColumnStyles[columnName]);
			}
		}

		public void RemoveColumns(params string[] columnNames)
		{
			for (int i = 0; i < columnNames.Length; i++)
			{
				if (ts.GridColumnStyles.Contains(columnNames[i]))
				{
					ts.GridColumnStyles.Remove(ts.GridColumnStyles[columnNames[i]]);
				}
			}
		}

		public void ClearColumns()
		{
			ts.GridColumnStyles.Clear();
		}

		public void AddColumn(string columnName)
		{
			AddColumn(columnName, columnName);			
		}

		public void AddColumn(string columnName, string caption)
		{
			// The column goes to the end of the style, and its mapping name must match a property
			// or column of the bound source for cells to fill. AddColumn("Source") uses "Source"
			// as both the mapping name and the caption.
			int index = ts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			ts.GridColumnStyles[index].MappingName = columnName;
			ts.GridColumnStyles[index].HeaderText = caption;
			// Mono's DataGrid lays out its columns only when bound, so a column added to a bound
			// grid needs the source bound again.
			if (DataSource != null)
			{
				object o = DataSource;
				DataSource = null;
				DataSource = o;
			}
		}

		public void SetCaption(string columnName, string caption)
		{
			ts.GridColumnStyles[columnName].HeaderText = caption;
		}

		public void SetFormat(string columnName, string format)
		{
			((DataGridTextBoxColumn)ts.GridColumnStyles[columnName]).Format = format;
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged (e);
			// ts is null until the constructor assigns it and stays null in the designer.
			if ((DataSource != null) && (ts != null))
			{
				if (DataSource is DataTable)
				{
					// The style is renamed on every bind so its MappingName follows the source: a
					// DataTable's TableName, otherwise the source's type name.
					ts.MappingName = ((DataTable)DataSource).TableName;
				}
				else
				{
					ts.MappingName = DataSource.GetType().Name;
				}
			}
		}

		public void AutosizeColumns()
		{
			System.Type objType = this.GetType();
			objType = objType.BaseType;
			// Looks one type up from the runtime type, which is DataGrid when this class is used
			// directly, for its non-public per-column autosize method.
			MethodInfo autoResizeMethodInfo = objType.GetMethod("ColAutoResize", BindingFlags.Instance | BindingFlags.NonPublic);
			// Size and position the designated columns

			for (int i = 0; i < ts.GridColumnStyles.Count; i++)
			{
				System.Windows.Forms.DataGridColumnStyle column = ts.GridColumnStyles[i];

				if (autoResizeMethodInfo != null)
					autoResizeMethodInfo.Invoke(this, new object[] {i});
				else
				{
					// Mono's DataGrid has no ColAutoResize: the column takes its widest text.
					using (Graphics g = CreateGraphics())
					{
						float width = g.MeasureString(column.HeaderText, Font).Width;
						for (int row = 0; row < BindingContext[DataSource].Count; row++)
							width = Math.Max(width, g.MeasureString(Convert.ToString(this[row, i]), Font).Width);
						// Takes the wider of the header and the widest cell text, plus 8 pixels. A
						// 60-pixel header and a 142-pixel longest cell give a 150-pixel column.
						column.Width = (int)width + 8;
					}
				}
				// Every column but the last is capped at 200 pixels, so widths 350, 120 and 500
				// become 200, 120 and 500.
				if ((i < ts.GridColumnStyles.Count - 1) && (column.Width > 200))
				{
					column.Width = 200;
				}
			}
		}

		public void AutosizeRows()
		{
			// Sources other than a DataTable or an IList leave the count at 0, so no row is
			// resized.
			int totalRowsCount = 0;
			if (DataSource is DataTable)
			{
				totalRowsCount = ((DataTable)DataSource).Rows.Count;
			}
			else if (DataSource is System.Collections.IList)
			{
				CurrencyManager manager = (CurrencyManager)BindingContext[DataSource];
				totalRowsCount = manager.List.Count;
			}

			using (Graphics g = Graphics.FromHwnd(this.Handle))
			{

				StringFormat format = new StringFormat(StringFormat.GenericTypographic);

				// get a list of the relationship rows.
				MethodInfo dataGridRowsGet = GetType().GetMethod("get_DataGridRows", BindingFlags.Instance | BindingFlags.NonPublic);
				// Only relationship rows are kept; the loop below indexes them by list position,
				// one row per list item.
				Array rows = (Array)dataGridRowsGet.Invoke(this, null);

				List<object> dataGridRelationRows = new List<object>();
				foreach (object o in rows)
				{
					if (o.ToString().EndsWith("DataGridRelationshipRow"))
					{
						dataGridRelationRows.Add(o);
					}
				}

				int numColumns = TableStyles[0].GridColumnStyles.Count;


				for (int i = 0; i < totalRowsCount; i++)
				{
					int maxHeight = 0;

					for (int j = 0; j < numColumns; j++)
					{
						DataGridColumnStyle colStyle = ts.GridColumnStyles[j];
						// Each cell is measured wrapped to its column width plus 10, then padded
						// by 8, and the tallest cell sets the row height. Cells measuring 13 and
						// 39 pixels give a height of 47.
						SizeF sizeF = g.MeasureString(this[i, j].ToString(), Font, colStyle.Width + 10, format);
						int height = Convert.ToInt32(sizeF.Height);

						// add some padding room so the text doesn't look squeezed.
						height += 8;
						maxHeight = Math.Max(height, maxHeight);
					}

					PropertyInfo prop = dataGridRelationRows[i].GetType().GetProperty("Height");
					prop.SetValue(dataGridRelationRows[i], maxHeight, null);
				}
			}

		}

		public int DeleteSelected()
		{
			int count = 0;
			BindingManagerBase bm = BindingContext[DataSource];
			// Walks backwards so a removal does not shift indexes still to be checked. With rows 1
			// and 3 of 5 selected, row 3 goes first, then row 1, and 2 is returned.
			for (int i = bm.Count - 1; i >= 0 ; i--)
			{
				if (IsSelected(i))
				{
					bm.RemoveAt(i);
					count++;
				}
			}

			ClearCurrentRow();

			RefreshGrid();
			return count;
		}

		/// <summary>
		/// Clears the current row once rows have gone from the list behind the grid.
		/// </summary>
		public void ClearCurrentRow()
		{
			// Mono's CurrencyManager is not told of removals from a list that raises no ListChanged,
			// so its position stays past the end until it is refreshed.
			BindingManagerBase bm = BindingContext[DataSource];
			((CurrencyManager)bm).Refresh();
			// Mono's grid throws on -1 when no row is left.
			if (bm.Count > 0)
				CurrentRowIndex = -1;
		}

		public void CopyToClipboard()
		{
			if (DataSource != null)
			{
				// Writes one header line of captions joined by tabs, then one line per row, each
				// ended by Environment.NewLine.
				StringBuilder sb = new StringBuilder();

				int i;
				for (i = 0; i < ts.GridColumnStyles.Count; i++)
				{
					if (i > 0)
					{
						sb.Append("\t");
					}
					sb.Append(ts.GridColumnStyles[i].HeaderText);
				}
				sb.Append(System.Environment.NewLine);

				CurrencyManager manager = (CurrencyManager)BindingContext[DataSource]; 

				if (DataSource is DataTable)
				{
					DataTable table = (DataTable)DataSource;
					// For a DataTable, manager.List is its view, so rows follow the view's order
					// and filter. Every table column is written in table order, not only the
					// styled columns.
					foreach (DataRowView row in manager.List)
					{
						for (i = 0; i < table.Columns.Count; i++)
						{
							if (i > 0)
							{
								sb.Append("\t");
							}
							sb.Append(row[i].ToString());
						}
						sb.Append(System.Environment.NewLine);
					}
				}
				else if (DataSource is System.Collections.IList)
				{
					for (int j = 0; j < manager.List.Count; j++)
					{
						object o = manager.List[j];
						Type type = o.GetType();
						for (i = 0; i < ts.GridColumnStyles.Count; i++)
						{
							if (i > 0)
							{
								sb.Append("\t");
							}
							string property = ts.GridColumnStyles[i].MappingName;
							// Each styled column is read as a public property named by its
							// MappingName. A missing property or a null value leaves the cell
							// empty but keeps its tab.
							PropertyInfo pi = type.GetProperty(property);
							if (pi != null)
							{
								object value = pi.GetValue(o, null);
								if (value != null)
								{
									sb.Append(value.ToString());
								}
							}
						}
						sb.Append(System.Environment.NewLine);
					}
				}
				else
				{
					throw new NotSupportedException();
				}
			
				// Passing true keeps the text on the clipboard after the application exits.
				Clipboard.SetDataObject(sb.ToString(), true);
			}
		}

		public void SelectAll()
		{
			BindingManagerBase bm = BindingContext[DataSource];
			for (int i = 0; i < bm.Count; i++)
			{
				Select(i);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			Point clientPoint = PointToClient(Cursor.Position);
			HitTestInfo hit = HitTest(clientPoint);
			// Only a click outside every row and column that also falls within the first column's
			// width and the preferred row height selects all rows. This is the grid's top-left
			// corner, and at least one column must exist.
			if ((hit.Column == -1) && (hit.Row == -1) && (TableStyles[0].GridColumnStyles.Count > 0) 
				&& (clientPoint.X < TableStyles[0].GridColumnStyles[0].Width) && (clientPoint.Y < TableStyles[0].PreferredRowHeight))
			{
				SelectAll();
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			// Mono's CurrencyManager keeps its position when the list behind the grid shrinks
			// unseen (a clear, a reload), and ending the edit on leaving then reads past the end.
			BindingManagerBase bm = DataSource == null ? null : BindingContext[DataSource];
			if (bm != null && bm.Position >= bm.Count)
				return;
			base.OnLeave(e);
		}

		public event EventHandler OpenSelected;

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick (e);
			Point clientPoint = PointToClient(Cursor.Position);
			HitTestInfo hit = HitTest(clientPoint);
			// OpenSelected fires only when the double-click lands outside every column; a
			// double-click inside a cell does not raise it.
			if ((hit.Column == -1) && (OpenSelected != null))
			{
				OpenSelected(this, EventArgs.Empty);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToClipboardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllMenuItem,
            this.copyToClipboardMenuItem});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(170, 48);
			// 
			// selectAllMenuItem
			// 
			this.selectAllMenuItem.Name = "selectAllMenuItem";
			this.selectAllMenuItem.Size = new System.Drawing.Size(169, 22);
			this.selectAllMenuItem.Text = "Select All";
			this.selectAllMenuItem.Click += new System.EventHandler(this.selectAllMenuItem_Click);
			// 
			// copyToClipboardMenuItem
			// 
			this.copyToClipboardMenuItem.Image = global::FreeFlowAdministrator.Properties.Resources.copy1;
			this.copyToClipboardMenuItem.Name = "copyToClipboardMenuItem";
			this.copyToClipboardMenuItem.Size = new System.Drawing.Size(169, 22);
			this.copyToClipboardMenuItem.Text = "Copy to clipboard";
			this.copyToClipboardMenuItem.Click += new System.EventHandler(this.copyToClipboardMenuItem_Click);
			// 
			// ExtendedDataGrid
			// 
			this.ContextMenuStrip = this.contextMenu;
			this.contextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void copyToClipboardMenuItem_Click(object sender, EventArgs e)
		{
			CopyToClipboard();
		}

		private void selectAllMenuItem_Click(object sender, EventArgs e)
		{
			SelectAll();
		}
	}
}
