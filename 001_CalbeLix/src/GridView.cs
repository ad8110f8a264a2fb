namespace Dalrilin
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;

	/// <summary>
	/// DataGrid nad zwykłym DataView, rysowany stylami kolumn biblioteki
	/// </summary>
	public class GridView : System.Windows.Forms.DataGrid
	{
		/// <summary>
		/// Starts as an empty view so Count and MakeSort work before any DataSource is set.
		/// </summary>
		public System.Data.DataView dataView = new System.Data.DataView();

		public int RowHeight;
		public int RowLines = 1;
		public bool Selectable = true;

		public string RegisterPrefsPath;
		public int SortedColumn;
		public bool SortAscent = true;

		public System.EventHandler SortChanged;

		public class ColumnPaintCtrlArgs : EventArgs
		{
			public string strval;
			public Font font;
			public SolidBrush draw;
			public StringFormat format;
			public object[] data;
			public GridView grid;
			public DataGridColumnStyle style;
		}
		public EventHandler ColumnPaintCtrl;

		public Int32 Count
		{
			get{ return dataView.Count;}
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			// Only a DataView source replaces dataView and gets the change handler; any other
			// source leaves the previous view in place.
			if (DataSource is DataView)
			{
				dataView = (DataView) DataSource;
				dataView.ListChanged += new System.ComponentModel.ListChangedEventHandler(DataChanged);
			}
			base.OnDataSourceChanged(e);
		}

		// Mono's DataGridBoolColumn shows the current cell as it was when the cell was entered, also in a read-only
		// grid, where .NET edits nothing: a change of the data ends that edit, so the cell shows its row's value
		void DataChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// Only the first table style is used, and the current column must exist in it before
			// EndEdit.
			if (ReadOnly && sender == dataView && TableStyles.Count > 0 && CurrentCell.ColumnNumber < TableStyles[0].GridColumnStyles.Count)
				EndEdit(TableStyles[0].GridColumnStyles[CurrentCell.ColumnNumber], CurrentCell.RowNumber, true);
		}

		// the column styles draw the current row; Mono repaints only the (hidden) row headers
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			Invalidate();
		}

		// Mono's DataGrid cannot start editing in a grid without rows
		protected override void OnEnter(EventArgs e)
		{
			if (Count > 0)
				base.OnEnter(e);
		}

		public void MakeSort()
		{
			// Missing styles or an out-of-range column end here: no sort, nothing saved, no
			// SortChanged.
			if (TableStyles.Count == 0 || SortedColumn < 0 || SortedColumn >= TableStyles[0].GridColumnStyles.Count)
			{
				return;
			}

			// MappingName "Nazwa" with SortAscent false gives "Nazwa DESC".
			String sortString = TableStyles[0].GridColumnStyles[SortedColumn].MappingName;
			if(!SortAscent)
				sortString += " DESC";

			dataView.Sort = sortString;

			// Saved under HKEY_CURRENT_USER only when a path is given.
			if(RegisterPrefsPath != null && RegisterPrefsPath != "")
			{
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegisterPrefsPath);
				rk.SetValue("SortedColumn", SortedColumn);
				rk.SetValue("SortAscent", SortAscent);
				rk.Close();
			}

			if(SortChanged != null)
			{
				SortChanged(this, new EventArgs());
			}
		}
	}
}
