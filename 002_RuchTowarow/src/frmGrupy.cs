/*
 * Lets the user pick one or more groups from a database and hands back the picked ids and names as
 * comma-separated text. DatabaseConfig holds the connection settings, round-trips them through
 * .NET serialization, and builds the SQL Server connection string that frmGrupy opens. On Load the
 * form sets its title, binds an empty grid, applies the first sort choice, and then GetData fills
 * the grid from one of two group tables chosen by the constructor flag. Clicks and the Space key
 * toggle a row's w_IsSelect flag, and Wybierz gathers every flagged row into Wybrane, WybraneNazwy
 * and IloscWybranych before closing with OK.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

namespace RuchTowarow
{
	/// <summary>
	/// Custom ISerializable: every string field is written as base64 of its UTF-8 bytes and
	/// IntegratedSecurity as a plain bool, so the key names in GetObjectData and the
	/// deserialization constructor must stay identical.
	/// </summary>
	[Serializable]
	public class DatabaseConfig : ISerializable
	{
		public string DataSource { get; set; }
		public bool IntegratedSecurity { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
		public string Database { get; set; }

		/// <summary>
		/// Every string starts empty rather than null, because GetObjectData passes each one to
		/// UTF8Encoding.GetBytes, which throws on null.
		/// </summary>
		public DatabaseConfig()
		{
			DataSource = string.Empty;
			IntegratedSecurity = false;
			User = string.Empty;
			Password = string.Empty;
			Database = string.Empty;
		}

		//Deserialization constructor.
		public DatabaseConfig(SerializationInfo info, StreamingContext ctxt)
		{
			// Reverses GetObjectData key by key: each stored string is base64-decoded and then
			// read as UTF-8, e.g. "YWJj" becomes "abc". A missing key makes GetValue throw.
			UTF8Encoding encoding = new UTF8Encoding();

			DataSource = encoding.GetString(Convert.FromBase64String((String)info.GetValue("DataSource", typeof(string))));
			IntegratedSecurity = (bool)info.GetValue("IntegratedSecurity", typeof(bool));
			User = encoding.GetString(Convert.FromBase64String((String)info.GetValue("User", typeof(string))));
			Password = encoding.GetString(Convert.FromBase64String((String)info.GetValue("Password", typeof(string))));
			Database = encoding.GetString(Convert.FromBase64String((String)info.GetValue("Database", typeof(string))));
		}

		//Serialization function.

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			info.AddValue("DataSource", Convert.ToBase64String(encoding.GetBytes(DataSource)));
			info.AddValue("IntegratedSecurity", IntegratedSecurity);
			info.AddValue("User", Convert.ToBase64String(encoding.GetBytes(User)));
			info.AddValue("Password", Convert.ToBase64String(encoding.GetBytes(Password)));
			info.AddValue("Database", Convert.ToBase64String(encoding.GetBytes(Database)));
		}

		/// <summary>
		/// Returns an empty string unless both DataSource and Database are set, and also when SQL
		/// login is chosen but User is empty; callers pass that result straight to SqlConnection.
		/// </summary>
		public string CreateConnectionString()
		{
			string strConnection = string.Empty;

			if (!string.IsNullOrEmpty(DataSource) && !string.IsNullOrEmpty(Database))
			{
				// The database name is adjusted before use: a leading digit gets an underscore
				// prefix, and dashes and spaces become underscores, so "3 abc-d" becomes
				// "_3_abc_d".
				string db = char.IsDigit(Database[0]) ? "_" + Database : Database;

				db = db.Replace("-", "_").Replace(" ", "_");

				// Windows authentication takes priority, and User and Password are used only when
				// IntegratedSecurity is false; both forms set a 60-second connect timeout.
				if (IntegratedSecurity)
				{
					strConnection = "Data Source=" + DataSource + ";Initial Catalog=" + db + ";Integrated Security=SSPI;Connection Timeout=60;";
				}
				else if (!string.IsNullOrEmpty(User))
				{
					strConnection = "Data Source=" + DataSource + ";Initial Catalog=" + db + ";User Id=" + User + ";Password=" + Password + ";Connection Timeout=60;";
				}
			}

			return strConnection;
		}

		/// <summary>
		/// Opens and closes one connection to check the settings. Any exception, including one
		/// raised by an empty or malformed connection string, yields false instead of propagating.
		/// </summary>
		public bool ConnectionTest()
		{
			string strConnection = CreateConnectionString();
			SqlConnection db = null;
			bool bRet = false;

			try
			{
				db = new SqlConnection(strConnection);
				db.Open();
				bRet = true;
			}
			catch (Exception)
			{
				bRet = false;
			}
			finally
			{
				// db stays null if the SqlConnection constructor threw, so cleanup checks it
				// first.
				if (db != null)
				{
					if (db.State == System.Data.ConnectionState.Open)
					{
						db.Close();
					}

					db.Dispose();
				}
			}

			return bRet;
		}
	}

	public class frmGrupy : Form
	{
		private const int m_StartWidth = 400;
		private const int m_StartHeight = 360;
		private const int m_MinColumnWidth = 20;
		private DatabaseConfig _dbConfig = null;
		/// <summary>
		/// Comma-separated w_Id values of the picked rows, read by the caller through Wybrane after
		/// the dialog closes.
		/// </summary>
		private string m_strWybrane = "";
		private string m_strWybraneNazwy = "";
		private int m_IloscWybranych = 0;
		/// <summary>
		/// Selects both the query used in GetData and the word appended to the title.
		/// </summary>
		private bool m_bKontrahenci = false;

		public string Wybrane
		{
			set { m_strWybrane = value; }
			get { return m_strWybrane; }
		}

		public string WybraneNazwy
		{
			set { m_strWybraneNazwy = value; }
			get { return m_strWybraneNazwy; }
		}

		public int IloscWybranych
		{
			set { m_IloscWybranych = value; }
			get { return m_IloscWybranych; }
		}

		/// <summary>
		/// dbConfig is only stored here and is used on Load; it must produce a usable connection
		/// string, or GetData shows an error box.
		/// </summary>
		public frmGrupy(DatabaseConfig dbConfig, bool A_bKontrahenci)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			_dbConfig = dbConfig;
			m_bKontrahenci = A_bKontrahenci;
		}

		/// <summary>
		/// Order matters: the grid needs a table and a table style before SortList runs, because
		/// SortList reads TableStyles[0]. The SortChanged handler is attached first so the menus
		/// follow later sorts.
		/// </summary>
		private void FrmGrupyLoad(object sender, System.EventArgs e)
		{
			try
			{
				if (m_bKontrahenci)
				{
					Text += " kontrahentów";
				}
				else
				{
					Text += " towarów";
				}

				// tworze strukture grida
				myResultGrid.DataSource = GetTableStructure();
				// formatuj grida
				FormatGrid(myResultGrid);

				ActiveControl = myResultGrid;
				myResultGrid.Focus();

				myResultGrid.SortChanged += new System.EventHandler(this.SortChanged);
				// Acts as if the first sort item was clicked; its text "&1 Nazwa" selects column
				// 1.
				SortList(mnUporzadkuj.DropDownItems[0], null);

				// GetData replaces the empty structure with a new DataView and reapplies the
				// formatting and the sort.
				GetData();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private void FrmGrupyResizeEnd(object sender, System.EventArgs e)
		{
			// Centres the wait label over the grid. For example, grid Top 49, Height 217 and label
			// Height 33 give Top = 49 + (217 - 33) / 2 = 141.
			lWait.Top = myResultGrid.Top + (myResultGrid.Height - lWait.Height) / 2;
			lWait.Left = myResultGrid.Left + (myResultGrid.Width - lWait.Width) / 2;
		}

		private void MyResultGridMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CheckUnCheckRow(true, e.X, e.Y);
		}

		private void MyResultGridKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				CheckUnCheckRow(false, 0, 0);
			}
		}

		private void MnZaznaczWszystkieClick(object sender, System.EventArgs e)
		{
			// Clears every row of the table first, then sets only the rows the view exposes, so
			// rows outside the view end up unselected.
			for (int i = 0; i < myResultGrid.dataView.Table.Rows.Count; i++)
			{
				myResultGrid.dataView.Table.Rows[i]["w_IsSelect"] = 0;
			}

			for (int i = 0; i < myResultGrid.dataView.Count; i++)
			{
				myResultGrid.dataView[i].Row["w_IsSelect"] = 1;
			}

			// Values were written directly into the rows, so the grid is repainted to show them.
			myResultGrid.Invalidate();
		}

		private void MnOdznaczWszystkieClick(object sender, System.EventArgs e)
		{
			for (int i = 0; i < myResultGrid.dataView.Table.Rows.Count; i++)
			{
				myResultGrid.dataView.Table.Rows[i]["w_IsSelect"] = 0;
			}

			myResultGrid.Invalidate();
		}

		private void MnZakonczClick(object sender, System.EventArgs e)
		{
			Close();
		}

		private void MnWybierzClick(object sender, System.EventArgs e)
		{
			// Walks the view in its current sort order, so ids and names come out in the order
			// shown. The flag is compared as the text "1" because w_IsSelect is Int32.
			m_IloscWybranych = 0;
			for (int i = 0; i < myResultGrid.dataView.Count; i++)
			{
				if (myResultGrid.dataView[i]["w_IsSelect"].ToString() == "1")
				{
					if (!string.IsNullOrEmpty(m_strWybrane))
					{
						m_strWybrane += ",";
					}

					m_strWybrane += myResultGrid.dataView[i]["w_Id"].ToString();

					if (!string.IsNullOrEmpty(m_strWybraneNazwy))
					{
						m_strWybraneNazwy += ",";
					}

					m_strWybraneNazwy += myResultGrid.dataView[i]["w_Nazwa"].ToString();

					m_IloscWybranych++;
				}
			}

			// Setting OK lets a ShowDialog caller tell this path apart from mnZakoncz, where
			// closing a modal form leaves the result as Cancel.
			DialogResult = DialogResult.OK;
			Close();
		}

		private DataView GetTableStructure()
		{
			DataView dataView = new DataView();
			DataColumn myDCol = null;

			dataView.Table = new DataTable("tabela");

			// Columns go in a fixed order (w_IsSelect, w_Nazwa, w_Id, then the computed
			// w_Zaznaczony), and GetData fills rows by that position.
			dataView.Table.Columns.Add(new DataColumn("w_IsSelect", Type.GetType("System.Int32")));

			myDCol = new DataColumn("w_Nazwa", Type.GetType("System.String"));
			myDCol.Caption = "Nazwa";

			dataView.Table.Columns.Add(myDCol);

			dataView.Table.Columns.Add(new DataColumn("w_Id", Type.GetType("System.Int32")));
			// This expression column turns the integer flag into a bool for the check-box column.
			// Expression columns are read-only, so toggling writes w_IsSelect instead.
			dataView.Table.Columns.Add(new DataColumn("w_Zaznaczony", typeof(bool), "w_IsSelect = 1"));

			return dataView;
		}

		private void GetData()
		{
			DataView dataView = null;
			DataView myData = null;
			Cursor oldCursor = Cursor;
			object[] vItemArray = null;

			Cursor = Cursors.WaitCursor;

			lWait.Visible = true;
			// Refresh paints the wait label before the blocking query starts.
			this.Refresh();

			SqlConnection cn = null;

			try
			{
				cn = new SqlConnection(_dbConfig.CreateConnectionString());
				cn.Open();

				// Both queries return the flag, the id and the name, in that order.
				myData = DataInterface.GetDataView(cn, m_bKontrahenci ? "SELECT (0) AS w_IsSelect, grk_Id, grk_Nazwa FROM sl_GrupaKh ORDER BY grk_Nazwa" : "SELECT (0) AS w_IsSelect, grt_Id, grt_Nazwa FROM sl_GrupaTw ORDER BY grt_Nazwa");

				Application.DoEvents();

				dataView = GetTableStructure();

				dataView.Table.Clear();
				// BeginLoadData suspends notifications and constraint checks during the bulk add,
				// and EndLoadData turns them back on.
				dataView.Table.BeginLoadData();

				for (int j = 0; j < myData.Count; j++)
				{
					Application.DoEvents();

					// The source order is flag, id, name and the target order is flag, name, id,
					// so indexes 1 and 2 swap. The slot for the computed column is left null.
					vItemArray = new object[dataView.Table.Columns.Count];
					vItemArray[0] = myData[j]["w_IsSelect"];
					vItemArray[1] = myData[j][2];
					vItemArray[2] = myData[j][1];

					dataView.Table.Rows.Add(vItemArray);
				}

				dataView.Table.EndLoadData();

				Application.DoEvents();

				myResultGrid.DataSource = dataView;
				FormatGrid(myResultGrid);
				// Resets the sort to ascending on column 1, which matches the menu's default
				// checked items.
				myResultGrid.SortAscent = true;
				myResultGrid.SortedColumn = 1;
				myResultGrid.MakeSort();

				ActiveControl = myResultGrid;
				myResultGrid.Focus();

				Application.DoEvents();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Wystąpił błąd.\n" + ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// cn stays null when creating it failed, so only an existing connection is closed
				// and disposed.
				if (cn != null)
				{
					if (cn.State == System.Data.ConnectionState.Open)
					{
						cn.Close();
					}

					cn.Dispose();
				}
				
				// Runs after an error too, so the cursor is restored and the wait label hidden on
				// every path.
				Cursor = oldCursor;

				lWait.Visible = false;
				this.Refresh();
				myResultGrid.Focus();
			}
		}

		/// <summary>
		/// Rebuilds the grid's single table style with a check-box column bound to w_Zaznaczony and
		/// a text column for w_Nazwa. w_IsSelect and w_Id get no column style, so the grid does not
		/// show them.
		/// </summary>
		private void FormatGrid(Dalrilin.GridView gv)
		{
			DataGridTableStyle myGridStyle = new DataGridTableStyle();
			DataGridColumnStyle myGridColStyle = null;

			// kolumny gridu

			myGridColStyle = new DataGridBoolColumn();
			myGridColStyle.Width = m_MinColumnWidth;
			myGridColStyle.MappingName = "w_Zaznaczony";
			myGridColStyle.HeaderText = "";
			myGridColStyle.ReadOnly = false;
			((DataGridBoolColumn)myGridColStyle).AllowNull = false;
			myGridStyle.GridColumnStyles.Add(myGridColStyle);

			myGridColStyle = new Dalrilin.TextColumn(gv, gv.Font);
			((Dalrilin.TextColumn)myGridColStyle).ListNumber = gv.dataView.Table.Columns.IndexOf("w_Nazwa");
			myGridColStyle.MappingName = "w_Nazwa";
			myGridColStyle.HeaderText = "Nazwa";
			myGridColStyle.ReadOnly = false;
			myGridColStyle.Width = 210;
			myGridStyle.GridColumnStyles.Add(myGridColStyle);

			// wysokosc wiersza

			gv.RowHeight = (int)(Font.GetHeight() * 1.25) * gv.RowLines;

			// atrybuty
			
			gv.TableStyles.Clear();
			// Sorting by clicking a header is off; sorting goes through the menu and MakeSort.
			myGridStyle.AllowSorting = false;
			myGridStyle.AlternatingBackColor = Color.FromArgb(240, 240, 240);
			myGridStyle.BackColor = Color.White;
			myGridStyle.ColumnHeadersVisible = true;
			myGridStyle.DataGrid = gv;
			myGridStyle.ForeColor = gv.ForeColor;
			myGridStyle.GridLineColor = Color.FromArgb(231, 231, 234);
			myGridStyle.HeaderBackColor = Color.Gray;
			myGridStyle.HeaderForeColor = Color.FromArgb(255, 255, 255);
			// The style applies only when its MappingName equals the table name set in
			// GetTableStructure.
			myGridStyle.MappingName = gv.dataView.Table.TableName;
			myGridStyle.RowHeadersVisible = false;
			myGridStyle.RowHeaderWidth = 0;
			myGridStyle.SelectionBackColor = Color.FromArgb(12, 7, 169);
			myGridStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);

			gv.TableStyles.Add(myGridStyle);
		}

		/// <summary>
		/// X is the sum of the widths of the styles before the named one, so w_Nazwa gives X = 20
		/// and W = 210. An unknown name gives X equal to the total width and W = 0; Y and Height
		/// are always 0.
		/// </summary>
		private Rectangle GetColumnBounds(string name)
		{
			int X = 0;
			int W = 0;

			foreach (DataGridColumnStyle col in myResultGrid.TableStyles[0].GridColumnStyles)
			{
				if (col.MappingName == name)
				{
					W = col.Width;
					break;
				}
				X += col.Width;
			}

			return new Rectangle(X, 0, W, 0);
		}

		/// <summary>
		/// mnRosnaco and mnMalejaco only set the direction. Any other item is a column choice: its
		/// text minus the three-character prefix is matched against header texts, counting only
		/// columns with a caption from 1. For "&amp;1 Nazwa" the blank check-box header is skipped
		/// and "Nazwa" becomes column 1.
		/// </summary>
		private void SortList(System.Object sender, System.EventArgs arg)
		{
			int iColPosition = 0;
			int iColNumber = 0;
			string sHeader = "";

			if (sender.Equals(mnRosnaco))
			{
				mnRosnaco.Checked = true;
				mnMalejaco.Checked = false;

				myResultGrid.SortAscent = true;

			}
			else if (sender.Equals(mnMalejaco))
			{
				mnRosnaco.Checked = false;
				mnMalejaco.Checked = true;

				myResultGrid.SortAscent = false;

			}
			else
			{
				iColPosition = 0;
				iColNumber = 0;

				sHeader = ((ToolStripMenuItem)sender).Text;
				sHeader = sHeader.Substring(3, sHeader.Length - 3).Trim();

				foreach (DataGridColumnStyle col in myResultGrid.TableStyles[0].GridColumnStyles)
				{
					if (col.HeaderText.Length > 0)
					{
						iColPosition++;

						if (col.HeaderText == sHeader)
						{
							((ToolStripMenuItem)sender).Checked = true;
							iColNumber = iColPosition;
						}
					}
				}

				// Stays 0 when no header text matches.
				myResultGrid.SortedColumn = iColNumber;
			}

			myResultGrid.MakeSort();
		}

		private void SortChanged(System.Object sender, System.EventArgs arg)
		{
			for (int i = 0; i < mnUporzadkuj.DropDownItems.Count; i++)
			{
				// Menu item i matches column i + 1, so SortedColumn 1 checks the first item.
				if (i == myResultGrid.SortedColumn - 1)
				{
					((ToolStripMenuItem)mnUporzadkuj.DropDownItems[i]).Checked = true;
				}
				else
				{
					((ToolStripMenuItem)mnUporzadkuj.DropDownItems[i]).Checked = false;
				}
			}

			if (myResultGrid.SortAscent == true)
			{
				mnRosnaco.Checked = true;
				mnMalejaco.Checked = false;
			}
			else
			{
				mnRosnaco.Checked = false;
				mnMalejaco.Checked = true;
			}
		}

		/// <summary>
		/// The mouse path requires a hit on a cell in column 0 of a non-empty grid; the keyboard
		/// path requires a current row. The toggle then writes 0 or 1 into w_IsSelect of the row at
		/// CurrentRowIndex, and the computed check box follows that value.
		/// </summary>
		private void CheckUnCheckRow(bool A_bHitTest, int A_x, int A_y)
		{
			if (A_bHitTest)
			{
				if (myResultGrid.HitTest(A_x, A_y).Type != DataGrid.HitTestType.Cell)
				{
					return;
				}
				if (myResultGrid.Count == 0 || myResultGrid.CurrentCell.ColumnNumber != 0)
				{
					return;
				}
			}
			else
			{
				if (myResultGrid.Count == 0 || myResultGrid.CurrentCell.RowNumber < 0)
				{
					return;
				}
			}

			if (myResultGrid.dataView[myResultGrid.CurrentRowIndex]["w_IsSelect"].ToString() == "1")
			{
				myResultGrid.dataView[myResultGrid.CurrentRowIndex].Row["w_IsSelect"] = 0;
			}
			else
			{
				myResultGrid.dataView[myResultGrid.CurrentRowIndex].Row["w_IsSelect"] = 1;
			}

			myResultGrid.Invalidate();
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripMenuItem mnModul;
		private System.Windows.Forms.ToolStripMenuItem mnWybierz;
		private System.Windows.Forms.ToolStripButton tcmdWybierz;
		private System.Windows.Forms.ToolStripMenuItem mnNazwa;
		private System.Windows.Forms.ToolStripMenuItem mnOdznaczWszystkie;
		private System.Windows.Forms.ToolStripMenuItem mnZaznaczWszystkie;
		private System.Windows.Forms.ToolStripMenuItem mnEdycja;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private Dalrilin.GridView myResultGrid;
		private System.Windows.Forms.Label lWait;
		private System.Windows.Forms.ToolStripMenuItem mnWidok;
		private System.Windows.Forms.ToolStripMenuItem mnZakoncz;
		private System.Windows.Forms.ToolStripMenuItem mnUporzadkuj;
		private System.Windows.Forms.ToolStripMenuItem mnRosnaco;
		private System.Windows.Forms.ToolStripMenuItem mnMalejaco;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStrip myToolStrip;
		private System.Windows.Forms.MenuStrip myMainMenu;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only when disposing is true; child controls such as the grid
			// and menus are disposed through base.Dispose.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGrupy));
			this.myMainMenu = new System.Windows.Forms.MenuStrip();
			this.mnModul = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWybierz = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnZakoncz = new System.Windows.Forms.ToolStripMenuItem();
			this.mnEdycja = new System.Windows.Forms.ToolStripMenuItem();
			this.mnZaznaczWszystkie = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOdznaczWszystkie = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWidok = new System.Windows.Forms.ToolStripMenuItem();
			this.mnUporzadkuj = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNazwa = new System.Windows.Forms.ToolStripMenuItem();
			this.mnRosnaco = new System.Windows.Forms.ToolStripMenuItem();
			this.mnMalejaco = new System.Windows.Forms.ToolStripMenuItem();
			this.myToolStrip = new System.Windows.Forms.ToolStrip();
			this.tcmdWybierz = new System.Windows.Forms.ToolStripButton();
			this.lWait = new System.Windows.Forms.Label();
			this.myResultGrid = new Dalrilin.GridView();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.myMainMenu.SuspendLayout();
			this.myToolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// myMainMenu
			// 
			this.myMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnModul,
			this.mnEdycja,
			this.mnWidok});
			this.myMainMenu.Location = new System.Drawing.Point(0, 0);
			this.myMainMenu.Name = "myMainMenu";
			this.myMainMenu.Size = new System.Drawing.Size(392, 24);
			this.myMainMenu.TabIndex = 0;
			this.myMainMenu.Text = "menuStrip1";
			// 
			// mnModul
			// 
			this.mnModul.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnWybierz,
			this.toolStripMenuItem1,
			this.mnZakoncz});
			this.mnModul.Name = "mnModul";
			this.mnModul.Size = new System.Drawing.Size(48, 20);
			this.mnModul.Text = "&Moduł";
			// 
			// mnWybierz
			// 
			this.mnWybierz.Image = ((System.Drawing.Image)(resources.GetObject("mnWybierz.Image")));
			this.mnWybierz.Name = "mnWybierz";
			this.mnWybierz.Size = new System.Drawing.Size(164, 22);
			this.mnWybierz.Text = "&Wybierz";
			this.mnWybierz.Click += new System.EventHandler(this.MnWybierzClick);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(161, 6);
			// 
			// mnZakoncz
			// 
			this.mnZakoncz.Name = "mnZakoncz";
			this.mnZakoncz.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
			this.mnZakoncz.Size = new System.Drawing.Size(164, 22);
			this.mnZakoncz.Text = "&Zakończ";
			this.mnZakoncz.Click += new System.EventHandler(this.MnZakonczClick);
			// 
			// mnEdycja
			// 
			this.mnEdycja.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnZaznaczWszystkie,
			this.mnOdznaczWszystkie});
			this.mnEdycja.Name = "mnEdycja";
			this.mnEdycja.Size = new System.Drawing.Size(51, 20);
			this.mnEdycja.Text = "&Edycja";
			// 
			// mnZaznaczWszystkie
			// 
			this.mnZaznaczWszystkie.Name = "mnZaznaczWszystkie";
			this.mnZaznaczWszystkie.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.mnZaznaczWszystkie.Size = new System.Drawing.Size(213, 22);
			this.mnZaznaczWszystkie.Text = "&Zaznacz wszystkie";
			this.mnZaznaczWszystkie.Click += new System.EventHandler(this.MnZaznaczWszystkieClick);
			// 
			// mnOdznaczWszystkie
			// 
			this.mnOdznaczWszystkie.Name = "mnOdznaczWszystkie";
			this.mnOdznaczWszystkie.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.mnOdznaczWszystkie.Size = new System.Drawing.Size(213, 22);
			this.mnOdznaczWszystkie.Text = "&Odznacz wszystkie";
			this.mnOdznaczWszystkie.Click += new System.EventHandler(this.MnOdznaczWszystkieClick);
			// 
			// mnWidok
			// 
			this.mnWidok.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnUporzadkuj,
			this.mnRosnaco,
			this.mnMalejaco});
			this.mnWidok.Name = "mnWidok";
			this.mnWidok.Size = new System.Drawing.Size(48, 20);
			this.mnWidok.Text = "&Widok";
			// 
			// mnUporzadkuj
			// 
			this.mnUporzadkuj.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnNazwa});
			this.mnUporzadkuj.Name = "mnUporzadkuj";
			this.mnUporzadkuj.Size = new System.Drawing.Size(156, 22);
			this.mnUporzadkuj.Text = "&Uporządkuj wg";
			// 
			// mnNazwa
			// 
			this.mnNazwa.Checked = true;
			this.mnNazwa.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnNazwa.Name = "mnNazwa";
			this.mnNazwa.Size = new System.Drawing.Size(126, 22);
			this.mnNazwa.Text = "&1 Nazwa";
			this.mnNazwa.Click += new System.EventHandler(this.SortList);
			// 
			// mnRosnaco
			// 
			this.mnRosnaco.Checked = true;
			this.mnRosnaco.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnRosnaco.Name = "mnRosnaco";
			this.mnRosnaco.Size = new System.Drawing.Size(156, 22);
			this.mnRosnaco.Text = "&Rosnąco";
			this.mnRosnaco.Click += new System.EventHandler(this.SortList);
			// 
			// mnMalejaco
			// 
			this.mnMalejaco.Name = "mnMalejaco";
			this.mnMalejaco.Size = new System.Drawing.Size(156, 22);
			this.mnMalejaco.Text = "&Malejąco";
			this.mnMalejaco.Click += new System.EventHandler(this.SortList);
			// 
			// myToolStrip
			// 
			this.myToolStrip.CanOverflow = false;
			this.myToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.myToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tcmdWybierz});
			this.myToolStrip.Location = new System.Drawing.Point(0, 24);
			this.myToolStrip.Name = "myToolStrip";
			this.myToolStrip.Size = new System.Drawing.Size(392, 25);
			this.myToolStrip.TabIndex = 1;
			// 
			// tcmdWybierz
			// 
			this.tcmdWybierz.Image = ((System.Drawing.Image)(resources.GetObject("tcmdWybierz.Image")));
			this.tcmdWybierz.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tcmdWybierz.Name = "tcmdWybierz";
			this.tcmdWybierz.Size = new System.Drawing.Size(66, 22);
			this.tcmdWybierz.Text = "Wybierz";
			this.tcmdWybierz.Click += new System.EventHandler(this.MnWybierzClick);
			// 
			// lWait
			// 
			this.lWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lWait.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lWait.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWait.Location = new System.Drawing.Point(113, 117);
			this.lWait.Name = "lWait";
			this.lWait.Size = new System.Drawing.Size(166, 33);
			this.lWait.TabIndex = 0;
			this.lWait.Text = "Proszę czekać ...";
			this.lWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lWait.Visible = false;
			// 
			// myResultGrid
			// 
			this.myResultGrid.AllowSorting = false;
			this.myResultGrid.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(247)), ((int)(247)), ((int)(248)));
			this.myResultGrid.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)));
			this.myResultGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.myResultGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myResultGrid.CaptionVisible = false;
			this.myResultGrid.DataMember = "";
			this.myResultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myResultGrid.FlatMode = true;
			this.myResultGrid.ForeColor = System.Drawing.Color.FromArgb(((int)(0)), ((int)(0)), ((int)(0)));
			this.myResultGrid.GridLineColor = System.Drawing.Color.FromArgb(((int)(231)), ((int)(231)), ((int)(234)));
			this.myResultGrid.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(190)), ((int)(190)), ((int)(194)));
			this.myResultGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.myResultGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.myResultGrid.Location = new System.Drawing.Point(0, 49);
			this.myResultGrid.Name = "myResultGrid";
			this.myResultGrid.ReadOnly = true;
			this.myResultGrid.RowHeadersVisible = false;
			this.myResultGrid.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(178)), ((int)(180)), ((int)(191)));
			this.myResultGrid.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(0)), ((int)(0)), ((int)(0)));
			this.myResultGrid.Size = new System.Drawing.Size(392, 217);
			this.myResultGrid.TabIndex = 2;
			this.myResultGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
			this.dataGridTableStyle1});
			this.myResultGrid.TabStop = false;
			this.myResultGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MyResultGridMouseClick);
			this.myResultGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyResultGridKeyDown);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(240)), ((int)(240)), ((int)(240)));
			this.dataGridTableStyle1.BackColor = System.Drawing.Color.White;
			this.dataGridTableStyle1.DataGrid = this.myResultGrid;
			this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.FromArgb(((int)(231)), ((int)(231)), ((int)(234)));
			this.dataGridTableStyle1.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(190)), ((int)(190)), ((int)(194)));
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.Color.FromArgb(((int)(0)), ((int)(0)), ((int)(0)));
			this.dataGridTableStyle1.ReadOnly = true;
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.RowHeaderWidth = 0;
			this.dataGridTableStyle1.SelectionBackColor = System.Drawing.Color.MediumOrchid;
			this.dataGridTableStyle1.SelectionForeColor = System.Drawing.Color.Yellow;
			// 
			// frmGrupy
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 266);
			this.Controls.Add(this.lWait);
			this.Controls.Add(this.myResultGrid);
			this.Controls.Add(this.myToolStrip);
			this.Controls.Add(this.myMainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.myMainMenu;
			this.MinimumSize = new System.Drawing.Size(m_StartWidth, 300);
			this.Name = "frmGrupy";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Grupy";
			this.Load += new System.EventHandler(this.FrmGrupyLoad);
			this.ResizeEnd += new System.EventHandler(this.FrmGrupyResizeEnd);
			this.myMainMenu.ResumeLayout(false);
			this.myMainMenu.PerformLayout();
			this.myToolStrip.ResumeLayout(false);
			this.myToolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
