/*
 * Shows the rows of one database table in a Windows Forms DataGrid, loaded and written back
 * through a Source connection, with per-column drawing styles, bound detail controls and child
 * filters. Setup runs in order: SetConnection, SetTable, then AddColumn and the binding calls,
 * then SetTableName, then Create, which fetches the data and builds one column style per visible
 * column. SetSyncInterval then subscribes either MergeChanges or FullRefreshSource to the
 * connection's change events, plus UpdateBase. Adding, editing, viewing and deleting go through
 * DetailsForm or the row events, with lock calls on Source around each. Column widths, row height
 * and sort are kept under a registry key, and a hidden text box with a timer gives type-ahead
 * search.
 */
namespace Dalrilin
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;

	public class Grid : System.Windows.Forms.DataGrid
	{
		private System.Windows.Forms.ContextMenu contextMenu1;
		/// <summary>
		/// Borderless text box that OnKeyPress shows over the sorted column for type-ahead search;
		/// each change of its text moves the current row.
		/// </summary>
		private System.Windows.Forms.TextBox flowEdit;
		/// <summary>
		/// Runs in two phases told apart by Interval: 1000 means fill in the current row's full
		/// value, 3000 means hide the search box.
		/// </summary>
		private System.Windows.Forms.Timer flowTimer;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// When set, it is shown modally for add, modify and view, with values copied to and from
		/// the bound controls; it takes precedence over the row events.
		/// </summary>
		public System.Windows.Forms.Form DetailsForm;
		/// <summary>
		/// Its table's columns follow Connection.Columns in order; column 0 is read throughout as
		/// the row id and cast to long.
		/// </summary>
		public System.Data.DataView dataView;
		public OperationColection Operations;

		DataGridTableStyle TableStyle;
		
		public Source Connection;
		public FilterColection Filters;
		/// <summary>
		/// Per-row states indexed like dataView.Table.Rows; UpdateBase reads them to pick which
		/// rows to write back.
		/// </summary>
		public GridRows Rows;
		
		/// <summary>
		/// Only grows in Create, to fit the tallest column font times RowLines; DefRowHeight keeps
		/// that value for ResetPrefs.
		/// </summary>
		public int RowHeight;
		int DefRowHeight;
		
		public bool Selectable = true;
		public bool Sortable = true;
		/// <summary>
		/// In AddRow, true writes the row straight to Connection inside a transaction, and false
		/// keeps it locally marked Added until UpdateBase runs.
		/// </summary>
		public bool AutomaticUpdate = true;
		public int CellPadding;
		/// <summary>
		/// Read once, in SetSyncInterval: true subscribes FullRefreshSource, false subscribes
		/// MergeChanges. SetHardFilter sets it, so it must be called first for this to take effect.
		/// </summary>
		public bool FullRefresh;
		
		/// <summary>
		/// Current-user registry subkey holding widths keyed by caption, plus RowHeight,
		/// SortedColumn and SortAscent; null or empty turns persistence off.
		/// </summary>
		public string RegisterPrefsPath;
		/// <summary>
		/// Index among the grid's visible column styles, with the arrow column as 0; MakeSort maps
		/// it back to a data column.
		/// </summary>
		public int SortedColumn;
		public bool SortAscent = true;
		
		public System.EventHandler SortChanged;
		public System.EventHandler AddRowEvent;
		public System.EventHandler ModifyRowEvent;
		public System.EventHandler ViewRowEvent;
		public System.EventHandler DeleteRowEvent;
		public System.EventHandler FinishUpdateEvent;
		public System.EventHandler DataChangeEvent;
		public System.EventHandler SelectionChangeEvent;
		
		/// <summary>
		/// Holds the new row's values after a confirmed AddRow and is null after a cancelled one.
		/// </summary>
		public object[] ModifiedRowData;

		/// <summary>
		/// Set while DataSource is detached and reattached, so that OnDataSourceChanged skips the
		/// base handling, RefreshChilds and DataChangeEvent.
		/// </summary>
		public bool DisableRefreshing;

		/// <summary>
		/// RowResizePos means the mouse is on a row border in the arrow column; RowResizeDrag means
		/// the button went down there, so moving the mouse resizes rows.
		/// </summary>
		private bool RowResizePos;
		private bool RowResizeDrag;
		/// <summary>
		/// Last mouse-down position, hit-tested by contextMenu1_Popup to find the clicked cell.
		/// </summary>
		private int MouseX;
		private int MouseY;

		/// <summary>
		/// Carries row values to the add, modify, view and delete handlers. A handler sets res to
		/// OK to confirm; any other value cancels. Handlers edit the elements of data in place,
		/// because the caller keeps using the same array after they return.
		/// </summary>
		public class RowEventArg : EventArgs
		{
			public object[] data;
			public DialogResult res;
			
			public RowEventArg(object[] data)
			{
				this.data = data;
			}
		}
		
		public class ColumnPaintCtrlArgs : EventArgs
		{
			public string strval;
			public Font font;
			public SolidBrush draw;
			public StringFormat format;
			public object[] data;
			public Column column;
			public Grid grid;
		}
		public EventHandler ColumnPaintCtrl;

		public Grid()
		{
			InitializeComponent();
			// InitializeComponent leaves the timer enabled; without this Stop its 3000 ms tick
			// would fire and take focus back to the grid.
			flowTimer.Stop();

			Operations = new OperationColection();
		}

		/// <summary>
		/// Counts the rows seen through the view after RowFilter, not all of Table.Rows.
		/// </summary>
		public Int32 Count
		{
			get{ return dataView.Count;}
		}

		/// <summary>
		/// Reads the view row at the current cell, so the order is the sorted and filtered one.
		/// DataRow.ItemArray returns a new array, so editing the result does not touch the table.
		/// Needs a row at that index, which is why most callers check dataView.Count first.
		/// </summary>
		public Object[] SelectedData()
		{
		    return dataView[this.CurrentCell.RowNumber].Row.ItemArray;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(Connection != null) Connection.DisposeAll(); // the list's synchronisation ends with it
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dataView = new System.Data.DataView();
			this.flowEdit = new System.Windows.Forms.TextBox();
			this.flowTimer = new System.Windows.Forms.Timer(this.components);
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			((System.ComponentModel.ISupportInitialize)(this.dataView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// flowEdit
			// 
			this.flowEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.flowEdit.Location = new System.Drawing.Point(144, 112);
			this.flowEdit.MaxLength = 50;
			this.flowEdit.Multiline = true;
			this.flowEdit.Name = "flowEdit";
			this.flowEdit.Size = new System.Drawing.Size(100, 20);
			this.flowEdit.TabIndex = 1;
			this.flowEdit.Text = "";
			this.flowEdit.Visible = false;
			this.flowEdit.WordWrap = false;
			this.flowEdit.TextChanged += new System.EventHandler(this.flowEdit_TextChanged);
			this.flowEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.flowEdit_KeyUp);
			// 
			// flowTimer
			//
			this.flowTimer.Enabled = true;
			this.flowTimer.Interval = 3000;
			this.flowTimer.Tick += new System.EventHandler(this.flowTimer_Tick);
			//
			// contextMenu1
			// 
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// Grid
			// 
			AllowSorting = false;
			this.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(247)), ((System.Byte)(247)), ((System.Byte)(248)));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			BackgroundColor = System.Drawing.SystemColors.Control;
			CaptionVisible = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.flowEdit});
			FlatMode = true;
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			GridLineColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(231)), ((System.Byte)(234)));
			HeaderBackColor = System.Drawing.Color.FromArgb(((System.Byte)(190)), ((System.Byte)(190)), ((System.Byte)(194)));
			ReadOnly = true;
			RowHeadersVisible = false;
			this.SelectionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(178)), ((System.Byte)(180)), ((System.Byte)(191)));
			this.SelectionForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.Size = new System.Drawing.Size(336, 240);
			((System.ComponentModel.ISupportInitialize)(this.dataView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
        
		/// <summary>
		/// Builds the grid's own Source from the given one; every method that uses Connection
		/// depends on this having been called.
		/// </summary>
		public void SetConnection(Source MotherConnection)
		{
			Connection = new Source(MotherConnection);
		}

		/// <summary>
		/// Adds the id column first, as Int64 with width 15, so it becomes column 0. That column is
		/// drawn as the arrow column and cast to long as the row id, so call this before AddColumn.
		/// </summary>
		public void SetTable(string TableName, string IDFieldName, string DateStampField, string RowStatusName)
		{
			Connection.SetTable(TableName, IDFieldName, DateStampField, RowStatusName);
			Column c = new Column();
			
			c.Name = TableName+"."+IDFieldName;
			c.Table = TableName;
			c.Type = Type.GetType("System.Int64");
			c.Width = 15;
			Connection.Columns.Add(c);
		}
		
		/// <summary>
		/// Makes a fresh empty DataTable whose columns copy Connection.Columns in order, so it must
		/// follow every AddColumn. It also resets Rows to an empty GridRows.
		/// </summary>
		public void SetTableName(string TableName)
		{
			dataView = new DataView();
			dataView.Table = new DataTable(TableName);
			
			if (TableStyle != null) TableStyle.MappingName = TableName;
            foreach (Column c in Connection.Columns)
            {
				dataView.Table.Columns.Add(c.Name, c.Type);
			}
			Rows = new GridRows(0);
		}
		
		/// <summary>
		/// Also sets FullRefresh, so a later SetSyncInterval subscribes FullRefreshSource.
		/// </summary>
		public void SetHardFilter(string HardFilterString)
		{
			Connection.FiltrString = HardFilterString;
			FullRefresh = true;
		}
		
		public string GetHardFilter()
		{
			return Connection.FiltrString;
		}
		
		public void SetGroup(string GroupString)
		{
			Connection.GroupString = GroupString;
		}

		public void SetSort(string SortString)
		{
			Connection.SortString = SortString;
		}
		
		public void AddRelation(string mField, string sTable, string sField)
		{
			Connection.Columns.Relations.Add(mField, sTable, sField);
		}
		
		public void AddRelation(string mTable, string mField, string sTable, string sField)
		{
			Connection.Columns.Relations.Add(mTable, mField, sTable, sField);
		}
		
		public void AddRelation(string RelationType, string mTable, string mField, string sTable, string sField)
		{
			Connection.Columns.Relations.Add(RelationType, mTable, mField, sTable, sField);
		}
		
		/// <summary>
		/// Copies the grid's CellPadding as it stands now; changing CellPadding later does not
		/// reach columns already added.
		/// </summary>
		public void AddColumn(string Name, string Table, System.Type Type)
		{
			Connection.Columns.Add(Name, Table, Type);
			Connection.Columns[Name].CellPadding = CellPadding;
		}

		public void SetPattern(string Name, string Format)
		{
			Connection.Columns.SetPattern(Name, Format);
		}
		
		public void SetPattern(string Name, string Format, StringAlignment StringAlignment)
		{
			Connection.Columns.SetPattern(Name, Format, StringAlignment);
		}

		public void ShowColumn(String Name, String Caption, Int32 Width, bool Filtrable, Font Font)
		{
			Connection.Columns.ShowColumn(Name, Caption, Width, Filtrable, Font);
		}

		public void SetImageColumn(string Name, string Caption, int Width, bool Filtrable, ImageList Images)
		{
			Connection.Columns.SetImageColumn(Name, Caption, Width, Filtrable, Images);
		}
		
		public void BindColumn(string Name, Control DataView)
		{
			Connection.Columns.BindColumn(false, Name, DataView);
		}
		
		public void AutoBindColumn(string Name, Control DataView, string NullValue)
		{
			Connection.Columns.BindColumn(true, Name, DataView, NullValue);
		}
		
		public void AutoBindColumn(string Name, Control DataView)
		{
			Connection.Columns.BindColumn(true, Name, DataView);
		}

		public void AutoBindColumn(string Name, CheckBox DataView)
		{
			Connection.Columns.BindColumn(true, Name, (Control) DataView);
		}

		/// <summary>
		/// Stores the filter; RefreshChilds later sets its FilterString to ChildFilterName=value
		/// taken from the current row.
		/// </summary>
		public void AutoBindColumn(string Name, Filter ChildFilter, string ChildFilterName)
		{
			Connection.Columns[Name].ChildFilter = ChildFilter;
			Connection.Columns[Name].ChildFilterName = ChildFilterName;
		}
		
		public void BindColumn(string Name, ComboBox DataView)
		{
			Connection.Columns.BindColumn(Name, DataView);
		}
		
		public void BindColumn(string Name, DateTimePicker DataView)
		{
			Connection.Columns.BindColumn(Name, DataView);
		}
		
		public void BindColumn(string Name, ComboBox DataView, string DataRelationIDField, string dstIDField)
		{
			Connection.Columns.BindColumn(Name, DataView, DataRelationIDField, dstIDField);
		}
		
		public void BindColumn(string Name, Instynkt DataView, string DataRelationIDField, string dstIDField)
		{
			Connection.Columns.BindColumn(Name, DataView, DataRelationIDField, dstIDField);
		}

		public bool Create()
		 {
			// With no columns it shows a message and returns false before any data or table style
			// is built.
			int l = Connection.Columns.Count;
			if (l == 0)
			{
				MessageBox.Show("Columns not added");
				return false;
			}

			// Fields becomes the column names joined in order, e.g. "T.id, T.name". RefreshData
			// fills dataView, and Rows is sized to the loaded count with every row Unchanged.
			if ((Connection != null) && (Connection.Initialized))
			{
				String fs = "";
				foreach (Column c in Connection.Columns)
				{
					if(fs != "") fs += ", ";
					fs += c.Name;
				}
				
				Connection.Fields = fs;
				Connection.RefreshData(this);
				Rows = new GridRows(dataView.Count);
				Rows.SetState(RowState.Unchanged);
			}
			
			TableStyle = new DataGridTableStyle();
			Int32 j = 0;
			Int32 h;
			DataGridColumnStyle c1;
			
			// j walks Connection.Columns and the dataView columns in step. A type mismatch only
			// shows a message; building goes on.
			foreach(Column c in Connection.Columns)
			{
                if (dataView.Table.Columns[j].DataType != c.Type)
                {
					MessageBox.Show("Column type: " + c.Type.ToString() + "\n\rData type: " +
                                    dataView.Table.Columns[j].DataType + "\n\rIn column " + c.Name);
                }
    
                if (c.Font == null) c.Font = Font;
                
                // The cast comes before the multiply: a font height of 13.6 gives (int)17.0 = 17,
                // times RowLines 1 = 17. The largest value over all columns wins.
                h = (int) (c.Font.GetHeight() * 1.25) * RowLines;
                if (RowHeight < h)
                {
                	RowHeight = h;
                	DefRowHeight = h;
                }
                
			    // Column 0 always becomes the 20-pixel ArrowColumn, whatever its configured Width.
			    if (j == 0) // Generic index column
                {
                    c1 = new ArrowColumn(this);
                    c1.Width = 20;
                    ((ArrowColumn) c1).ListNumber = j;
                }
                else
    			{
    		        // A zero width hides the column: no style is added, but j still advances so
    		        // later styles map to the right data column.
    		        if (c.Width == 0)
    		        {
    		        	j++;
    		        	continue;
    		        }

				    // A width saved under the caption overrides the configured one, and on first
				    // use the configured width is saved. Columns that share a caption share one
				    // saved width.
				    if(RegisterPrefsPath != null && RegisterPrefsPath != "")
				    {
						RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegisterPrefsPath);
				    	Object wo = rk.GetValue(c.Caption);
				    	if(wo == null)
				    	{
							rk.SetValue(c.Caption, c.Width);
				    	}
				    	else
				    	{
				    		c.Width = (int) wo;
				    	}
						rk.Close();
				    }

                    // The first match wins: DateTime type, then Posibilities, then Images,
                    // otherwise a plain text column.
                    if (c.Type.ToString() == "System.DateTime")
                    {
						c1 = new DateColumn(this, c.Font);
						((DateColumn) c1).StringFormat = c.StringFormat;
						((DateColumn) c1).StringAlignment = c.StringAlignment;
						((DateColumn) c1).ListNumber = j;
                        ((DateColumn)c1).CellPadding = c.CellPadding;
                    }
                    else if (c.Posibilities != null)
                    {
						c1 = new EnumColumn(this, c.Font, c.Posibilities);
						((EnumColumn) c1).StringAlignment = c.StringAlignment;
						((EnumColumn) c1).ListNumber = j;
                        ((EnumColumn)c1).CellPadding = c.CellPadding;
                    }
					else if (c.Images != null)
					{
						c1 = new ImageColumn(this, c.Images);
						((ImageColumn) c1).ImageAlignment = c.StringAlignment;
						((ImageColumn) c1).ListNumber = j;
                        ((ImageColumn)c1).CellPadding = c.CellPadding;
					}
					else
                    {
						c1 = new TextColumn(this, c.Font);
						((TextColumn) c1).StringFormat = c.StringFormat;
						((TextColumn) c1).StringAlignment = c.StringAlignment;
						((TextColumn) c1).ListNumber = j;
                        ((TextColumn)c1).CellPadding = c.CellPadding;
					}
					
  					c1.Width = c.Width;
                }

				c1.MappingName = dataView.Table.Columns[j].ColumnName;
				c1.HeaderText = c.Caption;
				TableStyle.GridColumnStyles.Add(c1);
				j++;
			}
			
			// A saved RowHeight overrides the computed one, and a saved sort is reapplied through
			// MakeSort only when Sortable. A bool passed to RegistryKey.SetValue is stored as its
			// string form, hence bool.Parse on a string.
			if(RegisterPrefsPath != null && RegisterPrefsPath != "")
		    {
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegisterPrefsPath);
				Object wo = rk.GetValue("RowHeight");
				if(wo != null)
				{
					RowHeight = (int) wo;
				}
				if(Sortable)
				{
					bool resort = false;
					wo = rk.GetValue("SortedColumn");
					if(wo != null)
					{
						SortedColumn = (int) wo;
						resort = true;
					}
					wo = rk.GetValue("SortAscent");
					if(wo != null)
					{
						SortAscent = bool.Parse((string) wo);
						resort = true;
					}
					if(resort)
						MakeSort();
				}
				rk.Close();
			}

			TableStyle.AllowSorting = false;
			TableStyle.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
			TableStyle.BackColor = System.Drawing.Color.White;
			TableStyle.ColumnHeadersVisible = true;
			TableStyle.DataGrid = this;
			TableStyle.ForeColor = ForeColor;
			TableStyle.GridLineColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(231)), ((System.Byte)(234)));
			TableStyle.HeaderBackColor = System.Drawing.Color.Gray;
			TableStyle.HeaderForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			// DataGrid applies a table style only when MappingName matches the name of the bound
			// table.
			if (Connection != null)
			{
				TableStyle.MappingName = Connection.TableName;
			}
			TableStyle.ReadOnly = true;
			TableStyle.RowHeadersVisible = false;
			TableStyle.RowHeaderWidth = 0;
			TableStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(12)), ((System.Byte)(7)), ((System.Byte)(169)));
			TableStyle.SelectionForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));

			TableStyles.Add(TableStyle);

			// Filters starts on the current dataView; FullRefreshSource later repoints it through
			// Filters.mother.
			Filters = new FilterColection(dataView);
			
            // Pushes the current row, or all nulls when there is none, into the bound controls and
            // child filters.
            RefreshChilds();

			return true;
		}
		
		public void ResetPrefs()
		{
			if(RegisterPrefsPath != null && RegisterPrefsPath != "")
		    {
		    	// Deletes the whole saved subtree; any failure, such as a missing key, is ignored.
		    	try
		    	{
					Registry.CurrentUser.DeleteSubKeyTree(RegisterPrefsPath);
				}
				catch
				{
				}
		    }
		    
			// k starts at 1 to skip the arrow style. It advances only for columns with a positive
			// width, matching the styles Create added.
			Int32 j = 0;
			Int32 k = 1;
			this.SuspendLayout();
			
			foreach (Column c in Connection.Columns)
			{
				if (j == 0)
				{
					j++;
					continue;
				}
				if(c.Width > 0)
				{
					TableStyles[0].GridColumnStyles[k].Width = c.DefWidth;
					k++;
				}
				j++;
			}

			dataView.Sort = "";
			RowHeight = DefRowHeight;

			// Sort was cleared just above, so sortVal is true and the sort ends up cleared again.
			// The two MakeSort calls leave SortAscent as it was, still write SortedColumn and
			// SortAscent back under the key deleted above, and raise SortChanged.
			bool sortVal = false;
			if(dataView.Sort == "")
			{
				sortVal = true;
			}
			
			SortAscent = !SortAscent;
			MakeSort();
			SortAscent = !SortAscent;
			MakeSort();
			
			if(sortVal || Sortable == false) 
			{
				dataView.Sort = "";
			}
			this.ResumeLayout();
		}

		public void SetSyncInterval(Int32 Interval)
		{
			// Each call adds the handlers again, so calling it twice subscribes each handler
			// twice.
			Connection.SetSyncTimer(Interval);
			if(FullRefresh)
			{
				Connection.SourceChange += new EventHandler(FullRefreshSource);
			}
			else
			{
				Connection.SourceChange += new EventHandler(MergeChanges);
			}
			Connection.UpdateBase += new EventHandler(UpdateBase);
		}
		
		public void MergeChanges(Object sender, EventArgs arg)
		{
			DisableRefreshing = true;
			int r = CurrentRowIndex;
			DataSource = null; // Mono's grid loses its current row for good when the rows change under it
			
			// delete
			DataView dv1 = Connection.GetDeleted();
			int i, j;
			if(dv1.Count > 0)
			{
				for (i=0;i<dv1.Count;i++)
				{
					for(j=0;j<dataView.Table.Rows.Count;j++)
					{
						if(dataView.Table.Rows[j].RowState != DataRowState.Deleted &&
							Object.Equals(dv1.Table.Rows[i].ItemArray[0], dataView.Table.Rows[j].ItemArray[0]))
						{
							dataView.Table.Rows[j].Delete();
						}
					}
				}
			}
			dataView.Table.AcceptChanges();

			// insert
			DataView dv = Connection.GetChanges();
			// With nothing changed, the view is reattached and the old current row restored if it
			// is still in range.
			if (dv.Table.Rows.Count < 1)
			{
				DataSource = dataView;
				if(IsHandleCreated && r < Count) CurrentRowIndex = r;
				DisableRefreshing = false;
				return;
			}
			DataView newTable = new DataView(dataView.Table.Clone());
			newTable.AllowEdit = true;
			newTable.AllowNew = true;
			int idFieldNumber = 0;
			DataRowCollection changedRows = dv.Table.Rows;
			DataRowCollection listRows = dataView.Table.Rows;
			int k = 0;
			int l = 0;
			// Walks list rows k and changed rows l side by side, so both must be in the same id
			// order. On an id match with an Unchanged local row, the fetched version replaces it;
			// if the local row has a pending state, the local values stay and the fetched row is
			// skipped. E.g. list ids 1,2,3 and changes 2,5 give 1, 2 (fetched), 3, 5.
			for(; k < listRows.Count; k++)
			{
				if((l < changedRows.Count) && ((long)(listRows[k].ItemArray[idFieldNumber]) == (long)(changedRows[l].ItemArray[idFieldNumber])) && (k < Rows.State.Length) && (Rows.State[k] == RowState.Unchanged))
				{
					newTable.Table.Rows.Add(changedRows[l++].ItemArray);
				}
				else
				{
					if((l < changedRows.Count) && ((long)(listRows[k].ItemArray[idFieldNumber]) == (long)(changedRows[l].ItemArray[idFieldNumber]))) l++;
					newTable.Table.Rows.Add(listRows[k].ItemArray);
				}
			}
			// Changed rows with no local match are appended at the end, and Rows grows with each
			// one as Unchanged.
			for(; l < changedRows.Count; l++)
			{
				newTable.Table.Rows.Add(changedRows[l].ItemArray);
				Rows.Resize(newTable.Count);
				Rows.State[newTable.Count-1] = RowState.Unchanged;
			}
			// The rows are copied back into the same DataTable, so the view, Filters and bindings
			// keep their object.
			dataView.Table.Rows.Clear();
			for(k = 0; k < newTable.Count; k++)
			{
				dataView.Table.Rows.Add(newTable.Table.Rows[k].ItemArray);
			}
			DataSource = dataView;
			if(IsHandleCreated && r < Count) CurrentRowIndex = r;

			DisableRefreshing = false;
		}
		
		/// <summary>
		/// Static, so a full refresh in any Grid makes calls in every other Grid return at once
		/// until it ends.
		/// </summary>
		private static bool Refreshing = false;
		
		public Int32 FullRefreshCounter = 0;
		
		public void FullRefreshSource(Object sender, EventArgs arg)
		{
			if(Refreshing) return;
			FullRefreshCounter++;
			Refreshing = true;

			try
			{
				this.SuspendLayout();
				
				String sort = dataView.Sort;
				String filter = dataView.RowFilter;
				int r = this.CurrentCell.RowNumber;

				// o ends as the distance from the current row up to the first row whose cell top
				// is under 10 pixels. E.g. current row 12 and top row 8 give o = 4.
				int o = 0;
				Rectangle rect;
				if(Count>0)
				{
					for (;o <= r; o++)
					{
						rect = this.GetCellBounds(r-o,0);
						if(rect.Y < 10) break;
					}
				}

				Connection.RefreshData(this);
				// Rows is recreated for the new count, so earlier per-row states are dropped.
				Rows = new GridRows(dataView.Count);
				Filters.mother = dataView;

				// The sort and row filter read before the reload are reapplied when they are not
				// empty.
				if(sort != "")
				{
					dataView.Sort = sort;
				}

				if(filter != "")
				{
					dataView.RowFilter = filter;
				}

				this.ResumeLayout();

				// Selects the row that was at the bottom of the old window first, clamped to the
				// last row, then r. E.g. r=12, o=4, VisibleRowCount 10 gives r3 = 17, then 12,
				// keeping the old window in view. If r is past the end, it selects cell 0,0.
				int count = dataView.Count;
				if(r < count)
				{
					int r3 = r-o + this.VisibleRowCount-1;

					if(r3 < count)
					{
						this.CurrentRowIndex = r3;
					}
					else 
					{
						this.CurrentRowIndex = count-1;
					}

					this.CurrentRowIndex = r;
				}
				else
				{
					this.CurrentCell = new DataGridCell(0,0);
				}
			}
			catch(Exception)
			{
				this.ResumeLayout();
				Refreshing = false;
				return;
			}
			Refreshing = false;
			return;
		}

		public void UpdateBase(Object sender, EventArgs arg)
		{
			Boolean upd = false;
			// Scans up to the smaller of the table count and Rows.Count. Added rows are inserted
			// and Modified rows updated, each then set to Unchanged; other states are skipped.
			// TouchBase runs once only if something was written.
			int l = dataView.Table.Rows.Count;
			if(l > Rows.Count) l = Rows.Count;
			for (int j=0; j<l; j++)
			{
				switch (Rows.State[j])
				{
					case RowState.Added:
						Connection.InsertRow(dataView.Table.Rows[j].ItemArray);
						Rows.State[j] = RowState.Unchanged;
						upd = true;
						break;

					case RowState.Modified:
						Connection.UpdateRow(dataView.Table.Rows[j].ItemArray);
						Rows.State[j] = RowState.Unchanged;
						upd = true;
						break;
				}
			}
			if (upd)
			{
				Connection.TouchBase();
			}
		}
		
		/// <summary>
		/// Always a full reload, whatever FullRefresh says.
		/// </summary>
		public void RefreshSource()
		{
			FullRefreshSource(null, null);
		}

		public void AddRow()
		{
			// Stays set for the whole add; every exit path below clears it.
			Connection.DisableAutoSynchronization = true;
			
			Object[] newRowData = new Object[Connection.Columns.Count];
			
			if ((Connection != null) && (AutomaticUpdate))
			{
				// BeginTransaction comes before the -1 check, so the rollback in that branch
				// matches it. -1 means no new row could be allocated, and a warning is shown.
				newRowData[0] = Connection.AllocateNewRow();
				Connection.BeginTransaction();
				if ((long) newRowData[0] == -1)
				{
					MessageBox.Show("W tej chwili nie można dodać nowej pozycji", "Blokada",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					Connection.RollbackTransaction();
					Connection.DisableAutoSynchronization = false;
					return;
				}
			}
			else
			{
				if(dataView.Table.Rows.Count > 0)
				{
					// Takes the id of the last row in table order plus one, not the largest id:
					// ids 3, 7, 5 give 6. An empty table gives 1.
					newRowData[0] = (long) dataView.Table.Rows[dataView.Table.Rows.Count-1].ItemArray[0] + 1;
				}
				else
				{
					newRowData[0] = (long) 1;
				}
			}

			RowEventArg ev;
			
			// DetailsForm is used first, then AddRowEvent. With neither, the add is cancelled, as
			// it is when the dialog or handler does not return OK; in automatic mode the allocated
			// id is released and the transaction rolled back.
			if (DetailsForm != null)
			{
				Connection.Columns.CopyToControls(newRowData, true);
				if(DetailsForm.ShowDialog() != DialogResult.OK)
				{
					if ((Connection != null)  && (AutomaticUpdate)) 
					{
						Connection.RollbackTransaction();
						Connection.CancelAllocateRow((long) newRowData[0]);
					}
					ModifiedRowData = null;
					Connection.DisableAutoSynchronization = false;
					return;
				}
				Connection.Columns.CopyFromControls(newRowData);
			}
			else if (AddRowEvent != null)
			{
				ev = new RowEventArg(newRowData);
				AddRowEvent(this, ev);
				if (ev.res != DialogResult.OK) 
				{
					if ((Connection != null)  && (AutomaticUpdate))
					{
						Connection.RollbackTransaction();
						Connection.CancelAllocateRow((long) newRowData[0]);						
					}
					ModifiedRowData = null;
					Connection.DisableAutoSynchronization = false;
					return;
				}
			}
			else
			{
				if ((Connection != null)  && (AutomaticUpdate))
				{
					Connection.RollbackTransaction();
					Connection.CancelAllocateRow((long) newRowData[0]);
				}
				ModifiedRowData = null;
				Connection.DisableAutoSynchronization = false;
				return;
			}
			ModifiedRowData = newRowData;
			// The state is Modified in automatic mode and Added otherwise. The row itself goes
			// into the local table only in manual mode; in automatic mode it arrives through
			// RefreshSource.
			Rows.Add(AutomaticUpdate ? RowState.Modified : RowState.Added);
			
			if ((Connection != null)  && (AutomaticUpdate))
			{
				// The values are written with UpdateRow on the id from AllocateNewRow, then
				// TouchBase, then commit.
				Connection.UpdateRow(newRowData);
				Connection.TouchBase();
				Connection.CommitTransaction();
			}
			else
			{
				dataView.Table.Rows.Add(newRowData); // written by UpdateBase
			}
			
			if (AutomaticUpdate) RefreshSource();
			
			// Receives the stored values after the row is saved, and in automatic mode after the
			// reload.
			if(FinishUpdateEvent != null)
			{
				ev = new RowEventArg(newRowData);
				FinishUpdateEvent(this, ev);
			}
			Connection.DisableAutoSynchronization = false;
		}
		
		public void ModifyRow(object[] data)
		{
		    // Matches rows with Equals on column 0, so the boxed types must agree: a long id never
		    // equals an int. Matching rows take the new values and are marked Modified for
		    // UpdateBase. AcceptChanges clears DataRowState, so only Rows tracks the pending
		    // write. With no match, the table is rebuilt unchanged.
		    if (dataView.Count == 0) {return;}
			DataView newTable = new DataView(dataView.Table.Clone());

			this.SuspendLayout();
			for (int i=0; i < dataView.Table.Rows.Count; i++) {
				if (dataView.Table.Rows[i].ItemArray[0].Equals(data[0])) {
					newTable.Table.Rows.Add(data);
					Rows.State[i] = RowState.Modified;
				}
				else 
				{
					newTable.Table.Rows.Add(dataView.Table.Rows[i].ItemArray);
				}
			}
			int r = CurrentRowIndex;
			DisableRefreshing = true;
			DataSource = null; // as in MergeChanges
			dataView.Table.Rows.Clear();
			for (int i=0; i < newTable.Count; i++) 
			{
				dataView.Table.Rows.Add(newTable.Table.Rows[i].ItemArray);
			}
			dataView.Table.AcceptChanges();
			DataSource = dataView;
			DisableRefreshing = false;
			if(IsHandleCreated && r < Count) CurrentRowIndex = r;
			this.ResumeLayout();
		}

		public void ModifyRow()
		{
		    if (dataView.Count == 0) {return;}

			Connection.DisableAutoSynchronization = true;
			object[] data = SelectedData();

			// AllocModify locks the row; if it fails, a warning is shown and nothing changes.
			// After that, each path that returns after a dialog or handler calls FreeRow.
			if(Connection.AllocModify((long) data[0]) == false)
			{
				MessageBox.Show("W tej chwili nie można edytować tej pozycji", "Blokada",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Connection.DisableAutoSynchronization = false;
				return;
			}

			if(DetailsForm != null)
			{
				Connection.Columns.CopyToControls(data, true);

				if(DetailsForm.ShowDialog() != DialogResult.OK)
				{
					Connection.FreeRow((long) data[0]);
					Connection.DisableAutoSynchronization = false;
					return;
				}
				Connection.Columns.CopyFromControls(data);
			}
			else 
			{
				if(ModifyRowEvent != null)
				{
					RowEventArg ev = new RowEventArg(data);
					ModifyRowEvent(this, ev);
					if (ev.res != DialogResult.OK) 
					{
						Connection.FreeRow((long) data[0]);
						Connection.DisableAutoSynchronization = false;
						return;
					}
				}
				else
				{
					Connection.DisableAutoSynchronization = false;
					return;
				}
			}

			// Only automatic mode writes here, inside its own transaction. Either way the lock is
			// freed and the grid fully reloaded.
			if ((Connection != null) && (AutomaticUpdate))
			{
				Connection.BeginTransaction();
				Connection.UpdateRow(data);
				Connection.TouchBase();
				Connection.CommitTransaction();
			}

			Connection.FreeRow((long) data[0]);

			RefreshSource();

			if(FinishUpdateEvent != null)
			{
				RowEventArg ev = new RowEventArg(data);
				FinishUpdateEvent(this, ev);
			}
			Connection.DisableAutoSynchronization = false;
		}

		public void ViewRow()
		{
		    if (dataView.Count == 0) {return;}

			Connection.DisableAutoSynchronization = true;
			object[] data = SelectedData();
			
			// AllocateView must succeed before the row is shown. The dialog result is ignored, and
			// FreeView always follows.
			if(Connection.AllocateView((long) data[0]) == false)
			{
				MessageBox.Show("Nie możesz teraz oglądać tego wiersza\n\rjest on edytowany przez innego użytkownika");
				Connection.DisableAutoSynchronization = false;
				return;
			}

			if(DetailsForm != null)
			{
				Connection.Columns.CopyToControls(data, false);
				DetailsForm.ShowDialog();
	  		}
			else if(ViewRowEvent != null)
			{
				RowEventArg ev = new RowEventArg(data);
				ViewRowEvent(this, ev);
	  		}

			Connection.FreeView((long) data[0]);
			Connection.DisableAutoSynchronization = false;
		}
		
		public void DeleteRow(long id)
		{
		    if (dataView.Count == 0) {return;}

		    // Searches Table.Rows rather than the view, so a row hidden by RowFilter can still be
		    // deleted. An unknown id returns silently.
		    int i = 0; 
        	for (; i<dataView.Table.Rows.Count; i++)
        	{
                if((long) dataView.Table.Rows[i].ItemArray[0] == id)
                	break;
			}
        	if(i>=dataView.Table.Rows.Count)		{ return  ;}
                
			// DeleteRowEvent confirms with res OK; without it, a Yes/No box asks instead.
			if(DeleteRowEvent != null)
			{
				object[] data = dataView.Table.Rows[i].ItemArray;
				RowEventArg ev = new RowEventArg(data);
				DeleteRowEvent(this, ev);
				if (ev.res != DialogResult.OK) 
				{
	  		    	return;
				}
			}
			else if(MessageBox.Show("Czy na pewno chcesz skasować ten rekord?", 
				"Uwaga", MessageBoxButtons.YesNo) != DialogResult.Yes)
			  	return;
			
			// When the current row is the last visible one, it moves up one so it still points at
			// a row after the removal.
			if(this.CurrentCell.RowNumber >= dataView.Count - 1)
			{
				this.CurrentRowIndex -= 1;
			}

			dataView.Table.Rows[i].Delete();
			dataView.Table.AcceptChanges();
			// The local row is removed first, then deleted through Connection and TouchBase.
			if (Connection != null)
			{
				Connection.DeleteRow(id);
				Connection.TouchBase();
			}
		}

		public void MakeSort()
		{
			String sortString = null;
			int sc = SortedColumn;
			
			// Counts only columns with a positive width, like the styles Create added. Widths 15,
			// 0, 80, 60 with SortedColumn 2 choose the fourth column. The chosen data column is
			// c.Number.
			foreach (Column c in Connection.Columns)
			{
				if(c.Width > 0)
				{
					if((sc -= 1) < 0)
					{
						sortString = dataView.Table.Columns[c.Number].ColumnName;
						break;
					}
				}
			}

			// When no column is found, nothing changes: no sort, no registry write and no
			// SortChanged.
			if (sortString != null && sortString != "")
			{
				if(!SortAscent)
					sortString += " DESC";

				dataView.Sort = sortString;
				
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

		public void RefreshChilds()
		{
			Object[] data;
		    // When the view has no row at the current cell, an all-null row is used, so bound
		    // controls get nulls and child filters get "= -1".
		    if (CurrentCell.RowNumber < dataView.Count)
		    {
    		    data = SelectedData();
    		}
		    else 
		    {
    			data = new Object[Connection.Columns.Count];
		    }

			foreach (Column c in Connection.Columns)
			{
				if (c.RealTimeRefresh)
				{
					c.DataView.SetValue(data[c.Number], c.Type);
				}
				if (c.ChildFilter != null)
				{
				        if(data[c.Number] != null)
				        {
					// E.g. ChildFilterName "OrderId" and value 42 give "OrderId=42".
					c.ChildFilter.FilterString = c.ChildFilterName +"=" +
						data[c.Number].ToString();
				        }
				        else
				        {
					c.ChildFilter.FilterString = c.ChildFilterName +"= -1";
                                }
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
		    base.OnMouseDown(e);
            MouseX = e.X;
            MouseY = e.Y;
            // A press on a row border starts a drag and skips the header-sort handling.
            if(RowResizePos)
            {
            	RowResizeDrag = true;
            	return;
            }
            RowResizeDrag = false;
            
            	// A left double-click on a header sorts. Header 0 clears the sort and goes back to
            	// ascending; the sorted header flips direction; any other header sorts ascending.
            	// HitTest counts visible styles, matching SortedColumn.
            	if(Sortable && e.Button == MouseButtons.Left && e.Clicks == 2 
					&& HitTest(e.X, e.Y).Type == HitTestType.ColumnHeader)
			{
				Int32 j = HitTest(e.X, e.Y).Column;
				if (j == 0)
				{
					SortAscent = true;
					SortedColumn = 0;
					dataView.Sort = "";
					return;
				}
				else if (SortedColumn == j)
				{
					SortAscent = !SortAscent;
				}
				else
				{
					SortAscent = true;
					SortedColumn = j;
				}
				MakeSort();
			}
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
		    base.OnMouseUp (e);
			// Raises SelectionChangeEvent only when the view has rows, then ends any drag.
			if (SelectionChangeEvent != null && dataView.Count > 0)
			{
			    SelectionChangeEvent(this, new RowEventArg(SelectedData()));
			}
		
			RowResizeDrag = false;
			RowResizePos = false;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// RowLines multiplies the font-based height in Create; RowLinesMax caps a dragged height
		/// at that many font lines.
		/// </summary>
		public int RowLines = 1;
		public int RowLinesMax = 4;
		
		/// <summary>
		/// Row index of the border under the mouse, set while hovering and used as the divisor
		/// while dragging.
		/// </summary>
		int ResizeRow = 1;
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			
			if(RowResizeDrag && Focused)
			{
				Cursor.Current = Cursors.SizeNS;
				if(ResizeRow < 1)
				{
					return;
				}
                int mr = (int) (Font.GetHeight() * 1.25);
				// E.g. y=118 and ResizeRow 4 give 25, which is then kept between mr and
				// mr*RowLinesMax; with mr 17 that range is 17 to 68, so 25 stays.
				RowHeight = (e.Y-18)/ResizeRow;
				if(RowHeight < mr)
				{
					RowHeight = mr;
				}
				else if(RowHeight > mr * RowLinesMax)
				{
					RowHeight = mr * RowLinesMax;
				}
				if(RegisterPrefsPath != null && RegisterPrefsPath != "")
				{
					RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegisterPrefsPath);
					rk.SetValue("RowHeight", RowHeight);
					rk.Close();
				}

				// After saving the height, the double MakeSort leaves the direction as it was. The
				// sort is cleared afterwards if it was empty before or Sortable is false.
				bool sortVal = false;
				if(dataView.Sort == "")
				{
					sortVal = true;
				}
				
				SortAscent = !SortAscent;
				MakeSort();
				SortAscent = !SortAscent;
				MakeSort();
				
				if(sortVal || Sortable == false) 
				{
					dataView.Sort = "";
				}
				return;
			}
			
			if(HitTest(e.X, e.Y).Type == HitTestType.Cell && HitTest(e.X, e.Y).Column == 0)
			{
				// A border is found when a is within 4 pixels of ResizeRow*RowHeight. With
				// RowHeight 17 and y=37: a=19, ResizeRow=19/18=1, m=17, and 19 is inside 13..21,
				// so this is a border.
				int a = e.Y - 18;
				ResizeRow = a / (RowHeight+1);

				int m = ResizeRow * RowHeight;
				if(ResizeRow > 0 && a > m-4 && a < m+4)
				{
					Cursor.Current = Cursors.SizeNS;
					RowResizePos = true;
					return;
				}
			}
			Cursor.Current = Cursors.Default;
			RowResizePos = false;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Starts type-ahead only with more than one row, a sorted column other than 0 and a
			// letter or digit. Interval 1000 marks the fill-in phase. Setting Text fires
			// flowEdit_TextChanged, which does the search; the base handler still gets the key.
			if(dataView.Count > 1 && Sortable && SortedColumn > 0 && Char.IsLetterOrDigit(e.KeyChar))
			{
				flowTimer.Interval = 1000;
				flowTimer.Start();
				flowEdit.Visible = true;
				flowEdit.Text = e.KeyChar.ToString();
			}
			base.OnKeyPress(e);
		}
		
		// Mono's DataGrid keeps Enter and Escape to itself; the list acts on them in KeyDown
		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Return || keyData == Keys.Escape || base.IsInputKey(keyData);
		}

		protected override void OnEnter(System.EventArgs e)
		{
			if (dataView.Count == 0) return; // Mono's DataGrid cannot start editing in a grid without rows
			base.OnEnter(e);
			// Brings CurrentRowIndex back in line with the current cell when focus arrives.
			CurrentRowIndex = CurrentCell.RowNumber;
		}
		
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			Invalidate(); // the column styles draw the current row; Mono repaints only the (hidden) row headers
			// Every move of the current cell raises SelectionChangeEvent and updates the child
			// controls and filters.
			if (SelectionChangeEvent != null)
			{
			    SelectionChangeEvent(this, new RowEventArg(SelectedData()));
			}
			RefreshChilds();
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			if(DisableRefreshing == false)
			{
				base.OnDataSourceChanged(e);
				
				RefreshChilds();

				if(DataChangeEvent != null)
				{
					DataChangeEvent(this, e);
				}
			}
		}

		private void flowEdit_TextChanged(object sender, System.EventArgs e)
		{
			flowTimer.Stop();
			String s = flowEdit.Text.ToUpper();
			// Empty text hides the box and stops the search.
			if(s.Length < 1)
			{
				flowEdit.Visible = false;
				return;
			}
			int i;
			int et = dataView.Count-1;
			
			// Ascending stops at the first row whose uppercased value is not less than the text:
			// ANNA, BOB, CARL with "B" stop at BOB. Descending compares against each value cut to
			// the text's length and stops at the first row not greater. Bound et = Count-1, so
			// with no match the last row is chosen.
			if(SortAscent)
			{
				for(i=0; i<et; i++)
				{
					String vs = this[i, SortedColumn].ToString().ToUpper();
					int c = s.CompareTo(vs);
					if(c <= 0)
					{
						break;
					}
					UnSelect(i);
				}
			}
			else
			{
				int l = s.Length;
				for(i=0; i<et; i++)
				{
					String vs = this[i, SortedColumn].ToString().ToUpper();
					if(l < vs.Length)
					{
						vs = vs.Substring(0,l);
					}
					int c = s.CompareTo(vs);
					if(c >= 0)
					{
						break;
					}
					UnSelect(i);
				}
			}

			CurrentRowIndex = i;

			// Places the box over the chosen cell. The rest of the rows are unselected, and the
			// timer restarts in whichever phase Interval holds.
			Rectangle r = GetCellBounds(i, SortedColumn);
			flowEdit.Location = new Point(r.X + 1, r.Y);
			flowEdit.Size = r.Size;

			for(; i<et; i++)
			{
				UnSelect(i);
			}
			
			flowEdit.Focus();
			flowEdit.SelectionStart = flowEdit.Text.Length;
			flowTimer.Start();
		}

		private void flowEdit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Return:
				case Keys.Escape:
					flowEdit.Visible = false;
					break;
			}
		}

		private void flowTimer_Tick(object sender, System.EventArgs e)
		{
			flowTimer.Stop();
			// Fill-in phase: the text becomes the row's full value, with the part after the
			// case-insensitive common prefix selected. "bo" on "Bobby" gives j=2, selecting "by".
			// Setting Text reruns the search, and the timer moves to the 3000 hide phase.
			if(flowTimer.Interval == 1000)
			{
				int ri = CurrentRowIndex;
				String val = this[ri, SortedColumn].ToString();
				String s = flowEdit.Text;
				int j;
				for(j=0; j<s.Length && j<val.Length; j++)
				{
					if(Char.ToLower(s[j]) != Char.ToLower(val[j]))
						break;
				}
				
				flowEdit.Text = val;
				flowEdit.SelectionStart = j;
				flowEdit.SelectionLength = val.Length - j;
				flowTimer.Interval = 3000;
				flowTimer.Start();
				return;
			}
			flowEdit.Visible = false;
			this.Focus();
		}

		private void contextMenu1_Popup(object sender, EventArgs e)
		{
			int i;

			// A click outside any cell hides every item. Otherwise the clicked cell becomes
			// current and every item is shown; VisibleTab is not consulted here.
			if(HitTest(MouseX, MouseY).Type != HitTestType.Cell)
			{
				for(i = 0; i < contextMenu1.MenuItems.Count; i++)
				{
					contextMenu1.MenuItems[i].Visible = false;
				}
				return;
			}

			int c = HitTest(MouseX, MouseY).Column;
			int r = HitTest(MouseX, MouseY).Row;
			CurrentCell = new DataGridCell(r,c);

			for(i = 0; i < contextMenu1.MenuItems.Count; i++)
			{
				contextMenu1.MenuItems[i].Visible = true;
			}
		}

		/// <summary>
		/// The menu item's text is the key RunOperation uses to find the handler, so each name must
		/// be unique. The first operation also attaches the menu to the grid.
		/// </summary>
		public void AddOperation(String Name, OpFunction OperationHandler, bool[] VisibleTab)
		{
			Operations.Add(Name, OperationHandler, VisibleTab);
			contextMenu1.MenuItems.Add(Name, new EventHandler(RunOperation));
			ContextMenu = contextMenu1;
		}

		public void AddOperation(String Name, OpFunction OperationHandler)
		{
			AddOperation(Name, OperationHandler, null);
		}

		public void AddOperationSeparator()
		{
			contextMenu1.MenuItems.Add("-");
		}

		private void RunOperation(System.Object sender, System.EventArgs arg)
		{
			// Looks up the handler by the clicked item's text and runs it with this grid as
			// sender.
			Operations[((MenuItem) sender).Text](this, new EventArgs());
		}
	}
}
