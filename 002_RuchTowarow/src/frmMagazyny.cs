/*
 * Lets the user tick several warehouses from sl_Magazyn in a grid and returns the chosen ones as
 * two comma-separated strings. On load the query adds a w_IsSelect column that starts at 0, and a
 * computed boolean column shows it as a checkbox. A click in the first column or the space key
 * flips w_IsSelect on the current row. OK walks the view in its current order and builds both
 * strings, which the caller reads through ListaMagazynow and SymboleMagazynow after the dialog
 * returns OK; Cancel leaves them empty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace RuchTowarow
{
	/// <summary>
	/// Wybór kilku magazynów z listy sl_Magazyn
	/// </summary>
	public class frmMagazyny : Form
	{
		private DatabaseConfig _dbConfig = null;
		private string m_strListaMagazynow = "";
		private string m_strSymboleMagazynow = "";

		private Dalrilin.GridView myResultGrid;
		private Button cmdOK;
		private Button cmdCancel;

		public string ListaMagazynow
		{
			get { return m_strListaMagazynow; }
		}

		public string SymboleMagazynow
		{
			get { return m_strSymboleMagazynow; }
		}

		public frmMagazyny(DatabaseConfig dbConfig)
		{
			InitializeComponent();

			_dbConfig = dbConfig;
		}

		private void FrmMagazynyLoad(object sender, EventArgs e)
		{
			using (SqlConnection cn = new SqlConnection(_dbConfig.CreateConnectionString()))
			{
				cn.Open();
				myResultGrid.DataSource = DataInterface.GetDataView(cn, "SELECT (0) AS w_IsSelect, mag_Symbol, mag_Nazwa, mag_Id FROM sl_Magazyn ORDER BY mag_Symbol");
				// w_Zaznaczony is an expression column, so it follows every change to w_IsSelect;
				// the grid is read-only, so ticks can only change through CheckUnCheckRow.
				myResultGrid.dataView.Table.Columns.Add(new DataColumn("w_Zaznaczony", typeof(bool), "w_IsSelect = 1"));
			}

			DataGridTableStyle myGridStyle = new DataGridTableStyle();
			DataGridBoolColumn colSelect = new DataGridBoolColumn();
			colSelect.Width = 20;
			colSelect.MappingName = "w_Zaznaczony";
			colSelect.HeaderText = "";
			colSelect.AllowNull = false;
			myGridStyle.GridColumnStyles.Add(colSelect);
			AddTextColumn(myGridStyle, "mag_Symbol", "Symbol", 80);
			AddTextColumn(myGridStyle, "mag_Nazwa", "Nazwa", 210);
			myGridStyle.MappingName = myResultGrid.dataView.Table.TableName;
			myGridStyle.RowHeadersVisible = false;
			// The height is truncated before it is multiplied by RowLines: a 13-pixel font gives
			// 16.25, cut to 16, then 16 per line.
			myResultGrid.RowHeight = (int)(Font.GetHeight() * 1.25) * myResultGrid.RowLines;
			myResultGrid.TableStyles.Clear();
			myResultGrid.TableStyles.Add(myGridStyle);
		}

		private void AddTextColumn(DataGridTableStyle A_Style, string A_strName, string A_strHeader, int A_nWidth)
		{
			Dalrilin.TextColumn col = new Dalrilin.TextColumn(myResultGrid, myResultGrid.Font);
			// This is the column's index in the table: mag_Symbol is 1 and mag_Nazwa is 2, because
			// w_IsSelect comes first and w_Zaznaczony is added last.
			col.ListNumber = myResultGrid.dataView.Table.Columns.IndexOf(A_strName);
			col.MappingName = A_strName;
			col.HeaderText = A_strHeader;
			col.Width = A_nWidth;
			A_Style.GridColumnStyles.Add(col);
		}

		private void MyResultGridMouseClick(object sender, MouseEventArgs e)
		{
			// Column 0 of the table style is the checkbox column, so clicks on the text columns
			// only move the current cell.
			if (myResultGrid.HitTest(e.X, e.Y).Type == DataGrid.HitTestType.Cell && myResultGrid.CurrentCell.ColumnNumber == 0)
			{
				CheckUnCheckRow();
			}
		}

		private void MyResultGridKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				CheckUnCheckRow();
			}
		}

		private void CheckUnCheckRow()
		{
			// On an empty list there is no current row to index into the view.
			if (myResultGrid.Count == 0 || myResultGrid.CurrentRowIndex < 0)
			{
				return;
			}
			DataRowView row = myResultGrid.dataView[myResultGrid.CurrentRowIndex];
			// The value is compared as text, so the test does not depend on the numeric type SQL
			// Server gives the constant; it flips between 0 and 1.
			row["w_IsSelect"] = row["w_IsSelect"].ToString() == "1" ? 0 : 1;
			myResultGrid.Invalidate();
		}

		private void CmdOKClick(object sender, EventArgs e)
		{
			m_strListaMagazynow = "";
			m_strSymboleMagazynow = "";
			for (int i = 0; i < myResultGrid.dataView.Count; i++)
			{
				if (myResultGrid.dataView[i]["w_IsSelect"].ToString() == "1")
				{
					// A separator goes before every id except the first, so ticked rows A and B
					// give "A,B"; the two strings keep the same order.
					if (m_strListaMagazynow.Length > 0)
					{
						m_strListaMagazynow += ",";
						m_strSymboleMagazynow += ",";
					}
					m_strListaMagazynow += myResultGrid.dataView[i]["mag_Id"].ToString();
					m_strSymboleMagazynow += myResultGrid.dataView[i]["mag_Symbol"].ToString();
				}
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.myResultGrid = new Dalrilin.GridView();
			this.cmdOK = new Button();
			this.cmdCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).BeginInit();
			this.SuspendLayout();

			this.myResultGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.myResultGrid.CaptionVisible = false;
			this.myResultGrid.Location = new Point(0, 0);
			this.myResultGrid.ReadOnly = true;
			this.myResultGrid.RowHeadersVisible = false;
			this.myResultGrid.Size = new Size(392, 230);
			this.myResultGrid.MouseClick += new MouseEventHandler(this.MyResultGridMouseClick);
			this.myResultGrid.KeyDown += new KeyEventHandler(this.MyResultGridKeyDown);

			this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdOK.Location = new Point(226, 236);
			this.cmdOK.Size = new Size(75, 23);
			this.cmdOK.Text = "&Wybierz";
			this.cmdOK.Click += new EventHandler(this.CmdOKClick);

			this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.Location = new Point(307, 236);
			this.cmdCancel.Size = new Size(75, 23);
			this.cmdCancel.Text = "&Anuluj";

			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(392, 266);
			this.Controls.Add(this.myResultGrid);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.Name = "frmMagazyny";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Magazyny";
			this.Load += new EventHandler(this.FrmMagazynyLoad);
			((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
