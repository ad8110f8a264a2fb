/*
 * Builds a per-item stock movement report for a chosen period, warehouse set, item group and item
 * kind from an SQL Server database, and shows it in a grid with a totals strip under it. The
 * constructor loads and tests the connection settings, and FrmMainLoad checks the database's tax
 * number before WczytajDane fills the selectors and creates an empty grid. The selector handlers
 * only store choices in fields and re-enable Calculate; MnCalculateClick then runs PobierzDane,
 * Filtruj and SetRazem. Parameters, read again in several methods, decides which columns exist, so
 * grid styles, footer labels, filtering, clipboard copy and XLSX export must all follow one column
 * order. Two flags, m_bLoadForm and m_bProcessing, keep the combo handlers from acting on changes
 * the code makes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using OfficeOpenXml;

using Dalrilin;

namespace RuchTowarow
{
	/// <summary>
	/// Main window and entry point. It owns the database settings, the current report selection
	/// (dates, warehouses, groups) and the reusable filter dialog, and rebuilds the grid's DataView
	/// on each calculation.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region Private Constants
		
		private const string AppRegistryKey = @"SOFTWARE\FENVEREN\RuchTowarow";
		
		#endregion
		
		#region Private Fields
		
		private IContainer components;
		private System.Windows.Forms.ToolStripLabel lGrupa;
		private System.Windows.Forms.Label lIloscKupiona;
		private System.Windows.Forms.Label lWartoscZakupow;
		private System.Windows.Forms.Label lWartoscMagZakupow;
		private System.Windows.Forms.SaveFileDialog mySaveFileDialog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripButton tbtnExportXLSX;
		private System.Windows.Forms.ToolStripMenuItem mnExportXLSX;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton tcmdParameters;
		private System.Windows.Forms.ToolStripMenuItem mnParameters;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.Label lIloscWydana;
		private System.Windows.Forms.Label lWartoscWydan;
		private System.Windows.Forms.Label lWartoscMagWydan;
		private System.Windows.Forms.Label lIloscPrzyjeta;
		private System.Windows.Forms.Label lWartoscPrzyjec;
		private System.Windows.Forms.Label lWartoscMagPrzyjec;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripComboBox tcmbGrupa;
		private System.Windows.Forms.ToolStripLabel toolStripLabel3;
		private System.Windows.Forms.Label lStanPoczatkowy;
		private System.Windows.Forms.Label lWartoscMagPoczatkowa;
		private System.Windows.Forms.Label lIloscSprzedana;
		private System.Windows.Forms.Label lWartoscSprzedazy;
		private System.Windows.Forms.Label lWartoscMagSprzedazy;
		private System.Windows.Forms.Label lStanKoncowy;
		private System.Windows.Forms.Label lWartoscMagKoncowa;
		private System.Windows.Forms.Panel panelRazem;
		private System.Windows.Forms.ToolStripMenuItem mnWartoscMagKoncowa;
		private System.Windows.Forms.ToolStripMenuItem mnStanKoncowy;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnCalculate;
		private System.Windows.Forms.ToolStripButton tcmdCalculate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem mnZakoncz;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnKopiuj;
		private System.Windows.Forms.ToolStripMenuItem mnWartoscMagSprzedazy;
		private System.Windows.Forms.ToolStripMenuItem mnWartoscSprzedazy;
		private System.Windows.Forms.ToolStripLabel lMagazyn;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripComboBox tcmbMagazyn;
		private System.Windows.Forms.ToolStripMenuItem mnIloscSprzedana;
		private System.Windows.Forms.ToolStripMenuItem mnWartoscMagPoczatkowa;
		private System.Windows.Forms.ToolStripButton tbDeleteFilter;
		private System.Windows.Forms.ToolStripButton tbFilter;
		private System.Windows.Forms.ToolStripMenuItem mnDeleteFilter;
		private System.Windows.Forms.ToolStripMenuItem mnFilter;
		private System.Windows.Forms.ToolStripLabel lOkres;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private GridView myResultGrid;
		private System.Windows.Forms.Label lWait;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripComboBox tcmbOkres;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripMenuItem mnZestawienie;
		private System.Windows.Forms.ToolStripMenuItem mnWidok;
		private System.Windows.Forms.ToolStripMenuItem mnUporzadkuj;
		private System.Windows.Forms.ToolStripMenuItem mnNazwa;
		private System.Windows.Forms.ToolStripMenuItem mnSymbol;
		private System.Windows.Forms.ToolStripMenuItem mnRosnaco;
		private System.Windows.Forms.ToolStripMenuItem mnMalejaco;
		private System.Windows.Forms.ToolStripMenuItem mnStanPoczatkowy;
		private System.Windows.Forms.ToolStripMenuItem mnGrupa;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStrip myToolStrip;
		private System.Windows.Forms.MenuStrip myMainMenu;
		private System.Windows.Forms.Label lIloscWydanWew;
		private System.Windows.Forms.Label lIloscPrzyjecWew;
		private System.Windows.Forms.ToolStripLabel toolStripLabel4;
		private System.Windows.Forms.ToolStripComboBox tcmbRodzaj;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.Label lSuma_K_N;
		
		/// <summary>
		/// Inclusive start of the report period, set only by TcmbOkresSelectedIndexChanged.
		/// PobierzDane measures opening stock as at the day before this date and takes documents
		/// issued on or after it.
		/// </summary>
		private DateTime m_dtDateFrom = DateTime.Today;
		/// <summary>
		/// Inclusive end of the period: document queries use &lt;= against it, closing stock is
		/// measured as at this day, and the ageing colour counts days back from it.
		/// </summary>
		private DateTime m_dtDateTo = DateTime.Today;
		/// <summary>
		/// Comma-separated warehouse ids pasted into SQL IN (...) lists. When empty, stock queries
		/// take any movement that has a warehouse and document queries add no warehouse condition.
		/// </summary>
		private string _listaMagazynow = string.Empty;
		/// <summary>
		/// Comma-separated group ids chosen in frmGrupy. PobierzDane uses it only when the group
		/// combo holds -2, and returns no rows if that choice left it empty.
		/// </summary>
		private string m_strWybraneGrupy = string.Empty;
		/// <summary>
		/// Display names of the chosen groups, written into the export header in place of the combo
		/// text when the group combo value is -2.
		/// </summary>
		private string m_strWybraneGrupyNazwy = string.Empty;
		
		/// <summary>
		/// Set to true only when the loaded or newly entered settings pass ConnectionTest;
		/// FrmMainLoad closes the window while it is false.
		/// </summary>
		private Boolean _connectionTest = false;
		private DatabaseConfig _dbConfig;
		
		/// <summary>
		/// Filter dialog kept between uses so its fields keep their criteria. Filtruj reads its
		/// controls directly, and null means no filter beyond the base condition.
		/// </summary>
		private frmFilter m_Filter;
		/// <summary>
		/// True while data loads or an export runs. The combo handlers return at once and
		/// ExportToXLSX refuses to start.
		/// </summary>
		private Boolean m_bProcessing;
		/// <summary>
		/// Set around selection changes the code makes itself, so the SelectedIndexChanged handlers
		/// skip them and open no dialogs.
		/// </summary>
		private Boolean m_bLoadForm;
		/// <summary>
		/// Index of the last accepted period option. It is restored when a custom-period dialog is
		/// cancelled and starts at 0, matching the initial "today" selection.
		/// </summary>
		private Int32 _dateLastSelected;
		/// <summary>
		/// Index of the last accepted warehouse entry, restored when the warehouse selection dialog
		/// is cancelled.
		/// </summary>
		private Int32 _magLastSelected;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Loads the database settings from a binary file and tests them. If the test fails, it
		/// asks for new settings and saves them only when the new test succeeds. _connectionTest
		/// records the outcome for FrmMainLoad.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();
			
			// The settings file sits in the common data folder returned by DataInterface, so every
			// window and later run read the same file.
			string strConfigFilePath = System.IO.Path.Combine(DataInterface.GetCommomDataPath(), "config.tcf");
			if (File.Exists(strConfigFilePath)) {
				Stream stream = null;
				try {
					BinaryFormatter bfBinary = new BinaryFormatter();
					// The binder limits which types deserialization may create; a refused type
					// throws and lands in the catch below.
					bfBinary.Binder = new ConfigSerializationBinder();
					stream = File.Open(strConfigFilePath, FileMode.Open, FileAccess.Read);
					_dbConfig = (DatabaseConfig)bfBinary.Deserialize(stream);
				} catch (Exception ex) {
					// An unreadable or refused file is logged and replaced by default settings,
					// which then normally fail the connection test and trigger the configuration
					// dialog.
					DataInterface.WriteToLog(string.Format("Przy otwarciu pliku '{0}' wystąpił błąd: {1}.", strConfigFilePath, ex.Message));
					_dbConfig = new DatabaseConfig();
				} finally {
					if (stream != null) {
						stream.Close();
					}
				}
			} else {
				_dbConfig = new DatabaseConfig();
			}
			
			// The dialog receives _dbConfig by ref, so it can replace the instance. The file is
			// written back only when the user confirms and the new settings connect; otherwise the
			// flag stays false and the window closes on load.
			if (!_dbConfig.ConnectionTest()) {
				using (frmSQLServerConf frmConfig = new frmSQLServerConf(ref _dbConfig)) {
					if (frmConfig.ShowDialog(this) == DialogResult.OK) {
						if (_dbConfig.ConnectionTest()) {
							BinaryFormatter bfBinary = new BinaryFormatter();
							Stream bfStream = File.Open(strConfigFilePath, FileMode.OpenOrCreate, FileAccess.Write);
							bfBinary.Serialize(bfStream, _dbConfig);
							bfStream.Close();
							
							_connectionTest = true;
						}
					}
				}
			} else {
				_connectionTest = true;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Disposes the designer container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Private Static Methods

		/// <summary>
		/// Windows Forms and the clipboard call in MnKopiujClick need a single-threaded apartment
		/// on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}
		
		/// <summary>
		/// Prepares user text for a DataView RowFilter LIKE pattern. '[', ']', '*' and '%' are
		/// wrapped in brackets so they match literally, and a single quote is doubled so it cannot
		/// end the string literal. For example, 50%'A becomes 50[%]''A.
		/// </summary>
		private static string EscapeLikeValue(string A_strValue)
		{
			StringBuilder sbValue = new StringBuilder();
			foreach (char chValue in A_strValue) {
				switch (chValue) {
					case '[':
					case ']':
					case '*':
					case '%':
						sbValue.Append('[').Append(chValue).Append(']');
						break;
					case '\'':
						sbValue.Append("''");
						break;
					default:
						sbValue.Append(chValue);
						break;
				}
			}
			return sbValue.ToString();
		}
		
		#endregion	
		
		#region Private Methods

		/// <summary>
		/// Designer-generated layout. Menu items and toolbar buttons share handlers, and every sort
		/// item plus the two direction items go to SortList. The sort item captions carry a
		/// three-character prefix such as "&amp;1 " that SortList and SortChanged strip before
		/// comparing with grid header text. tcmbOkres and tcmbRodzaj list their items in the order
		/// their switch statements expect.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.myMainMenu = new System.Windows.Forms.MenuStrip();
			this.mnZestawienie = new System.Windows.Forms.ToolStripMenuItem();
			this.mnCalculate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnParameters = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnExportXLSX = new System.Windows.Forms.ToolStripMenuItem();
			this.mnKopiuj = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnZakoncz = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWidok = new System.Windows.Forms.ToolStripMenuItem();
			this.mnUporzadkuj = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSymbol = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNazwa = new System.Windows.Forms.ToolStripMenuItem();
			this.mnGrupa = new System.Windows.Forms.ToolStripMenuItem();
			this.mnStanPoczatkowy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWartoscMagPoczatkowa = new System.Windows.Forms.ToolStripMenuItem();
			this.mnIloscSprzedana = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWartoscSprzedazy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWartoscMagSprzedazy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnStanKoncowy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWartoscMagKoncowa = new System.Windows.Forms.ToolStripMenuItem();
			this.mnRosnaco = new System.Windows.Forms.ToolStripMenuItem();
			this.mnMalejaco = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.mnDeleteFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.myToolStrip = new System.Windows.Forms.ToolStrip();
			this.tcmdParameters = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tbtnExportXLSX = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.tbFilter = new System.Windows.Forms.ToolStripButton();
			this.tbDeleteFilter = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tcmbOkres = new System.Windows.Forms.ToolStripComboBox();
			this.lOkres = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.tcmbMagazyn = new System.Windows.Forms.ToolStripComboBox();
			this.lMagazyn = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.tcmbGrupa = new System.Windows.Forms.ToolStripComboBox();
			this.lGrupa = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
			this.tcmbRodzaj = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.tcmdCalculate = new System.Windows.Forms.ToolStripButton();
			this.lWait = new System.Windows.Forms.Label();
			this.myResultGrid = new Dalrilin.GridView();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.panelRazem = new System.Windows.Forms.Panel();
			this.lSuma_K_N = new System.Windows.Forms.Label();
			this.lIloscWydanWew = new System.Windows.Forms.Label();
			this.lIloscPrzyjecWew = new System.Windows.Forms.Label();
			this.lWartoscMagZakupow = new System.Windows.Forms.Label();
			this.lWartoscZakupow = new System.Windows.Forms.Label();
			this.lIloscKupiona = new System.Windows.Forms.Label();
			this.lWartoscMagPrzyjec = new System.Windows.Forms.Label();
			this.lWartoscPrzyjec = new System.Windows.Forms.Label();
			this.lIloscPrzyjeta = new System.Windows.Forms.Label();
			this.lWartoscMagWydan = new System.Windows.Forms.Label();
			this.lWartoscWydan = new System.Windows.Forms.Label();
			this.lIloscWydana = new System.Windows.Forms.Label();
			this.lWartoscMagKoncowa = new System.Windows.Forms.Label();
			this.lStanKoncowy = new System.Windows.Forms.Label();
			this.lWartoscMagSprzedazy = new System.Windows.Forms.Label();
			this.lWartoscSprzedazy = new System.Windows.Forms.Label();
			this.lIloscSprzedana = new System.Windows.Forms.Label();
			this.lWartoscMagPoczatkowa = new System.Windows.Forms.Label();
			this.lStanPoczatkowy = new System.Windows.Forms.Label();
			this.mySaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.myMainMenu.SuspendLayout();
			this.myToolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).BeginInit();
			this.panelRazem.SuspendLayout();
			this.SuspendLayout();
			// 
			// myMainMenu
			// 
			this.myMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnZestawienie,
            this.mnWidok});
			this.myMainMenu.Location = new System.Drawing.Point(0, 0);
			this.myMainMenu.Name = "myMainMenu";
			this.myMainMenu.Size = new System.Drawing.Size(1284, 24);
			this.myMainMenu.TabIndex = 0;
			this.myMainMenu.Text = "menuStrip1";
			// 
			// mnZestawienie
			// 
			this.mnZestawienie.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnCalculate,
            this.toolStripMenuItem3,
            this.mnParameters,
            this.toolStripMenuItem1,
            this.mnExportXLSX,
            this.mnKopiuj,
            this.toolStripSeparator1,
            this.mnZakoncz});
			this.mnZestawienie.Name = "mnZestawienie";
			this.mnZestawienie.Size = new System.Drawing.Size(81, 20);
			this.mnZestawienie.Text = "&Zestawienie";
			// 
			// mnCalculate
			// 
			this.mnCalculate.Image = ((System.Drawing.Image)(resources.GetObject("mnCalculate.Image")));
			this.mnCalculate.Name = "mnCalculate";
			this.mnCalculate.Size = new System.Drawing.Size(216, 22);
			this.mnCalculate.Text = "&Wylicz";
			this.mnCalculate.Click += new System.EventHandler(this.MnCalculateClick);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(213, 6);
			// 
			// mnParameters
			// 
			this.mnParameters.Image = ((System.Drawing.Image)(resources.GetObject("mnParameters.Image")));
			this.mnParameters.Name = "mnParameters";
			this.mnParameters.Size = new System.Drawing.Size(216, 22);
			this.mnParameters.Text = "&Parametry...";
			this.mnParameters.Click += new System.EventHandler(this.MnParametersClick);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(213, 6);
			// 
			// mnExportXLSX
			// 
			this.mnExportXLSX.Image = ((System.Drawing.Image)(resources.GetObject("mnExportXLSX.Image")));
			this.mnExportXLSX.Name = "mnExportXLSX";
			this.mnExportXLSX.Size = new System.Drawing.Size(216, 22);
			this.mnExportXLSX.Text = "&Eksport do XLSX...";
			this.mnExportXLSX.Click += new System.EventHandler(this.MnExportXLSXClick);
			// 
			// mnKopiuj
			// 
			this.mnKopiuj.Image = ((System.Drawing.Image)(resources.GetObject("mnKopiuj.Image")));
			this.mnKopiuj.Name = "mnKopiuj";
			this.mnKopiuj.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.mnKopiuj.Size = new System.Drawing.Size(216, 22);
			this.mnKopiuj.Text = "&Kopiuj do schowka";
			this.mnKopiuj.Click += new System.EventHandler(this.MnKopiujClick);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(213, 6);
			// 
			// mnZakoncz
			// 
			this.mnZakoncz.Image = ((System.Drawing.Image)(resources.GetObject("mnZakoncz.Image")));
			this.mnZakoncz.Name = "mnZakoncz";
			this.mnZakoncz.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.mnZakoncz.Size = new System.Drawing.Size(216, 22);
			this.mnZakoncz.Text = "&Zakończ";
			this.mnZakoncz.Click += new System.EventHandler(this.MnZakonczClick);
			// 
			// mnWidok
			// 
			this.mnWidok.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnUporzadkuj,
            this.mnRosnaco,
            this.mnMalejaco,
            this.toolStripMenuItem2,
            this.mnFilter,
            this.mnDeleteFilter});
			this.mnWidok.Name = "mnWidok";
			this.mnWidok.Size = new System.Drawing.Size(53, 20);
			this.mnWidok.Text = "&Widok";
			// 
			// mnUporzadkuj
			// 
			this.mnUporzadkuj.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnSymbol,
            this.mnNazwa,
            this.mnGrupa,
            this.mnStanPoczatkowy,
            this.mnWartoscMagPoczatkowa,
            this.mnIloscSprzedana,
            this.mnWartoscSprzedazy,
            this.mnWartoscMagSprzedazy,
            this.mnStanKoncowy,
            this.mnWartoscMagKoncowa});
			this.mnUporzadkuj.Name = "mnUporzadkuj";
			this.mnUporzadkuj.Size = new System.Drawing.Size(153, 22);
			this.mnUporzadkuj.Text = "&Uporządkuj wg";
			// 
			// mnSymbol
			// 
			this.mnSymbol.Checked = true;
			this.mnSymbol.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnSymbol.Name = "mnSymbol";
			this.mnSymbol.Size = new System.Drawing.Size(283, 22);
			this.mnSymbol.Text = "&1 Symbol towaru";
			this.mnSymbol.Click += new System.EventHandler(this.SortList);
			// 
			// mnNazwa
			// 
			this.mnNazwa.Name = "mnNazwa";
			this.mnNazwa.Size = new System.Drawing.Size(283, 22);
			this.mnNazwa.Text = "&2 Nazwa towaru";
			this.mnNazwa.Click += new System.EventHandler(this.SortList);
			// 
			// mnGrupa
			// 
			this.mnGrupa.Name = "mnGrupa";
			this.mnGrupa.Size = new System.Drawing.Size(283, 22);
			this.mnGrupa.Text = "&3 Grupa towarów";
			this.mnGrupa.Click += new System.EventHandler(this.SortList);
			// 
			// mnStanPoczatkowy
			// 
			this.mnStanPoczatkowy.Name = "mnStanPoczatkowy";
			this.mnStanPoczatkowy.Size = new System.Drawing.Size(283, 22);
			this.mnStanPoczatkowy.Text = "&4 (A) Stan początkowy";
			this.mnStanPoczatkowy.Click += new System.EventHandler(this.SortList);
			// 
			// mnWartoscMagPoczatkowa
			// 
			this.mnWartoscMagPoczatkowa.Name = "mnWartoscMagPoczatkowa";
			this.mnWartoscMagPoczatkowa.Size = new System.Drawing.Size(283, 22);
			this.mnWartoscMagPoczatkowa.Text = "&5 (B) Wartość mag. początkowa";
			this.mnWartoscMagPoczatkowa.Click += new System.EventHandler(this.SortList);
			// 
			// mnIloscSprzedana
			// 
			this.mnIloscSprzedana.Name = "mnIloscSprzedana";
			this.mnIloscSprzedana.Size = new System.Drawing.Size(283, 22);
			this.mnIloscSprzedana.Text = "&6 (N) Ilość sprzedana";
			this.mnIloscSprzedana.Click += new System.EventHandler(this.SortList);
			// 
			// mnWartoscSprzedazy
			// 
			this.mnWartoscSprzedazy.Name = "mnWartoscSprzedazy";
			this.mnWartoscSprzedazy.Size = new System.Drawing.Size(283, 22);
			this.mnWartoscSprzedazy.Text = "&7 (O) Wartość sprzedaży";
			this.mnWartoscSprzedazy.Click += new System.EventHandler(this.SortList);
			// 
			// mnWartoscMagSprzedazy
			// 
			this.mnWartoscMagSprzedazy.Name = "mnWartoscMagSprzedazy";
			this.mnWartoscMagSprzedazy.Size = new System.Drawing.Size(283, 22);
			this.mnWartoscMagSprzedazy.Text = "&8 (P) Wartość mag. sprzedaży";
			this.mnWartoscMagSprzedazy.Click += new System.EventHandler(this.SortList);
			// 
			// mnStanKoncowy
			// 
			this.mnStanKoncowy.Name = "mnStanKoncowy";
			this.mnStanKoncowy.Size = new System.Drawing.Size(283, 22);
			this.mnStanKoncowy.Text = "&9 (R) Stan końcowy";
			this.mnStanKoncowy.Click += new System.EventHandler(this.SortList);
			// 
			// mnWartoscMagKoncowa
			// 
			this.mnWartoscMagKoncowa.Name = "mnWartoscMagKoncowa";
			this.mnWartoscMagKoncowa.Size = new System.Drawing.Size(283, 22);
			this.mnWartoscMagKoncowa.Text = "1&0 (S) Wartość mag. końcowa";
			this.mnWartoscMagKoncowa.Click += new System.EventHandler(this.SortList);
			// 
			// mnRosnaco
			// 
			this.mnRosnaco.Checked = true;
			this.mnRosnaco.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnRosnaco.Image = ((System.Drawing.Image)(resources.GetObject("mnRosnaco.Image")));
			this.mnRosnaco.Name = "mnRosnaco";
			this.mnRosnaco.Size = new System.Drawing.Size(153, 22);
			this.mnRosnaco.Text = "&Rosnąco";
			this.mnRosnaco.Click += new System.EventHandler(this.SortList);
			// 
			// mnMalejaco
			// 
			this.mnMalejaco.Image = ((System.Drawing.Image)(resources.GetObject("mnMalejaco.Image")));
			this.mnMalejaco.Name = "mnMalejaco";
			this.mnMalejaco.Size = new System.Drawing.Size(153, 22);
			this.mnMalejaco.Text = "&Malejąco";
			this.mnMalejaco.Click += new System.EventHandler(this.SortList);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(150, 6);
			// 
			// mnFilter
			// 
			this.mnFilter.Image = ((System.Drawing.Image)(resources.GetObject("mnFilter.Image")));
			this.mnFilter.Name = "mnFilter";
			this.mnFilter.Size = new System.Drawing.Size(153, 22);
			this.mnFilter.Text = "&Filtruj...";
			this.mnFilter.Click += new System.EventHandler(this.MnFilterClick);
			// 
			// mnDeleteFilter
			// 
			this.mnDeleteFilter.Checked = true;
			this.mnDeleteFilter.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnDeleteFilter.Image = ((System.Drawing.Image)(resources.GetObject("mnDeleteFilter.Image")));
			this.mnDeleteFilter.Name = "mnDeleteFilter";
			this.mnDeleteFilter.Size = new System.Drawing.Size(153, 22);
			this.mnDeleteFilter.Text = "Usuń filtr";
			this.mnDeleteFilter.Click += new System.EventHandler(this.MnDeleteFilterClick);
			// 
			// myToolStrip
			// 
			this.myToolStrip.CanOverflow = false;
			this.myToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.myToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.myToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tcmdParameters,
            this.toolStripSeparator6,
            this.tbtnExportXLSX,
            this.toolStripSeparator7,
            this.tbFilter,
            this.tbDeleteFilter,
            this.toolStripSeparator4,
            this.toolStripLabel1,
            this.tcmbOkres,
            this.lOkres,
            this.toolStripSeparator2,
            this.toolStripLabel2,
            this.tcmbMagazyn,
            this.lMagazyn,
            this.toolStripSeparator3,
            this.toolStripLabel3,
            this.tcmbGrupa,
            this.lGrupa,
            this.toolStripSeparator5,
            this.toolStripLabel4,
            this.tcmbRodzaj,
            this.toolStripSeparator8,
            this.tcmdCalculate});
			this.myToolStrip.Location = new System.Drawing.Point(0, 24);
			this.myToolStrip.Name = "myToolStrip";
			this.myToolStrip.Size = new System.Drawing.Size(1284, 39);
			this.myToolStrip.TabIndex = 1;
			// 
			// tcmdParameters
			// 
			this.tcmdParameters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tcmdParameters.Image = ((System.Drawing.Image)(resources.GetObject("tcmdParameters.Image")));
			this.tcmdParameters.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tcmdParameters.Name = "tcmdParameters";
			this.tcmdParameters.Size = new System.Drawing.Size(36, 36);
			this.tcmdParameters.ToolTipText = "Parametry zestawienia";
			this.tcmdParameters.Click += new System.EventHandler(this.MnParametersClick);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
			// 
			// tbtnExportXLSX
			// 
			this.tbtnExportXLSX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbtnExportXLSX.Image = ((System.Drawing.Image)(resources.GetObject("tbtnExportXLSX.Image")));
			this.tbtnExportXLSX.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbtnExportXLSX.Name = "tbtnExportXLSX";
			this.tbtnExportXLSX.Size = new System.Drawing.Size(36, 36);
			this.tbtnExportXLSX.ToolTipText = "Eksport do pliku XLSX";
			this.tbtnExportXLSX.Click += new System.EventHandler(this.MnExportXLSXClick);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
			// 
			// tbFilter
			// 
			this.tbFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbFilter.Image = ((System.Drawing.Image)(resources.GetObject("tbFilter.Image")));
			this.tbFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbFilter.Name = "tbFilter";
			this.tbFilter.Size = new System.Drawing.Size(36, 36);
			this.tbFilter.Text = "toolStripButton2";
			this.tbFilter.ToolTipText = "Włączenie filtrowania";
			this.tbFilter.Click += new System.EventHandler(this.MnFilterClick);
			// 
			// tbDeleteFilter
			// 
			this.tbDeleteFilter.Checked = true;
			this.tbDeleteFilter.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tbDeleteFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbDeleteFilter.Image = ((System.Drawing.Image)(resources.GetObject("tbDeleteFilter.Image")));
			this.tbDeleteFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbDeleteFilter.Name = "tbDeleteFilter";
			this.tbDeleteFilter.Size = new System.Drawing.Size(36, 36);
			this.tbDeleteFilter.Text = "toolStripButton1";
			this.tbDeleteFilter.ToolTipText = "Usunięcie filtrowania";
			this.tbDeleteFilter.Click += new System.EventHandler(this.MnDeleteFilterClick);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(40, 36);
			this.toolStripLabel1.Text = "Okres:";
			// 
			// tcmbOkres
			// 
			this.tcmbOkres.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tcmbOkres.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.tcmbOkres.Items.AddRange(new object[] {
            "bieżący dzień",
            "bieżący tydzień",
            "bieżący miesiąc",
            "bieżący kwartał",
            "bieżący rok",
            "ostatnie 7 dni",
            "ostatnie 30 dni",
            "dowolny miesiąc",
            "dowolny okres"});
			this.tcmbOkres.MaxDropDownItems = 10;
			this.tcmbOkres.Name = "tcmbOkres";
			this.tcmbOkres.Size = new System.Drawing.Size(121, 39);
			this.tcmbOkres.ToolTipText = "Wybierz okres";
			this.tcmbOkres.SelectedIndexChanged += new System.EventHandler(this.TcmbOkresSelectedIndexChanged);
			// 
			// lOkres
			// 
			this.lOkres.Name = "lOkres";
			this.lOkres.Size = new System.Drawing.Size(0, 36);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(58, 36);
			this.toolStripLabel2.Text = "Magazyn:";
			// 
			// tcmbMagazyn
			// 
			this.tcmbMagazyn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tcmbMagazyn.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.tcmbMagazyn.Name = "tcmbMagazyn";
			this.tcmbMagazyn.Size = new System.Drawing.Size(150, 39);
			this.tcmbMagazyn.ToolTipText = "Wybierz magazyn";
			this.tcmbMagazyn.SelectedIndexChanged += new System.EventHandler(this.TcmbMagazynSelectedIndexChanged);
			// 
			// lMagazyn
			// 
			this.lMagazyn.Name = "lMagazyn";
			this.lMagazyn.Size = new System.Drawing.Size(0, 36);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(97, 36);
			this.toolStripLabel3.Text = "Grupa towarowa:";
			// 
			// tcmbGrupa
			// 
			this.tcmbGrupa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tcmbGrupa.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.tcmbGrupa.Name = "tcmbGrupa";
			this.tcmbGrupa.Size = new System.Drawing.Size(150, 39);
			this.tcmbGrupa.ToolTipText = "Wybierz grupę towarową";
			this.tcmbGrupa.SelectedIndexChanged += new System.EventHandler(this.TcmbGrupaSelectedIndexChanged);
			// 
			// lGrupa
			// 
			this.lGrupa.Name = "lGrupa";
			this.lGrupa.Size = new System.Drawing.Size(0, 36);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripLabel4
			// 
			this.toolStripLabel4.Name = "toolStripLabel4";
			this.toolStripLabel4.Size = new System.Drawing.Size(45, 36);
			this.toolStripLabel4.Text = "Rodzaj:";
			// 
			// tcmbRodzaj
			// 
			this.tcmbRodzaj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tcmbRodzaj.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.tcmbRodzaj.Items.AddRange(new object[] {
            "Towary",
            "Komplety",
            "Towary i komplety"});
			this.tcmbRodzaj.Name = "tcmbRodzaj";
			this.tcmbRodzaj.Size = new System.Drawing.Size(130, 39);
			this.tcmbRodzaj.ToolTipText = "Wybierz grupę towarową";
			this.tcmbRodzaj.SelectedIndexChanged += new System.EventHandler(this.TcmbRodzajSelectedIndexChanged);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
			// 
			// tcmdCalculate
			// 
			this.tcmdCalculate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tcmdCalculate.Image = ((System.Drawing.Image)(resources.GetObject("tcmdCalculate.Image")));
			this.tcmdCalculate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tcmdCalculate.Name = "tcmdCalculate";
			this.tcmdCalculate.Size = new System.Drawing.Size(36, 36);
			this.tcmdCalculate.ToolTipText = "Wylicz";
			this.tcmdCalculate.Click += new System.EventHandler(this.MnCalculateClick);
			// 
			// lWait
			// 
			this.lWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lWait.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lWait.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWait.Location = new System.Drawing.Point(604, 280);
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
			this.myResultGrid.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
			this.myResultGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.myResultGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.myResultGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myResultGrid.CaptionVisible = false;
			this.myResultGrid.DataMember = "";
			this.myResultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myResultGrid.FlatMode = true;
			this.myResultGrid.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.myResultGrid.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(234)))));
			this.myResultGrid.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(194)))));
			this.myResultGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.myResultGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.myResultGrid.Location = new System.Drawing.Point(0, 63);
			this.myResultGrid.Name = "myResultGrid";
			this.myResultGrid.ReadOnly = true;
			this.myResultGrid.RowHeadersVisible = false;
			this.myResultGrid.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(180)))), ((int)(((byte)(191)))));
			this.myResultGrid.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.myResultGrid.Size = new System.Drawing.Size(1284, 572);
			this.myResultGrid.TabIndex = 2;
			this.myResultGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
			this.myResultGrid.TabStop = false;
			this.myResultGrid.Scroll += new System.EventHandler(this.MyResultGridScroll);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.dataGridTableStyle1.BackColor = System.Drawing.Color.White;
			this.dataGridTableStyle1.DataGrid = this.myResultGrid;
			this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(234)))));
			this.dataGridTableStyle1.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(194)))));
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.dataGridTableStyle1.ReadOnly = true;
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.RowHeaderWidth = 0;
			this.dataGridTableStyle1.SelectionBackColor = System.Drawing.Color.MediumOrchid;
			this.dataGridTableStyle1.SelectionForeColor = System.Drawing.Color.Yellow;
			// 
			// panelRazem
			// 
			this.panelRazem.Controls.Add(this.lSuma_K_N);
			this.panelRazem.Controls.Add(this.lIloscWydanWew);
			this.panelRazem.Controls.Add(this.lIloscPrzyjecWew);
			this.panelRazem.Controls.Add(this.lWartoscMagZakupow);
			this.panelRazem.Controls.Add(this.lWartoscZakupow);
			this.panelRazem.Controls.Add(this.lIloscKupiona);
			this.panelRazem.Controls.Add(this.lWartoscMagPrzyjec);
			this.panelRazem.Controls.Add(this.lWartoscPrzyjec);
			this.panelRazem.Controls.Add(this.lIloscPrzyjeta);
			this.panelRazem.Controls.Add(this.lWartoscMagWydan);
			this.panelRazem.Controls.Add(this.lWartoscWydan);
			this.panelRazem.Controls.Add(this.lIloscWydana);
			this.panelRazem.Controls.Add(this.lWartoscMagKoncowa);
			this.panelRazem.Controls.Add(this.lStanKoncowy);
			this.panelRazem.Controls.Add(this.lWartoscMagSprzedazy);
			this.panelRazem.Controls.Add(this.lWartoscSprzedazy);
			this.panelRazem.Controls.Add(this.lIloscSprzedana);
			this.panelRazem.Controls.Add(this.lWartoscMagPoczatkowa);
			this.panelRazem.Controls.Add(this.lStanPoczatkowy);
			this.panelRazem.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelRazem.Location = new System.Drawing.Point(0, 635);
			this.panelRazem.Name = "panelRazem";
			this.panelRazem.Size = new System.Drawing.Size(1284, 26);
			this.panelRazem.TabIndex = 6;
			// 
			// lSuma_K_N
			// 
			this.lSuma_K_N.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lSuma_K_N.Location = new System.Drawing.Point(1099, 7);
			this.lSuma_K_N.Name = "lSuma_K_N";
			this.lSuma_K_N.Size = new System.Drawing.Size(47, 16);
			this.lSuma_K_N.TabIndex = 18;
			this.lSuma_K_N.Text = "0,00";
			this.lSuma_K_N.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lIloscWydanWew
			// 
			this.lIloscWydanWew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lIloscWydanWew.Location = new System.Drawing.Point(367, 7);
			this.lIloscWydanWew.Name = "lIloscWydanWew";
			this.lIloscWydanWew.Size = new System.Drawing.Size(47, 16);
			this.lIloscWydanWew.TabIndex = 17;
			this.lIloscWydanWew.Text = "0,000";
			this.lIloscWydanWew.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lIloscPrzyjecWew
			// 
			this.lIloscPrzyjecWew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lIloscPrzyjecWew.Location = new System.Drawing.Point(148, 7);
			this.lIloscPrzyjecWew.Name = "lIloscPrzyjecWew";
			this.lIloscPrzyjecWew.Size = new System.Drawing.Size(47, 16);
			this.lIloscPrzyjecWew.TabIndex = 16;
			this.lIloscPrzyjecWew.Text = "0,000";
			this.lIloscPrzyjecWew.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscMagZakupow
			// 
			this.lWartoscMagZakupow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscMagZakupow.Location = new System.Drawing.Point(1033, 7);
			this.lWartoscMagZakupow.Name = "lWartoscMagZakupow";
			this.lWartoscMagZakupow.Size = new System.Drawing.Size(47, 16);
			this.lWartoscMagZakupow.TabIndex = 15;
			this.lWartoscMagZakupow.Text = "0,00";
			this.lWartoscMagZakupow.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscZakupow
			// 
			this.lWartoscZakupow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscZakupow.Location = new System.Drawing.Point(969, 7);
			this.lWartoscZakupow.Name = "lWartoscZakupow";
			this.lWartoscZakupow.Size = new System.Drawing.Size(47, 16);
			this.lWartoscZakupow.TabIndex = 14;
			this.lWartoscZakupow.Text = "0,00";
			this.lWartoscZakupow.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lIloscKupiona
			// 
			this.lIloscKupiona.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lIloscKupiona.Location = new System.Drawing.Point(916, 7);
			this.lIloscKupiona.Name = "lIloscKupiona";
			this.lIloscKupiona.Size = new System.Drawing.Size(47, 16);
			this.lIloscKupiona.TabIndex = 13;
			this.lIloscKupiona.Text = "0,000";
			this.lIloscKupiona.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscMagPrzyjec
			// 
			this.lWartoscMagPrzyjec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscMagPrzyjec.Location = new System.Drawing.Point(254, 7);
			this.lWartoscMagPrzyjec.Name = "lWartoscMagPrzyjec";
			this.lWartoscMagPrzyjec.Size = new System.Drawing.Size(47, 16);
			this.lWartoscMagPrzyjec.TabIndex = 12;
			this.lWartoscMagPrzyjec.Text = "0,00";
			this.lWartoscMagPrzyjec.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscPrzyjec
			// 
			this.lWartoscPrzyjec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscPrzyjec.Location = new System.Drawing.Point(201, 7);
			this.lWartoscPrzyjec.Name = "lWartoscPrzyjec";
			this.lWartoscPrzyjec.Size = new System.Drawing.Size(47, 16);
			this.lWartoscPrzyjec.TabIndex = 11;
			this.lWartoscPrzyjec.Text = "0,00";
			this.lWartoscPrzyjec.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lIloscPrzyjeta
			// 
			this.lIloscPrzyjeta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lIloscPrzyjeta.Location = new System.Drawing.Point(86, 7);
			this.lIloscPrzyjeta.Name = "lIloscPrzyjeta";
			this.lIloscPrzyjeta.Size = new System.Drawing.Size(47, 16);
			this.lIloscPrzyjeta.TabIndex = 10;
			this.lIloscPrzyjeta.Text = "0,000";
			this.lIloscPrzyjeta.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscMagWydan
			// 
			this.lWartoscMagWydan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscMagWydan.Location = new System.Drawing.Point(462, 7);
			this.lWartoscMagWydan.Name = "lWartoscMagWydan";
			this.lWartoscMagWydan.Size = new System.Drawing.Size(47, 16);
			this.lWartoscMagWydan.TabIndex = 9;
			this.lWartoscMagWydan.Text = "0,00";
			this.lWartoscMagWydan.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscWydan
			// 
			this.lWartoscWydan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscWydan.Location = new System.Drawing.Point(409, 7);
			this.lWartoscWydan.Name = "lWartoscWydan";
			this.lWartoscWydan.Size = new System.Drawing.Size(47, 16);
			this.lWartoscWydan.TabIndex = 8;
			this.lWartoscWydan.Text = "0,00";
			this.lWartoscWydan.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lIloscWydana
			// 
			this.lIloscWydana.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lIloscWydana.Location = new System.Drawing.Point(314, 7);
			this.lIloscWydana.Name = "lIloscWydana";
			this.lIloscWydana.Size = new System.Drawing.Size(47, 16);
			this.lIloscWydana.TabIndex = 7;
			this.lIloscWydana.Text = "0,000";
			this.lIloscWydana.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscMagKoncowa
			// 
			this.lWartoscMagKoncowa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscMagKoncowa.Location = new System.Drawing.Point(863, 7);
			this.lWartoscMagKoncowa.Name = "lWartoscMagKoncowa";
			this.lWartoscMagKoncowa.Size = new System.Drawing.Size(47, 16);
			this.lWartoscMagKoncowa.TabIndex = 6;
			this.lWartoscMagKoncowa.Text = "0,00";
			this.lWartoscMagKoncowa.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lStanKoncowy
			// 
			this.lStanKoncowy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lStanKoncowy.Location = new System.Drawing.Point(797, 7);
			this.lStanKoncowy.Name = "lStanKoncowy";
			this.lStanKoncowy.Size = new System.Drawing.Size(47, 16);
			this.lStanKoncowy.TabIndex = 5;
			this.lStanKoncowy.Text = "0,000";
			this.lStanKoncowy.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscMagSprzedazy
			// 
			this.lWartoscMagSprzedazy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscMagSprzedazy.Location = new System.Drawing.Point(743, 7);
			this.lWartoscMagSprzedazy.Name = "lWartoscMagSprzedazy";
			this.lWartoscMagSprzedazy.Size = new System.Drawing.Size(47, 16);
			this.lWartoscMagSprzedazy.TabIndex = 4;
			this.lWartoscMagSprzedazy.Text = "0,00";
			this.lWartoscMagSprzedazy.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscSprzedazy
			// 
			this.lWartoscSprzedazy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscSprzedazy.Location = new System.Drawing.Point(690, 7);
			this.lWartoscSprzedazy.Name = "lWartoscSprzedazy";
			this.lWartoscSprzedazy.Size = new System.Drawing.Size(47, 16);
			this.lWartoscSprzedazy.TabIndex = 3;
			this.lWartoscSprzedazy.Text = "0,00";
			this.lWartoscSprzedazy.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lIloscSprzedana
			// 
			this.lIloscSprzedana.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lIloscSprzedana.Location = new System.Drawing.Point(637, 7);
			this.lIloscSprzedana.Name = "lIloscSprzedana";
			this.lIloscSprzedana.Size = new System.Drawing.Size(47, 16);
			this.lIloscSprzedana.TabIndex = 2;
			this.lIloscSprzedana.Text = "0,000";
			this.lIloscSprzedana.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lWartoscMagPoczatkowa
			// 
			this.lWartoscMagPoczatkowa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lWartoscMagPoczatkowa.Location = new System.Drawing.Point(584, 7);
			this.lWartoscMagPoczatkowa.Name = "lWartoscMagPoczatkowa";
			this.lWartoscMagPoczatkowa.Size = new System.Drawing.Size(47, 16);
			this.lWartoscMagPoczatkowa.TabIndex = 1;
			this.lWartoscMagPoczatkowa.Text = "0,00";
			this.lWartoscMagPoczatkowa.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lStanPoczatkowy
			// 
			this.lStanPoczatkowy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lStanPoczatkowy.Location = new System.Drawing.Point(520, 7);
			this.lStanPoczatkowy.Name = "lStanPoczatkowy";
			this.lStanPoczatkowy.Size = new System.Drawing.Size(47, 16);
			this.lStanPoczatkowy.TabIndex = 0;
			this.lStanPoczatkowy.Text = "0,000";
			this.lStanPoczatkowy.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// mySaveFileDialog
			// 
			this.mySaveFileDialog.DefaultExt = "xlsx";
			this.mySaveFileDialog.Filter = "Excel files|*.xlsx";
			this.mySaveFileDialog.Title = "Wskaż lokalizację pliku do eksportu";
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1284, 661);
			this.Controls.Add(this.lWait);
			this.Controls.Add(this.myResultGrid);
			this.Controls.Add(this.panelRazem);
			this.Controls.Add(this.myToolStrip);
			this.Controls.Add(this.myMainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.myMainMenu;
			this.MinimumSize = new System.Drawing.Size(900, 360);
			this.Name = "frmMain";
			this.Text = "Ruch towarów";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMainFormClosed);
			this.Load += new System.EventHandler(this.FrmMainLoad);
			this.SizeChanged += new System.EventHandler(this.FrmMainSizeChanged);
			this.myMainMenu.ResumeLayout(false);
			this.myMainMenu.PerformLayout();
			this.myToolStrip.ResumeLayout(false);
			this.myToolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).EndInit();
			this.panelRazem.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Closing goes through FrmMainFormClosed, which saves window placement.
		/// </summary>
		private void MnZakonczClick(object sender, EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Runs once on startup: stops if there is no connection, reads the database's tax number
		/// and its latest document dates, enforces the tax-number list, then loads selectors and
		/// the grid using the same open connection.
		/// </summary>
		private void FrmMainLoad(object sender, EventArgs e)
		{
			SqlCommand cmd = null;
			RegistryKey CurrentUser;
			DateTime dtCheckDate = DateTime.Today;
			
			// Fixed cutoff date, parsed exactly with Polish culture. After it, only tax numbers
			// whose hash is in arrNIPsLock are accepted.
			DateTime dtAddDate = DateTime.ParseExact("2015-09-20", "yyyy-MM-dd", new CultureInfo("pl-PL", true));
			
			// MD5 hex digests of accepted tax numbers, taken over digits only and compared with
			// the value computed below.
			string[] arrNIPsLock = { 
				"e11170b8cbd2d74102651cb967fa28e5",
				"72a1672e7bddb00ae779a61aa9b6a0c0"
			};
          
          	string strFilterNIP = string.Empty;
          	string strPodmiotNIP = string.Empty;
          	
          	object objResult = null;
			Int32 nValue = 0;
			Int32 nDefaultMagId = -1;
			
			// Set by the constructor; without a working connection nothing else on this form can
			// run.
			if (!_connectionTest) {
				MessageBox.Show("Połączenie z bazą danych Subiekta GT nie powiodło się.", "Test połączenia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Close();
				return;
			}
			
			SqlConnection conn = null;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				
				// This connection lives only for the duration of Load and is closed in finally
				// after WczytajDane has used it.
				conn = new SqlConnection(_dbConfig.CreateConnectionString());
				conn.Open();
				
				using (cmd = new SqlCommand("", conn)) {
					// NIP subiekta
					cmd.CommandText = "SELECT adr_NIP FROM adr__Ewid "
						+ " WHERE (adr_TypAdresu = 8) AND (adr_IdObiektu = 1)";
					// Reads one NIP value. DBNull or an empty string leave strFilterNIP empty.
					objResult = cmd.ExecuteScalar();
					if (!Convert.IsDBNull(objResult) && objResult.ToString().Length > 0) {
						strFilterNIP = objResult.ToString();
					}
					
					// dtCheckDate ends as the latest of today, the newest document issue date and
					// the newest finance date. A database whose records run past today is
					// therefore judged by its own dates.
					DateTime dtMaxDokDataWyst = DateTime.Today;
					cmd.CommandText = "SELECT MAX(dok_DataWyst) FROM dok__Dokument";
					objResult = cmd.ExecuteScalar();
					if (!Convert.IsDBNull(objResult) && objResult.ToString().Length > 0) {
						dtMaxDokDataWyst = Convert.ToDateTime(objResult);
					}
					
					DateTime dtMaxNazfDataWyst = DateTime.Today;
					cmd.CommandText = "SELECT MAX(nzf_Data) FROM nz__Finanse";
					objResult = cmd.ExecuteScalar();
					if (!Convert.IsDBNull(objResult) && objResult.ToString().Length > 0) {
						dtMaxNazfDataWyst = Convert.ToDateTime(objResult);
					}
					
					if (DateTime.Compare(dtMaxDokDataWyst, dtCheckDate) > 0) {
						dtCheckDate = dtMaxDokDataWyst;
					}
					
					if (DateTime.Compare(dtMaxNazfDataWyst, dtCheckDate) > 0) {
						dtCheckDate = dtMaxNazfDataWyst;
					}
				}
				
				// Keeps only the digits, so 12-34 becomes 1234. The hash is then independent of
				// separators.
				for (Int32 iLoop = 0; iLoop < strFilterNIP.Length; iLoop++) {
					if (Char.IsDigit(strFilterNIP, iLoop)) {
						strPodmiotNIP += strFilterNIP[iLoop];
					}
				}
				
				// Empty input is not hashed and stays empty, so it never matches the list.
				if (strPodmiotNIP.Length > 0) {
					strPodmiotNIP = MD5(strPodmiotNIP);
				}
				
				// A tax number not on the list is accepted only while both today and the newest
				// stored date are on or before the cutoff. Otherwise a warning is shown and the
				// window closes.
				if (Array.FindIndex(arrNIPsLock, delegate (string A_strNIP) { return A_strNIP  == strPodmiotNIP; } ) == -1) {
					if (DateTime.Today.CompareTo(dtAddDate) > 0 || dtCheckDate.CompareTo(dtAddDate) > 0) { 
						MessageBox.Show(this, "Zestawienie nie jest przeznaczone do pracy z podmiotem o numerze NIP " 
						                + strFilterNIP + ".", 
						                "Niepoprawny numer NIP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.Close();
						return;
					}
				}
				
				
				// Called inside the try so that any load error also shows the message and closes
				// the window.
				WczytajDane(conn);
			} catch (Exception ex) {
				// Any exception during startup is shown and closes the window; finally still
				// closes and disposes the connection.
				MessageBox.Show(this, "Wystąpił błąd.\n" + ex.Message, "Błąd krytyczny", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
			} finally {
				if (conn != null) {
					if (conn.State == ConnectionState.Open) {
						conn.Close();
					}
					conn.Dispose();
				}
			}
		}
		
		// wczytanie słowników i widoku (po sprawdzeniu NIP)
		private void WczytajDane(SqlConnection conn)
		{
			// Fills the warehouse and group selectors, picks the defaults, builds an empty grid
			// with styles and sort, and restores the window placement. It must run on an open
			// connection and before any calculation, because the handlers and PobierzDane read the
			// combo items it creates.
			SqlCommand cmd = null;
			RegistryKey CurrentUser;
			object objResult = null;
			Int32 nValue = 0;
			Int32 nDefaultMagId = -1;
			
			// Set first so that the SelectedIndex assignments below do not run handler logic or
			// open dialogs.
			m_bProcessing = true;
			
			// wyszukanie wszystkich magazynów
			this.Cursor = Cursors.WaitCursor;
			// Shown and painted now because the queries below block the UI thread.
			lWait.Visible = true;
			this.Refresh();
			
			// Creates the rotation-rule table (group id, day count, colour) if it does not exist.
			// The IF NOT EXISTS guard lets this run on every start.
			using (cmd = new SqlCommand("", conn)) {
				// magazyny
				cmd.CommandText = "IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'dbo' AND  TABLE_NAME = 'ruch_RegulyRotacji') BEGIN";
				cmd.CommandText += " CREATE TABLE [dbo].[ruch_RegulyRotacji](";
				cmd.CommandText += " [rr_Id] [int] IDENTITY(1,1) NOT NULL, [rr_GrupaTowId] [int] NOT NULL, [rr_IloscDni] [int] NOT NULL, [rr_Kolor] [int] NOT NULL";
				cmd.CommandText += " CONSTRAINT [PK_ruch_RegulyRotacji] PRIMARY KEY CLUSTERED ( [rr_Id] ASC ) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
				cmd.CommandText += " ) ON [PRIMARY] END";
				// Must run before the readers below, as this command object is reused for them.
				cmd.ExecuteNonQuery();
				
				cmd.CommandText = "SELECT mag_Symbol, mag_Nazwa, mag_Id, mag_Glowny FROM sl_Magazyn ORDER BY mag_Symbol";
				// Each warehouse becomes a combo entry holding its id. The row flagged by
				// mag_Glowny supplies the default; if several are flagged, the last one read wins.
				SqlDataReader Reader = cmd.ExecuteReader();
				while (Reader.Read()) {
					if (Reader.GetBoolean(3)) {
						nDefaultMagId = Reader.GetInt32(2);
					}
					tcmbMagazyn.Items.Add(new ComboItem(String.Format("{0} - {1}", Reader.GetString(0), Reader.GetString(1)), Reader.GetInt32(2)));
				}
				// The reader has to be closed before the same command runs another query.
				Reader.Close();
				
				// Two entries follow the real warehouses. Value 0 opens the multi-select dialog,
				// and an empty value means all warehouses. TcmbMagazynSelectedIndexChanged relies
				// on exactly these two extras when it compares Items.Count - 2.
				tcmbMagazyn.Items.Add(new ComboItem("(wybrany magazyn)" , 0));
				tcmbMagazyn.Items.Add(new ComboItem("(nieokreślony)" , ""));
				
				cmd.CommandText = "SELECT grt_Nazwa, grt_Id FROM sl_GrupaTw ORDER BY grt_Nazwa";
				Reader = cmd.ExecuteReader();
				while (Reader.Read()) {
					tcmbGrupa.Items.Add(new ComboItem(Reader.GetString(0) , Reader.GetInt32(1)));
				}
				Reader.Close();
				
				// Group values other than ids: 0 matches items with no group (via
				// ISNULL(tw_IdGrupa, 0)), -2 opens the selection dialog, and -1 adds no group
				// filter.
				tcmbGrupa.Items.Add(new ComboItem("(brak)" , 0));
				tcmbGrupa.Items.Add(new ComboItem("(wybrane)" , -2));
				tcmbGrupa.Items.Add(new ComboItem("(dowolna)" , -1));
			}
			
			// Selects the default warehouse by comparing values as strings. The handler is
			// suppressed by m_bProcessing, so the list is set directly here. If no warehouse is
			// flagged, -1 matches nothing and the list stays empty, which means all warehouses.
			for (Int32 iLoop = 0; iLoop < tcmbMagazyn.Items.Count; iLoop++) {
				if (((ComboItem) tcmbMagazyn.Items[iLoop]).Value.ToString() == nDefaultMagId.ToString()) {
					_listaMagazynow = nDefaultMagId.ToString();
					tcmbMagazyn.SelectedIndex = iLoop;
					break;
				}
			}
			
			// Defaults: period index 0 matches the initial today-to-today fields, the last group
			// entry is "(dowolna)" (-1), and kind 0 is "Towary".
			m_bLoadForm = true;
			tcmbOkres.SelectedIndex = 0;
			tcmbGrupa.SelectedIndex = tcmbGrupa.Items.Count - 1;
			tcmbRodzaj.SelectedIndex = 0;
			m_bLoadForm = false;
			
			// ustawienie komunikatu
			SetLabelValue();
			
			// The grid starts empty, so Calculate is enabled straight away.
			tcmdCalculate.Enabled = mnCalculate.Enabled = true;
			
			// testowy widok
			myResultGrid.DataSource = GetStructure();

			// DataSource has to be set first: Filtruj sets the RowFilter and zeroes the totals,
			// and FormatujSiatke reads the table's column indexes and name from gv.dataView.
			Filtruj();
			
			// formatowanie widoku
			FormatujSiatke(myResultGrid);
			
			// Focuses the grid rather than a toolbar combo.
			this.ActiveControl = myResultGrid;
			myResultGrid.Focus();
			
			// inicjalizacja widoku kolumn
			myResultGrid.SortChanged += new EventHandler(this.SortChanged);
			
			// Applies the default ordering from the first sort item (item symbol) so that grid and
			// menu checks agree.
			SortList(mnUporzadkuj.DropDownItems[0], null);
			
			// From here on, user changes to the combos run their handlers.
			m_bProcessing = false;
			// zakonczenie sortowania
			this.Cursor = Cursors.Default;
			lWait.Visible = false;
			this.Refresh();
			
			// zmiana pozycjonowania
			FrmMainSizeChanged(null, null);
			
			// odczyt z rejestru
			CurrentUser = Registry.CurrentUser.CreateSubKey(DataInterface.AppRegistryPath);
			
			// Placement comes from the current user's registry key written by WriteToRegistry.
			// "State" was stored as an int, which unboxes to FormWindowState.
			objResult = CurrentUser.GetValue("State", FormWindowState.Normal);
			if ((FormWindowState) objResult == FormWindowState.Maximized) {
				this.WindowState = FormWindowState.Maximized;
			} else {
				// Missing values default to centring on the primary screen at 1300 by 700. Values
				// that don't parse leave the current property unchanged.
				objResult = CurrentUser.GetValue("X", (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2);
				if (Int32.TryParse(objResult.ToString(), out nValue)) {
					this.Left = nValue;
				}
				
				objResult = CurrentUser.GetValue("Y", (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
				if (Int32.TryParse(objResult.ToString(), out nValue)) {
					this.Top = nValue;
				}
				
				objResult = CurrentUser.GetValue("Width", 1300);
				if (Int32.TryParse(objResult.ToString(), out nValue)) {
					this.Width = nValue;
				}
				
				objResult = CurrentUser.GetValue("Height", 700);
				if (Int32.TryParse(objResult.ToString(), out nValue)) {
					this.Height = nValue;
				}
			}
		}
		
		/// <summary>
		/// Centres the wait label over the grid and lines the footer totals up with the grid
		/// columns again; it is also called directly with nulls after loading.
		/// </summary>
		private void FrmMainSizeChanged(object sender, EventArgs e)
		{
			lWait.Top = myResultGrid.Top + (myResultGrid.Height - lWait.Height) / 2;
			lWait.Left = myResultGrid.Left + (myResultGrid.Width - lWait.Width) / 2;
			SetControlPositionAndWidth(null, null);
		}

		/// <summary>
		/// Releases the kept filter dialog and saves placement and row height.
		/// </summary>
		private void FrmMainFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (m_Filter != null) {
				m_Filter.Close();
				m_Filter.Dispose();
				m_Filter = null;
			}
			
			WriteToRegistry();
		}
		
		/// <summary>
		/// Drops the filter dialog along with its entered criteria, so Filtruj falls back to the
		/// base condition, then recomputes totals over all rows.
		/// </summary>
		private void MnDeleteFilterClick(object sender, EventArgs e)
		{
			mnFilter.Checked = false;
			mnDeleteFilter.Checked = true;
			
			tbFilter.Checked = false;
			tbDeleteFilter.Checked = true;
			
			if (m_Filter != null) {
				m_Filter.Close();
				m_Filter.Dispose();
				m_Filter = null;
			}
			
			Filtruj();
		}
		
		/// <summary>
		/// The dialog is created once and reused so its fields keep earlier criteria. The filter is
		/// reapplied only on OK; the check marks switch to "filter on" before the dialog opens.
		/// </summary>
		private void MnFilterClick(object sender, EventArgs e)
		{
			mnFilter.Checked = true;
			mnDeleteFilter.Checked = false;
			
			tbFilter.Checked = true;
			tbDeleteFilter.Checked = false;
			
			if (m_Filter == null) {
				m_Filter = new frmFilter();
			}
			
			m_Filter.ShowDialog(this);
			
			if (m_Filter.DialogResult == DialogResult.OK) {
				Filtruj();
			}
		}
		
		/// <summary>
		/// Turns the chosen period option into m_dtDateFrom and m_dtDateTo and updates the label.
		/// Data is not recalculated until Calculate is pressed.
		/// </summary>
		private void TcmbOkresSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bLoadForm) { return; }
			if (m_bProcessing) { return; }
			
			IFormatProvider theCultureInfo = new CultureInfo("pl-PL", true);
			frmOkres frmOkres;
			
			Int32 nComboBoxIndex = tcmbOkres.ComboBox.SelectedIndex;
			switch (nComboBoxIndex) {
				case 0:
					// bieżący dzień
					m_dtDateFrom = DateTime.Today;
					m_dtDateTo = DateTime.Today;
					break;
				case 1:
					// bieżący tydzień
					m_dtDateFrom = DateTime.Today.AddDays(-1 * Convert.ToInt32(DateTime.Today.DayOfWeek));
					m_dtDateTo = DateTime.Today.AddDays(6 - Convert.ToInt32(DateTime.Today.DayOfWeek));
					break;
				case 2:
					// bieżący miesiąc
					m_dtDateFrom = DateTime.Today.AddDays(-1 * DateTime.Today.Day + 1);
					m_dtDateTo = DateTime.Today.AddDays(System.DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) - DateTime.Today.Day);
					break;
				case 3:
					// bieżący kwartał
					switch (DateTime.Today.Month) {
						case 1:
						case 2:
						case 3:
							m_dtDateFrom = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-01-01", "yyyy-MM-dd", theCultureInfo);
							m_dtDateTo = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-03-31", "yyyy-MM-dd", theCultureInfo);
							break;
						case 4:
						case 5:
						case 6:
							m_dtDateFrom = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-04-01", "yyyy-MM-dd", theCultureInfo);
							m_dtDateTo = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-06-30", "yyyy-MM-dd", theCultureInfo);
							break;
						case 7:
						case 8:
						case 9:
							m_dtDateFrom = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-07-01", "yyyy-MM-dd", theCultureInfo);
							m_dtDateTo = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-09-30", "yyyy-MM-dd", theCultureInfo);
							break;
						case 10:
						case 11:
						case 12:
							m_dtDateFrom = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-10-01", "yyyy-MM-dd", theCultureInfo);
							m_dtDateTo = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-12-31", "yyyy-MM-dd", theCultureInfo);
							break;
					}
					break;
				case 4:
					// bieżący rok
					m_dtDateFrom = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-01-01", "yyyy-MM-dd", theCultureInfo);
					m_dtDateTo = DateTime.ParseExact(DateTime.Today.Year.ToString() + "-12-31", "yyyy-MM-dd", theCultureInfo);
					break;
				case 5:
					// ostatnie 7 dni
					m_dtDateFrom = DateTime.Today.AddDays(-7);
					m_dtDateTo = DateTime.Today;
					break;
				case 6:
					// ostatnie 30 dni
					m_dtDateFrom = DateTime.Today.AddDays(-30);
					m_dtDateTo = DateTime.Today;
					break;
				case 7:
					// dowolny miesiąc
					frmOkres = new frmOkres(true, m_dtDateFrom, m_dtDateTo);
					// ustalenie wybranego okresu
					if (frmOkres.ShowDialog(this) == DialogResult.OK) {
						m_dtDateFrom = frmOkres.GetDateFrom();
						m_dtDateTo = frmOkres.GetDateTo();
					} else {
						// On cancel the previous option is reselected under m_bLoadForm, so the
						// handler does not run again and the dates stay as they were.
						m_bLoadForm = true;
						tcmbOkres.ComboBox.SelectedIndex = _dateLastSelected;
						m_bLoadForm = false;
						return;
					}
					break;
				case 8:
					// dowolny okres
					frmOkres = new frmOkres(false, m_dtDateFrom, m_dtDateTo);
					// ustalenie wybranego okresu
					if (frmOkres.ShowDialog(this) == DialogResult.OK) {
						m_dtDateFrom = frmOkres.GetDateFrom();
						m_dtDateTo = frmOkres.GetDateTo();
					} else {
						m_bLoadForm = true;
						tcmbOkres.ComboBox.SelectedIndex = _dateLastSelected;
						m_bLoadForm = false;
						return;
					}
					break;
			}
			
			// Stored only after a range has been accepted, so a later cancel can return to it.
			_dateLastSelected = tcmbOkres.ComboBox.SelectedIndex;
			
			SetLabelValue();
			
			tcmdCalculate.Enabled = mnCalculate.Enabled = true;
		}
		
		/// <summary>
		/// Turns the warehouse entry into _listaMagazynow. The "(wybrany magazyn)" entry (value 0)
		/// opens a multi-select dialog whose result may be redirected to an existing entry.
		/// </summary>
		private void TcmbMagazynSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bLoadForm) { return; }
			if (m_bProcessing) { return; }

			lMagazyn.Text = string.Empty;
			string lista = ((ComboItem) tcmbMagazyn.SelectedItem).Value.ToString();
			if (lista == "0") {
				using (frmMagazyny frmMag = new frmMagazyny(_dbConfig)) {
					if (frmMag.ShowDialog(this) == DialogResult.OK) {
						// A single chosen warehouse reselects its own combo entry. That re-enters
						// this handler, which stores the id, so this call returns without touching
						// the fields.
						if (frmMag.ListaMagazynow.Split(',').Length == 1) {
							for (Int32 iLoop = 0; iLoop < tcmbMagazyn.Items.Count; iLoop++) {
								if (((ComboItem) tcmbMagazyn.Items[iLoop]).Value.ToString() == frmMag.ListaMagazynow) {
									tcmbMagazyn.SelectedIndex = iLoop;
									break;
								}
							}
							return;
						} else if (frmMag.ListaMagazynow.Split(',').Length == tcmbMagazyn.Items.Count - 2) {
							for (Int32 iLoop = 0; iLoop < tcmbMagazyn.Items.Count; iLoop++) {
								if (string.IsNullOrEmpty(((ComboItem) tcmbMagazyn.Items[iLoop]).Value.ToString())) {
									tcmbMagazyn.SelectedIndex = iLoop;
									break;
								}
							}
							return;
						} else {
							// Any other subset stays on the "(wybrany magazyn)" entry, with the
							// chosen symbols shown next to it and the id list used as is.
							lMagazyn.Text = frmMag.SymboleMagazynow;
							lista = frmMag.ListaMagazynow;
						}
					} else {
						// Cancel restores the previous entry silently and leaves _listaMagazynow
						// unchanged.
						m_bLoadForm = true;
						tcmbMagazyn.SelectedIndex = _magLastSelected;
						m_bLoadForm = false;
						return;
					}
				}
			}
			
			// Single warehouses and the empty "all" value are stored directly here as well.
			_listaMagazynow = lista;
			_magLastSelected = tcmbMagazyn.SelectedIndex;
			
			tcmdCalculate.Enabled = mnCalculate.Enabled = true;
		}
		
		/// <summary>
		/// Clears any earlier multi-group choice. Only the "(wybrane)" entry (-2) opens frmGrupy
		/// and shows a count label; other entries are used by value in PobierzDane.
		/// </summary>
		private void TcmbGrupaSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bLoadForm) { return; }
			if (m_bProcessing) { return; }
			
			Int32 IloscWybranych = 0;
			
			m_strWybraneGrupy = string.Empty;
			m_strWybraneGrupyNazwy = string.Empty;
			
			lGrupa.Text = "";

			// The combo value is reused as a count once the dialog has closed; cancelling leaves
			// 0, so the label reads "0 grup" and PobierzDane returns an empty result.
			Int32.TryParse(((ComboItem) tcmbGrupa.Items[tcmbGrupa.SelectedIndex]).Value.ToString(), out IloscWybranych);
			
			if (IloscWybranych == -2) {
				IloscWybranych = 0;
				
				using (frmGrupy frmG = new frmGrupy(_dbConfig, false)) {
					if (frmG.ShowDialog(this) == DialogResult.OK) {
						m_strWybraneGrupy = frmG.Wybrane;
						m_strWybraneGrupyNazwy = frmG.WybraneNazwy;
						IloscWybranych = frmG.IloscWybranych;
					}
				}
				
				lGrupa.Text = IloscWybranych.ToString();
				
				// Polish plural endings: 1 gives "grupa", 2 to 4 give "grupy", and every other
				// count, 0 included, gives "grup".
				switch(IloscWybranych) {
					case 1:
						lGrupa.Text += " grupa";
						break;
					case 2:
					case 3:
					case 4:
						lGrupa.Text += " grupy";
						break;
					default:
						lGrupa.Text += " grup";
						break;
				}
			}
			
			tcmdCalculate.Enabled = mnCalculate.Enabled = true;
		}
		
		/// <summary>
		/// A new kind only takes effect on the next calculation, so this handler just re-enables
		/// Calculate.
		/// </summary>
		private void TcmbRodzajSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bLoadForm) { return; }
			if (m_bProcessing) { return; }
			
			tcmdCalculate.Enabled = mnCalculate.Enabled = true;
		}
		
		/// <summary>
		/// Copies the filtered, sorted rows as tab-separated text. Columns switched off in the
		/// parameters and the three technical columns are excluded; columns appear in DataTable
		/// order, not grid order.
		/// </summary>
		private void MnKopiujClick(object sender, EventArgs e)
		{
			Parameters _p = new Parameters(null);
			_p.Read();
			
			List<string> _hidden = new List<string>();
			if (!_p.ColNazwaTowaru) 						{ _hidden.Add("w_Nazwa"); }
			if (!_p.ColGrupaTowarow) 							{ _hidden.Add("w_Grupa"); }
			if (!_p.ColStanPoczatkowy) 			 				{ _hidden.Add("w_StanPoczatkowy"); }
			if (!_p.ColWartoscMagPoczatkowa) 					{ _hidden.Add("w_WartoscMagPoczatkowa"); }
			if (!_p.ColIloscPrzyjeta) 							{ _hidden.Add("w_IloscPrzyjeta"); }
			if (!_p.ColWartoscPrzyjec) 							{ _hidden.Add("w_WartoscPrzyjec"); }
			if (!_p.ColWartoscMagPrzyjec) 						{ _hidden.Add("w_WartoscMagPrzyjec"); }
			if (!_p.ColIloscKupiona)							{ _hidden.Add("w_IloscKupiona"); }
			if (!_p.ColWartoscZakupow)							{ _hidden.Add("w_WartoscZakupow"); }
			if (!_p.ColWartoscMagZakupow)						{ _hidden.Add("w_WartoscMagZakupow"); }
			if (!_p.ColIloscWydana) 							{ _hidden.Add("w_IloscWydana"); }
			if (!_p.ColWartoscWydan) 							{ _hidden.Add("w_WartoscWydan"); }
			if (!_p.ColWartoscMagWydan) 						{ _hidden.Add("w_WartoscMagWydan"); }
			if (!_p.ColIloscSprzedana) 							{ _hidden.Add("w_IloscSprzedana"); }
			if (!_p.ColWartoscSprzedazy) 						{ _hidden.Add("w_WartoscSprzedazy"); }
			if (!_p.ColWartoscMagSprzedazy) 					{ _hidden.Add("w_WartoscMagSprzedazy"); }
			if (!_p.ColStanKoncowy) 							{ _hidden.Add("w_StanKoncowy"); }
			if (!_p.ColWartoscMagKoncowa) 						{ _hidden.Add("w_WartoscMagKoncowa"); }
			if (!_p.ColIloscPrzyjecWew)							{ _hidden.Add("w_IloscPrzyjecWew"); }
			if (!_p.ColIloscWydanWew)							{ _hidden.Add("w_IloscWydanWew"); }
			if (!_p.ColSuma_K_N)								{ _hidden.Add("w_Suma_K_N"); }
			_hidden.Add("w_Id");
			_hidden.Add("w_IdGrupy");
			_hidden.Add("w_Format");
			
			// The true argument keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject(TableToString(myResultGrid, _hidden.ToArray()), true);
		}
		
		/// <summary>
		/// Recalculates the report on the UI thread. The new DataView has no filter or sort, so
		/// Filtruj and MakeSort reapply the current ones and refresh the totals.
		/// </summary>
		private void MnCalculateClick(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			m_bProcessing = true;
			lWait.Visible = true;
			this.Refresh();
			
			myResultGrid.DataSource = PobierzDane();
			Filtruj();
			myResultGrid.MakeSort();
			
			m_bProcessing = false;
			
			lWait.Visible = false;
			this.Refresh();
			this.Cursor = Cursors.Default;
			
			// Stays disabled until a selection or parameter change re-enables it.
			tcmdCalculate.Enabled = mnCalculate.Enabled = false;
		}

		/// <summary>
		/// The footer labels follow horizontal scrolling because GetColumnPosition subtracts the
		/// scrollbar value.
		/// </summary>
		private void MyResultGridScroll(object sender, EventArgs e)
		{
			SetControlPositionAndWidth(null, null);
		}
		
		/// <summary>
		/// After confirmed parameter changes, the column set may differ, so the grid gets an empty
		/// structure, new styles and new footer positions. The user has to recalculate.
		/// </summary>
		private void MnParametersClick(object sender, EventArgs e)
		{
			using (frmParameters frm = new frmParameters(_dbConfig)) {

				if (frm.ShowDialog(this) == DialogResult.OK) { 
					myResultGrid.DataSource = GetStructure();
					Filtruj();
					FormatujSiatke(myResultGrid);
					SetControlPositionAndWidth(null, null);
				
					tcmdCalculate.Enabled = true;
				}
			}
		}
		
		private void MnExportXLSXClick(object sender, EventArgs e)
		{
			ExportToXLSX();
		}
		
		/// <summary>
		/// Saves window state unless minimized, with position and size only in the normal state.
		/// Row height is always saved. FrmMainLoad and FormatujSiatke read these values back.
		/// </summary>
		private void WriteToRegistry()
		{
			RegistryKey CurrentUser = null;
			string AppRegKey = DataInterface.AppRegistryPath;
			
			if (this.WindowState != FormWindowState.Minimized) {
				CurrentUser = Registry.CurrentUser.OpenSubKey(AppRegKey, true);
				if (CurrentUser == null) {
					CurrentUser = Registry.CurrentUser.CreateSubKey(AppRegKey);
				}
				
				if (CurrentUser != null) {
					CurrentUser.SetValue("State", (int) this.WindowState);
					
					if (this.WindowState == FormWindowState.Normal) {
						CurrentUser.SetValue("X", this.Left);
						CurrentUser.SetValue("Y", this.Top);
						CurrentUser.SetValue("Width", this.Width);
						CurrentUser.SetValue("Height", this.Height);
					}
					CurrentUser.Close();
				}
			}
			
			CurrentUser = Registry.CurrentUser.OpenSubKey(AppRegKey, true);
			if (CurrentUser == null) {
				CurrentUser = Registry.CurrentUser.CreateSubKey(AppRegKey);
			}
			
			if (CurrentUser != null) {
				CurrentUser.SetValue("RowHeight", myResultGrid.RowHeight);
				CurrentUser.Close();
			}
		}

		/// <summary>
		/// Adds up the widths of the styled columns before the named one. If the name is not found,
		/// x is the total width and the width is 0; the height is always 0.
		/// </summary>
		private Rectangle GetColumnBounds(string name)
		{
			int xCoord = 0;
			int columnWidth = 0;

			foreach(DataGridColumnStyle c in myResultGrid.TableStyles[0].GridColumnStyles) {
				if(c.MappingName == name) {
					columnWidth = c.Width;
					break;
				} else {
					xCoord += c.Width; 
				}
			}
			return new Rectangle(xCoord,0,columnWidth,0);
		}
		
		//Metoda uporządkowująca listę
		private void SortList(object sender, EventArgs arg) 
		{
			// Direction items only flip SortAscent. Column items map their caption to a column
			// index. MakeSort then re-sorts in both cases.
			if (sender.Equals(mnRosnaco)) {
				mnRosnaco.Checked = true;
				mnMalejaco.Checked = false;
				myResultGrid.SortAscent = true;
			} else if (sender.Equals(mnMalejaco)) {
				mnRosnaco.Checked = false;
				mnMalejaco.Checked = true;
				myResultGrid.SortAscent = false;
			} else {
				int nCount = 0;
				int nSortedColumn = 0;
				string strCaption = ((ToolStripMenuItem) sender).Text;
				
				// Removes the three-character prefix, so "&2 Nazwa towaru" becomes "Nazwa towaru",
				// to match a column's HeaderText.
				strCaption = strCaption.Substring(3, strCaption.Length - 3).Trim();
				
				foreach(DataGridColumnStyle c in myResultGrid.TableStyles[0].GridColumnStyles) {
					// The arrow column has an empty header and sits at index 0, so counting only
					// headed columns from 1 gives the grid index. With the name column shown,
					// "Nazwa towaru" is the second headed column, giving index 2. A caption whose
					// column is hidden leaves 0.
					if (c.HeaderText.Length != 0) {
						nCount += 1;
						
						if (c.HeaderText == strCaption) {
							((ToolStripMenuItem) sender).Checked = true;
							nSortedColumn = nCount;
						}
					}
				}
				
				myResultGrid.SortedColumn = nSortedColumn;
			}
			
			myResultGrid.MakeSort();
		}
		
		private void SortChanged(Object sender, EventArgs arg)
        {
		    // Zmiana wyboru na liście sortowania
            for (int iLoop = 0; iLoop < mnUporzadkuj.DropDownItems.Count; iLoop++) {
                // Checks the sort item whose stripped caption equals the sorted column's header
                // and unchecks the rest. This relies on every item under mnUporzadkuj being a
                // ToolStripMenuItem.
                if (((ToolStripMenuItem) mnUporzadkuj.DropDownItems[iLoop]).Text.Substring(3).Trim() == myResultGrid.TableStyles[0].GridColumnStyles[myResultGrid.SortedColumn].HeaderText) {
					((ToolStripMenuItem) mnUporzadkuj.DropDownItems[iLoop]).Checked = true;
				} else {
					((ToolStripMenuItem) mnUporzadkuj.DropDownItems[iLoop]).Checked = false;
				}
            }
			
            // Keeps the direction check marks in line with the grid's own sort direction.
            if (myResultGrid.SortAscent) {
                mnRosnaco.Checked = true;
                mnMalejaco.Checked = false;
            } else {
                mnRosnaco.Checked = false;
                mnMalejaco.Checked = true;
            }
        }
		
		/// <summary>
		/// Creates an empty table with the report's columns. PobierzDane fills rows by position (0
		/// to 24), so adding or moving a column here also means changing every arrValues index
		/// there. TableToString exports columns in this order.
		/// </summary>
		private DataView GetStructure()
		{
			DataView result = new DataView();
			result.Table = new DataTable("tabela");
			result.Table.Columns.Add(new DataColumn("w_Symbol", System.Type.GetType("System.String")));
			result.Table.Columns.Add(new DataColumn("w_Nazwa", System.Type.GetType("System.String")));
			result.Table.Columns.Add(new DataColumn("w_Grupa", System.Type.GetType("System.String")));
			result.Table.Columns.Add(new DataColumn("w_StanPoczatkowy", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscMagPoczatkowa", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_IloscPrzyjeta", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscPrzyjec", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscMagPrzyjec", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_IloscKupiona", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscZakupow", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscMagZakupow", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_IloscWydana", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscWydan", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscMagWydan", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_IloscSprzedana", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscSprzedazy", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscMagSprzedazy", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_StanKoncowy", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_WartoscMagKoncowa", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_Id", System.Type.GetType("System.Int32")));
			result.Table.Columns.Add(new DataColumn("w_IdGrupy", System.Type.GetType("System.Int32")));
			result.Table.Columns.Add(new DataColumn("w_IloscPrzyjecWew", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_IloscWydanWew", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_Suma_K_N", System.Type.GetType("System.Decimal")));
			result.Table.Columns.Add(new DataColumn("w_Format", System.Type.GetType("System.String")));
			return result;
		}

		/// <summary>
		/// Runs the report queries for the current selection and merges them into one row per item.
		/// Each aggregate query runs only when a visible column needs it; otherwise its values stay
		/// 0. Returns the filled view, or the rows added so far if an error was reported.
		/// </summary>
		private DataView PobierzDane()
		{
			SqlConnection conn = null;
			
			DataView fillDataView = GetStructure();
			
			try {
				conn = new SqlConnection(_dbConfig.CreateConnectionString());
				conn.Open();
				
				// This instance reads with the open connection; it provides the column switches
				// and the rotation rules used for colouring.
				Parameters _p = new Parameters(conn);
				_p.Read();
				
				int intGrupaTow = 0;
				int.TryParse(((ComboItem) tcmbGrupa.SelectedItem).Value.ToString(), out intGrupaTow);
				// A "(wybrane)" choice with no groups returns the empty structure without
				// querying.
				if (intGrupaTow == -2 && string.IsNullOrEmpty(m_strWybraneGrupy)) { return fillDataView; }
				
				// surowe towary bez przyjęć
				string strTowar = "SELECT tw_Symbol, tw_Nazwa, ISNULL(grt_Nazwa, '') AS grt_Nazwa, tw_Id, ISNULL(tw_IdGrupa, 0) AS tw_IdGrupa FROM tw__Towar LEFT JOIN sl_GrupaTw ON tw__Towar.tw_IdGrupa = sl_GrupaTw.grt_Id";
				// The item list drives the rows, so items with no movement still appear with
				// zeros.
				strTowar += " WHERE tw_Id > 0";
				// grupa towarowa
				if (intGrupaTow > -1) {
					// Group -1 adds no condition, 0 matches items with no group, and a positive id
					// matches that group.
					strTowar += string.Format(" AND ISNULL(tw_IdGrupa, 0) = {0}", intGrupaTow);
				} else if (intGrupaTow == -2) {
					strTowar += string.Format(" AND ISNULL(tw_IdGrupa, 0) IN ({0})", m_strWybraneGrupy);
				}
				
				// Combo order gives the kind filter: index 0 uses tw_Rodzaj 1, index 1 uses 8, and
				// index 2 uses both.
				switch(tcmbRodzaj.SelectedIndex) {
					case 0:
						strTowar += " AND (tw_Rodzaj = 1)";
						break;
					case 1:
						strTowar += " AND (tw_Rodzaj = 8)";
						break;
					case 2:
						strTowar += " AND (tw_Rodzaj IN (1,8))";
						break;
				}
				DataView dvTowary = DataInterface.GetDataView(conn, strTowar);
				// Lets the window repaint between long queries.
				Application.DoEvents();
				
				DataView viewP_Magruch = null;
				DataView viewR_Magruch = null;
				DataView viewS_PozycjePlus = null;
				DataView viewW_PozycjePlus = null;
				DataView viewO_PozycjePlus = null;
				DataView viewO_PozycjeMinus = null;
				
				// z odwołaniem
				strTowar = "SELECT P.mr_TowId, ISNULL(SUM(ISNULL(P.mr_Ilosc, 0)) - SUM(ISNULL(R.w_Ilosc, 0)), 0) AS w_Ilosc, ISNULL(SUM(ISNULL(mr_Ilosc * mw_Cena, 0)) - SUM(ISNULL(R.w_Wartosc, 0)), 0) AS w_Wartosc FROM dok_magruch AS P";
				strTowar += " LEFT JOIN (SELECT mr_DoId, mr_TowId, SUM(mr_Ilosc) AS w_Ilosc, SUM(mr_Ilosc * mw_Cena) AS w_Wartosc FROM dok_magruch INNER JOIN dok_MagWart ON mr_SeriaId = dok_MagWart.mw_SeriaId";
				// 1. Dokumenty posiadające odwołania wystawione przed początkiem okresu - przywracane są do stanu na koniec okresu
				strTowar += " WHERE mr_DoId IS NOT NULL AND (mr_Data <= '{0}') GROUP BY mr_DoId, mr_TowId) AS R ON P.mr_Id = R.mr_DoId AND P.mr_TowId = R.mr_TowId";
				strTowar += " INNER JOIN dok_MagWart ON P.mr_SeriaId = dok_MagWart.mw_SeriaId";
				// The tw__Towar join is needed whenever the group or kind conditions below
				// reference tw_ columns.
				if ((intGrupaTow > -1) || (intGrupaTow == -2) || (tcmbRodzaj.SelectedIndex >= 0)) {
					strTowar += " INNER JOIN tw__Towar ON P.mr_TowId = tw__Towar.tw_Id";
				}
				// 2.1. Dokumenty wystawione w okresie - przyjęcie lub cofnięcie
				strTowar += " WHERE (mr_Data <= '{0}')";
				// grupa towarowa
				if (intGrupaTow > -1) {
					strTowar += string.Format(" AND (ISNULL(tw_IdGrupa, 0) = {0})", intGrupaTow);
				} else if (intGrupaTow == -2) {
					strTowar += string.Format(" AND (ISNULL(tw_IdGrupa, 0) IN ({0}))", m_strWybraneGrupy);
				}
				// wybrany magazyn
				if (string.IsNullOrEmpty(_listaMagazynow)) {
					// No list means every movement that has a warehouse counts.
					strTowar += " AND (mr_MagId IS NOT NULL)";
				} else {
					strTowar += string.Format(" AND (mr_MagId IN ({0}))", _listaMagazynow);
				}
				
				switch(tcmbRodzaj.SelectedIndex) {
					case 0:
						strTowar += " AND (tw_Rodzaj = 1)";
						break;
					case 1:
						strTowar += " AND (tw_Rodzaj = 8)";
						break;
					case 2:
						strTowar += " AND (tw_Rodzaj IN (1,8))";
						break;
				}
				
				strTowar += " GROUP BY P.mr_TowId";
				// The same text is formatted twice: opening stock at the day before m_dtDateFrom,
				// closing stock at m_dtDateTo. A period starting on day D therefore opens with
				// stock at the end of D-1.
				if (_p.ColStanPoczatkowy || _p.ColWartoscMagPoczatkowa) {
					viewP_Magruch = DataInterface.GetDataView(conn, 
                          String.Format(strTowar, m_dtDateFrom.AddDays(-1).ToString("yyyy-MM-dd")));
					Application.DoEvents();
				}
				
				if (_p.ColStanKoncowy || _p.ColWartoscMagKoncowa) {
					viewR_Magruch = DataInterface.GetDataView(conn, 
                          String.Format(strTowar, m_dtDateTo.ToString("yyyy-MM-dd")));
					Application.DoEvents();
				}
				
				// Signed position totals (ob_Znak times quantity or value), joined through the
				// warehouse document M to its parent document H. Date and warehouse filters apply
				// to H, and the latest H issue date feeds the ageing calculation.
				strTowar = "SELECT ob_TowId, SUM(ob_Znak * ob_IloscMag) AS w_Ilosc, SUM(ob_Znak * ob_WartNetto) AS w_Wartosc, SUM(ob_Znak * ob_WartMag) AS w_WartoscMag, MAX(H.dok_DataWyst) AS w_DataWyst FROM dok_Pozycja";
				strTowar += " INNER JOIN dok__Dokument M ON dok_Pozycja.ob_DokMagId = M.dok_Id";
				strTowar += " INNER JOIN dok__Dokument H ON M.dok_DoDokId = H.dok_Id";
				if ((intGrupaTow > -1) || (intGrupaTow == -2) || (tcmbRodzaj.SelectedIndex >= 0)) {
					strTowar += " INNER JOIN tw__Towar ON ob_TowId = tw__Towar.tw_Id";
				}
				strTowar += string.Format(" WHERE (H.dok_DataWyst >= '{0}') AND (H.dok_DataWyst <= '{1}')", m_dtDateFrom.ToString("yyyy-MM-dd"), m_dtDateTo.ToString("yyyy-MM-dd"));
				// grupa towarowa
				if (intGrupaTow > -1) {
					strTowar += string.Format(" AND (ISNULL(tw_IdGrupa, 0) = {0})", intGrupaTow);
				} else if (intGrupaTow == -2) {
					strTowar += string.Format(" AND (ISNULL(tw_IdGrupa, 0) IN ({0}))", m_strWybraneGrupy);
				}
				if (!string.IsNullOrEmpty(_listaMagazynow)) {
					strTowar += string.Format(" AND (H.dok_MagId IN ({0}))", _listaMagazynow);
				}
				// The dates are already inserted, so {0} is the only marker left; it later
				// receives the document-type condition.
				strTowar += " AND ({0})";
				
				switch(tcmbRodzaj.SelectedIndex) {
					case 0:
						strTowar += " AND (tw_Rodzaj = 1)";
						break;
					case 1:
						strTowar += " AND (tw_Rodzaj = 8)";
						break;
					case 2:
						strTowar += " AND (tw_Rodzaj IN (1,8))";
						break;
				}
				
				strTowar += " GROUP BY ob_TowId";
				// Sales use the document types listed in the condition text.
				if (_p.ColIloscSprzedana || _p.ColWartoscSprzedazy || _p.ColWartoscMagSprzedazy) {
					viewS_PozycjePlus = DataInterface.GetDataView(conn, 
                          String.Format(strTowar,
						   "H.dok_Typ IN (4, 6, 21, 14) OR (H.dok_Typ = 2 AND H.dok_Podtyp <> 1)"));
					Application.DoEvents();
				}
				
				// zakupy
				if (_p.ColIloscKupiona || _p.ColWartoscZakupow || _p.ColWartoscMagZakupow) {
					// Purchases reuse the same query with a different type condition.
					viewW_PozycjePlus = DataInterface.GetDataView(conn, 
                          String.Format(strTowar, "H.dok_Typ IN (1,3,5)"));
					Application.DoEvents();
				}

				// Warehouse documents with no parent (dok_DoDokId IS NULL), grouped by item and
				// document type so the loop below can single out the internal-transfer types.
				strTowar = "SELECT ob_TowId, dok_Typ, SUM(ob_Znak * ob_IloscMag) AS w_Ilosc, SUM(ob_Znak * ob_WartNetto) AS w_Wartosc, SUM(ob_Znak * ob_WartMag) AS w_WartoscMag, MAX(M.dok_DataWyst) AS w_DataWyst FROM dok_Pozycja";
				strTowar += " INNER JOIN dok__Dokument M ON dok_Pozycja.ob_DokMagId = M.dok_Id";
				if ((intGrupaTow > -1) || (intGrupaTow == -2) || (tcmbRodzaj.SelectedIndex >= 0)) {
					strTowar += " INNER JOIN tw__Towar ON ob_TowId = tw__Towar.tw_Id";
				}
				strTowar += string.Format(" WHERE (M.dok_DataWyst >= '{0}') AND (M.dok_DataWyst <= '{1}')", m_dtDateFrom.ToString("yyyy-MM-dd"), m_dtDateTo.ToString("yyyy-MM-dd"));
				// grupa towarowa
				if (intGrupaTow > -1) {
					strTowar += string.Format(" AND (ISNULL(tw_IdGrupa, 0) = {0})", intGrupaTow);
				} else if (intGrupaTow == -2) {
					strTowar += string.Format(" AND (ISNULL(tw_IdGrupa, 0) IN ({0}))", m_strWybraneGrupy);
				}
				strTowar += " AND (M.dok_DoDokId IS NULL)";
				if (!string.IsNullOrEmpty(_listaMagazynow)) {
					strTowar += string.Format(" AND (M.dok_MagId IN ({0}))", _listaMagazynow);
				}
				strTowar += " AND (M.dok_Typ IN ({0}))";
				
				switch(tcmbRodzaj.SelectedIndex) {
					case 0:
						strTowar += " AND (tw_Rodzaj = 1)";
						break;
					case 1:
						strTowar += " AND (tw_Rodzaj = 8)";
						break;
					case 2:
						strTowar += " AND (tw_Rodzaj IN (1,8))";
						break;
				}
				
				strTowar += " GROUP BY ob_TowId, dok_Typ";
				if (_p.ColIloscWydana || _p.ColWartoscWydan || _p.ColWartoscMagWydan || 
                    _p.ColIloscWydanWew) {
					// Outflow types. Type 13 is the one the loop counts as internal when that
					// column is on.
					viewO_PozycjePlus = DataInterface.GetDataView(conn, 
                          String.Format(strTowar, "11,13,36"));
					Application.DoEvents();
				}
				
				if (_p.ColIloscPrzyjeta || _p.ColWartoscPrzyjec || _p.ColWartoscMagPrzyjec || 
                    _p.ColIloscPrzyjecWew) {
					// Inflow types. Type 12 is the one the loop counts as internal when that
					// column is on.
					viewO_PozycjeMinus = DataInterface.GetDataView(conn, 
                          String.Format(strTowar, "10,12,35"));
					Application.DoEvents();
				}
				
				object[] arrValues;
				
				fillDataView.Table.Clear();
				// Turns off notifications and index upkeep while the rows are added; EndLoadData
				// turns them back on.
				fillDataView.Table.BeginLoadData();
				
				// Each lookup below sets a RowFilter on the aggregate view for this item id. A
				// view grouped by item holds at most one row, so row 0 is the result.
				for (Int32 nIdx = 0; nIdx < dvTowary.Count; nIdx++) {
					DateTime dtDataWyst = DateTime.MinValue;				// data wystawienia ostatniego dokumentu do którego używana była pozycja
					
					arrValues = new object[fillDataView.Table.Columns.Count];
					arrValues[0] = dvTowary[nIdx]["tw_Symbol"];
					arrValues[1] = dvTowary[nIdx]["tw_Nazwa"];
					arrValues[2] = dvTowary[nIdx]["grt_Nazwa"];
					arrValues[3] = 0;		// stan początkowy
					arrValues[4] = 0;		// wartość magazynowa początkowa
					if (viewP_Magruch != null) {
						viewP_Magruch.RowFilter = String.Format("mr_TowId = {0}", dvTowary[nIdx]["tw_Id"]);
						if (viewP_Magruch.Count > 0) {
							arrValues[3] = viewP_Magruch[0]["w_Ilosc"];
							arrValues[4] = viewP_Magruch[0]["w_Wartosc"];
						}
					}

					arrValues[5] = 0;		// w_IloscPrzyjeta
					arrValues[6] = 0;		// w_WartoscPrzyjec
					arrValues[7] = 0;		// w_WartoscMagPrzyjec
					arrValues[21] = 0;		// w_IloscPrzyjecWew
					// Rows come one per document type. Example: type 10 quantity 5 and type 12
					// quantity 3 give received 5 and internal 3 when the internal column is on,
					// and received 8 when it is off. The two value columns always include every
					// type.
					if (viewO_PozycjeMinus != null) {
						viewO_PozycjeMinus.RowFilter = String.Format("ob_TowId = {0}", dvTowary[nIdx]["tw_Id"]);
						
						decimal w_IloscPrzyjeta = 0;
						decimal w_IloscPrzyjecWew = 0;
						decimal w_WartoscPrzyjec = 0;
						decimal w_WartoscMagPrzyjec = 0;
						for (Int32 nIdxLoop = 0; nIdxLoop < viewO_PozycjeMinus.Count; nIdxLoop++) {
							if (_p.ColIloscPrzyjecWew && (int)viewO_PozycjeMinus[nIdxLoop]["dok_Typ"] == 12) {			// przesunięcie
								w_IloscPrzyjecWew += (decimal)viewO_PozycjeMinus[nIdxLoop]["w_Ilosc"];
							} else {
								w_IloscPrzyjeta += (decimal)viewO_PozycjeMinus[nIdxLoop]["w_Ilosc"];
							}
							w_WartoscPrzyjec += (decimal)viewO_PozycjeMinus[nIdxLoop]["w_Wartosc"];
							w_WartoscMagPrzyjec += (decimal)viewO_PozycjeMinus[nIdxLoop]["w_WartoscMag"];
						}
						
						arrValues[5] = w_IloscPrzyjeta;
						arrValues[6] = w_WartoscPrzyjec;
						arrValues[7] = w_WartoscMagPrzyjec;
						arrValues[21] = w_IloscPrzyjecWew;
					}
					
					arrValues[8] = 0;		// w_IloscKupiona
					arrValues[9] = 0;		// w_WartoscZakupow
					arrValues[10] = 0;		// w_WartoscMagZakupow
					if (viewW_PozycjePlus != null) {
						viewW_PozycjePlus.RowFilter = String.Format("ob_TowId = {0}", dvTowary[nIdx]["tw_Id"]);
						if (viewW_PozycjePlus.Count > 0) {
							arrValues[8] = viewW_PozycjePlus[0]["w_Ilosc"];
							arrValues[9] = viewW_PozycjePlus[0]["w_Wartosc"];
							arrValues[10] = viewW_PozycjePlus[0]["w_WartoscMag"];
						}
					}
					
					arrValues[11] = 0;		// w_IloscWydana
					arrValues[12] = 0;		// w_WartoscWydan
					arrValues[13] = 0;		// w_WartoscMagWydan
					arrValues[22] = 0;		// w_IloscWydanWew
					if (viewO_PozycjePlus != null) {
						viewO_PozycjePlus.RowFilter = String.Format("ob_TowId = {0}",
                              dvTowary[nIdx]["tw_Id"]);
						
						decimal w_IloscWydana = 0;
						decimal w_IloscWydanWew = 0;
						decimal w_WartoscWydan = 0;
						decimal w_WartoscMagWydan = 0;
						for (Int32 nIdxLoop = 0; nIdxLoop < viewO_PozycjePlus.Count; nIdxLoop++) {
							// Internal issues also advance the last-issue date used for ageing;
							// other outflow types do not.
							if (_p.ColIloscWydanWew && (int)viewO_PozycjePlus[nIdxLoop]["dok_Typ"] == 13) {			// przesunięcie
								w_IloscWydanWew += (decimal)viewO_PozycjePlus[nIdxLoop]["w_Ilosc"];
								
								DateTime __dataWyst = Convert.ToDateTime(viewO_PozycjePlus[nIdxLoop]["w_DataWyst"]);
								if (__dataWyst > dtDataWyst) { dtDataWyst = __dataWyst; }
							} else {
								w_IloscWydana += (decimal)viewO_PozycjePlus[nIdxLoop]["w_Ilosc"];
							}
							w_WartoscWydan += (decimal)viewO_PozycjePlus[nIdxLoop]["w_Wartosc"];
							w_WartoscMagWydan += (decimal)viewO_PozycjePlus[nIdxLoop]["w_WartoscMag"];
						}
						
						arrValues[11] = w_IloscWydana;
						arrValues[12] = w_WartoscWydan;
						arrValues[13] = w_WartoscMagWydan;
						arrValues[22] = w_IloscWydanWew;
					}
						
					arrValues[14] = 0;		// w_IloscSprzedana
					arrValues[15] = 0;		// w_WartoscSprzedazy
					arrValues[16] = 0;		// w_WartoscMagSprzedazy
					if (viewS_PozycjePlus != null) {
						viewS_PozycjePlus.RowFilter = String.Format("ob_TowId = {0}", dvTowary[nIdx]["tw_Id"]);
						if (viewS_PozycjePlus.Count > 0) {
							arrValues[14] = viewS_PozycjePlus[0]["w_Ilosc"];
							arrValues[15] = viewS_PozycjePlus[0]["w_Wartosc"];
							arrValues[16] = viewS_PozycjePlus[0]["w_WartoscMag"];
							
							// The latest sale date counts toward the same last-activity date.
							DateTime __dataWyst = Convert.ToDateTime(viewS_PozycjePlus[0]["w_DataWyst"]);
							if (__dataWyst > dtDataWyst) { dtDataWyst = __dataWyst; }
						}
					}
					
					arrValues[17] = 0;		// w_StanKoncowy
					arrValues[18] = 0;		// w_WartoscMagKoncowa
					if (viewR_Magruch != null) {
						viewR_Magruch.RowFilter = String.Format("mr_TowId = {0}", dvTowary[nIdx]["tw_Id"]);
						if (viewR_Magruch.Count > 0) {
							arrValues[17] = viewR_Magruch[0]["w_Ilosc"];
							arrValues[18] = viewR_Magruch[0]["w_Wartosc"];
						}
					}
					
					arrValues[19] = dvTowary[nIdx]["tw_Id"];
					arrValues[20] = dvTowary[nIdx]["tw_IdGrupa"];
					// (K + N) is internal issues plus quantity sold; both are 0 when their queries
					// were skipped.
					arrValues[23] = Convert.ToDecimal(arrValues[22]) + Convert.ToDecimal(arrValues[14]);
					arrValues[24] = "";
					
					// Days from the last internal issue or sale to the period end. Example: end on
					// day 30 and last sale on day 10 give 20. With no such document, the MinValue
					// start gives a very large count, so every rule for the group applies.
					int iloscDni = m_dtDateTo > dtDataWyst ? (m_dtDateTo - dtDataWyst).Days : 0;
					// Of this group's rules whose day threshold is at or below the count, the one
					// with the largest threshold supplies the colour. Its RGB is stored as
					// "Color={#FFrrggbb}" in w_Format, which TextColumn reads as FormatMappingName
					// and ExportToXLSX parses.
					var ___rr = _p.RegulyRotacji.Where(delegate (RegulaRotacji x) { return x.GrupaTowId == Convert.ToInt32(dvTowary[nIdx]["tw_IdGrupa"]) && x.IloscDni <= iloscDni; }).ToList();
					if (___rr.Count > 0) {
						int iColor = ___rr.OrderByDescending(x => x.IloscDni).Select(x => x.Kolor).FirstOrDefault();
						arrValues[24] = "Color={#FF" + System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(iColor)).Replace("#", "") + "}";
					}
					
					fillDataView.Table.Rows.Add(arrValues);
				}

				fillDataView.Table.EndLoadData();

			} catch (Exception ex) {
				// Errors are only reported; the caller still binds the returned view.
				MessageBox.Show(this, "Wystąpił błąd.\n" + ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				if (conn != null) {
					if (conn.State == ConnectionState.Open) { conn.Close(); }
					conn.Dispose();
				}
			}

			return fillDataView;
		}
		
		/// <summary>
		/// Rebuilds the grid's single table style. An arrow column for w_Id comes first, then the
		/// symbol, then each enabled column in a fixed order (A to S, then K+N).
		/// SetControlPositionAndWidth and SortList count positions in this same order. Column
		/// widths are remembered in the registry under each header text.
		/// </summary>
		private void FormatujSiatke(GridView gv)
		{
			Parameters _p = new Parameters(null);
			_p.Read();

			gv.TableStyles.Clear();
			
			DataGridTableStyle _t = new DataGridTableStyle();
			DataGridColumnStyle icolumn = null;
			
			RegistryKey CurrentUser = null;
			
			Object objResult = null;
			Int32 nValue = 0;
			
			// określenie pozycji rejestru
			gv.RegisterPrefsPath = @"SOFTWARE\FENVEREN\RuchTowarow\ListaDokumentow";

			// Opens or creates the key that holds saved widths and the row height.
			if (gv.RegisterPrefsPath != null && gv.RegisterPrefsPath != "") {
				CurrentUser = Registry.CurrentUser.CreateSubKey(gv.RegisterPrefsPath);
			}

			icolumn = new ArrowColumn(gv);
			icolumn.Width = 20;
			icolumn.MappingName = "w_Id";
			((ArrowColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
			icolumn.HeaderText = "";
			_t.GridColumnStyles.Add(icolumn);

			icolumn = new TextColumn(gv, gv.Font);
			icolumn.MappingName = "w_Symbol";
			((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
			((TextColumn) icolumn).FormatMappingName = "w_Format";
			icolumn.HeaderText = "Symbol towaru";
			nValue = 100;
			if (CurrentUser != null) {
				// A missing value keeps the default of 100. A stored value that does not parse
				// gives width 0, because TryParse resets its out value.
				objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
				Int32.TryParse(objResult.ToString(), out nValue);
			}
			icolumn.Width = nValue;
			// Resizing a column moves the footer totals along with it.
			icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
			_t.GridColumnStyles.Add(icolumn);
			
			if (_p.ColNazwaTowaru) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_Nazwa";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				icolumn.HeaderText = "Nazwa towaru";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColGrupaTowarow) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_Grupa";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				icolumn.HeaderText = "Grupa towarów";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColStanPoczatkowy) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_StanPoczatkowy";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				// Quantities show three decimals and amounts two, with thousands separators.
				icolumn.HeaderText = "(A) Stan początkowy";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscMagPoczatkowa) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscMagPoczatkowa";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(B) Wartość mag. początkowa";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}
			
			if (_p.ColIloscPrzyjeta) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_IloscPrzyjeta";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(C) Ilość przyjęta";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColIloscPrzyjecWew) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_IloscPrzyjecWew";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(D) Ilość przyjęć wewnętrznych";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscPrzyjec) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscPrzyjec";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(E) Wartość przyjęć";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscMagPrzyjec) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscMagPrzyjec";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(F) Wartość mag. przyjęć";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColIloscKupiona) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_IloscKupiona";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(G) Ilość kupiona";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscZakupow) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscZakupow";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(H) Wartość zakupów";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscMagZakupow) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscMagZakupow";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(I) Wartość mag. zakupów";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColIloscWydana) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_IloscWydana";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(J) Ilość wydana";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColIloscWydanWew) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_IloscWydanWew";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(K) Ilość wydań wewnętrznych";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscWydan) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscWydan";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(L) Wartość wydań";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscMagWydan) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscMagWydan";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(M) Wartość mag. wydań";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColIloscSprzedana) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_IloscSprzedana";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(N) Ilość sprzedana";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscSprzedazy) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscSprzedazy";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(O) Wartość sprzedaży";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColWartoscMagSprzedazy) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscMagSprzedazy";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(P) Wartość mag. sprzedaży";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}
			
			if (_p.ColStanKoncowy) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_StanKoncowy";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(R) Stan końcowy";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.000}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}
			
			if (_p.ColWartoscMagKoncowa) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_WartoscMagKoncowa";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(S) Wartość mag. końcowa";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			if (_p.ColSuma_K_N) {
				icolumn = new TextColumn(gv, gv.Font);
				icolumn.MappingName = "w_Suma_K_N";
				((TextColumn) icolumn).ListNumber = gv.dataView.Table.Columns.IndexOf(icolumn.MappingName);
				icolumn.HeaderText = "(K + N)";
				((TextColumn) icolumn).StringAlignment = StringAlignment.Far;
				((TextColumn) icolumn).StringFormat = "{0:#,##0.00}";
				((TextColumn) icolumn).FormatMappingName = "w_Format";
				nValue = 100;
				if (CurrentUser != null) {
					objResult = CurrentUser.GetValue(icolumn.HeaderText, nValue);
					Int32.TryParse(objResult.ToString(), out nValue);
				}
				icolumn.Width = nValue;
				icolumn.WidthChanged += new EventHandler(SetControlPositionAndWidth);
				_t.GridColumnStyles.Add(icolumn);
			}

			// The default height is the form font's height times 1.25, truncated, times RowLines;
			// a 13-pixel font with one line gives 16.
			objResult = CurrentUser.GetValue("RowHeight", (int)(this.Font.GetHeight() * 1.25) * gv.RowLines);
			if (Int32.TryParse(objResult.ToString(), out nValue)) {
				gv.RowHeight = nValue;
			}

			_t.AllowSorting = false;
			_t.AlternatingBackColor = Color.FromArgb(240, 240, 240);
			_t.BackColor = Color.White;
			_t.ColumnHeadersVisible = true;
			_t.DataGrid = gv;
			_t.ForeColor = gv.ForeColor;
			_t.GridLineColor = Color.FromArgb(231, 231, 234);
			_t.HeaderBackColor = Color.Gray;
			_t.HeaderForeColor = Color.FromArgb(255, 255, 255);
			// Must equal the DataTable name ("tabela") for the grid to use this style.
			_t.MappingName = gv.dataView.Table.TableName;
			_t.ReadOnly = true;
			_t.RowHeadersVisible = false;
			_t.RowHeaderWidth = 0;
			_t.SelectionBackColor = Color.FromArgb(12, 7, 169);
			_t.SelectionForeColor = Color.FromArgb(255, 255, 255);

			// Styles are cleared again so the grid ends up with exactly this one style, which
			// other methods read as TableStyles[0].
			gv.TableStyles.Clear();
			gv.TableStyles.Add(_t);
			if (CurrentUser != null) { CurrentUser.Close(); }
		}
		
		/// <summary>
		/// Shows the period as "od dd-MM-yyyy do dd-MM-yyyy" next to the period combo; the export
		/// copies this text.
		/// </summary>
		private void SetLabelValue()
		{
			lOkres.Text = "od ";
			lOkres.Text += m_dtDateFrom.ToString("dd-MM-yyyy");
			lOkres.Text += " do ";
			lOkres.Text += m_dtDateTo.ToString("dd-MM-yyyy");
		}
		
		/// <summary>
		/// Builds the DataView RowFilter from the filter dialog, then refreshes the totals for the
		/// rows that remain. Criteria for columns switched off in the parameters are ignored even
		/// if they are filled in.
		/// </summary>
		private void Filtruj()
		{
			Parameters _p = new Parameters(null);
			_p.Read();
			
			// A condition that holds for every row, so each criterion can simply add " AND ...".
			string strCondition = "(w_Id <> -1000)";
			double nFieldValue = 0.0;
			
			if (m_Filter != null) {
				if (m_Filter.txtSymbol.Text.Trim().Length > 0) {
					// Matches the text anywhere in the symbol, with wildcard characters escaped.
					strCondition += " AND (w_Symbol LIKE '%" + EscapeLikeValue(m_Filter.txtSymbol.Text.Trim()) + "%')";
				}
				
				if (_p.ColNazwaTowaru) {
					if (m_Filter.txtNazwa.Text.Trim().Length > 0) {
						strCondition += " AND (w_Nazwa LIKE '%" + EscapeLikeValue(m_Filter.txtNazwa.Text.Trim()) + "%')";
					}
				}
				
				if (_p.ColStanPoczatkowy) {
					if (m_Filter.txtStanPoczatkowy.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtStanPoczatkowy.Text.Trim(), out nFieldValue)) {
						// The comparison operator is the combo text as shown. The number is parsed
						// in the current culture and written with a dot, as RowFilter expects;
						// "12,5" becomes 12.5. Empty or unparsable input adds no condition.
						strCondition += " AND (w_StanPoczatkowy " + m_Filter.cmbStanPoczatkowy.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscMagPoczatkowa) {
					if (m_Filter.txtWartoscMagPoczatkowa.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscMagPoczatkowa.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscMagPoczatkowa " + m_Filter.cmbWartoscMagPoczatkowa.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColIloscPrzyjeta) {
					if (m_Filter.txtIloscPrzyjeta.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtIloscPrzyjeta.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_IloscPrzyjeta " + m_Filter.cmbIloscPrzyjeta.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscPrzyjec) {
					if (m_Filter.txtWartoscPrzyjec.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscPrzyjec.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscPrzyjec " + m_Filter.cmbWartoscPrzyjec.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscMagPrzyjec) {
					if (m_Filter.txtWartoscMagPrzyjec.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscMagPrzyjec.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscMagPrzyjec " + m_Filter.cmbWartoscMagPrzyjec.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColIloscKupiona) {
					if (m_Filter.txtIloscKupiona.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtIloscKupiona.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_IloscKupiona " + m_Filter.cmbIloscKupiona.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscZakupow) {
					if (m_Filter.txtWartoscZakupow.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscZakupow.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscZakupow " + m_Filter.cmbWartoscZakupow.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscMagZakupow) {
					if (m_Filter.txtWartoscMagZakupow.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscMagZakupow.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscMagZakupow " + m_Filter.cmbWartoscMagZakupow.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColIloscWydana) {
					if (m_Filter.txtIloscWydana.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtIloscWydana.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_IloscWydana " + m_Filter.cmbIloscWydana.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscWydan) {
					if (m_Filter.txtWartoscWydan.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscWydan.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscWydan " + m_Filter.cmbWartoscWydan.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscMagWydan) {
					if (m_Filter.txtWartoscMagWydan.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscMagWydan.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscMagWydan " + m_Filter.cmbWartoscMagWydan.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColIloscSprzedana) {
					if (m_Filter.txtIloscSprzedana.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtIloscSprzedana.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_IloscSprzedana " + m_Filter.cmbIloscSprzedana.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscSprzedazy) {
					if (m_Filter.txtWartoscSprzedazy.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscSprzedazy.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscSprzedazy " + m_Filter.cmbWartoscSprzedazy.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscMagSprzedazy) {
					if (m_Filter.txtWartoscMagSprzedazy.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscMagSprzedazy.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscMagSprzedazy " + m_Filter.cmbWartoscMagSprzedazy.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColStanKoncowy) {
					if (m_Filter.txtStanKoncowy.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtStanKoncowy.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_StanKoncowy " + m_Filter.cmbStanKoncowy.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColWartoscMagKoncowa) {
					if (m_Filter.txtWartoscMagKoncowa.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtWartoscMagKoncowa.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_WartoscMagKoncowa " + m_Filter.cmbWartoscMagKoncowa.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColIloscPrzyjecWew) {
					if (m_Filter.txtIloscPrzyjecWew.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtIloscPrzyjecWew.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_IloscPrzyjecWew " + m_Filter.cmbIloscPrzyjecWew.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}

				if (_p.ColIloscWydanWew) {
					if (m_Filter.txtIloscWydanWew.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtIloscWydanWew.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_IloscWydanWew " + m_Filter.cmbIloscWydanWew.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
				
				if (_p.ColSuma_K_N) {
					if (m_Filter.txtSuma_K_N.Text.Trim().Length > 0 && double.TryParse(m_Filter.txtSuma_K_N.Text.Trim(), out nFieldValue)) {
						strCondition += " AND (w_Suma_K_N " + m_Filter.cmbSuma_K_N.Text.Trim() + " " + nFieldValue.ToString().Replace(',', '.') + ")";
					}
				}
			}
			
			// Applied to the grid's own view, so the grid, clipboard copy, totals and export all
			// see the same rows.
			myResultGrid.dataView.RowFilter = strCondition;
			
			SetRazem();
		}
		
		#region MD5
		
		/// <summary>
		/// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex characters, or an empty string if
		/// hashing throws. FrmMainLoad compares it with arrNIPsLock.
		/// </summary>
		private string MD5(string A_strText)
		{
			// obiekt md5
			MD5CryptoServiceProvider md5CryptoServiceProvider = null;
			// do wymieniania bajtów na wartości szesnastkowe przy generowaniu hash – tworzone z szeregu
			StringBuilder stringBuilder = null;
			// zmienna przechowująca bajty hasła
			byte[] arrBytes = null;
			// ciąg przekształcony funkcją skrótu
			string strMD5 = "";
			
			try {
				// utworzone obiektu md5 na podstawie MD5CryptoServiceProvider
				md5CryptoServiceProvider = new MD5CryptoServiceProvider();
				
				// obliczenie hash md5 wartości ciągu tekstowego z kodowaniem UTF8
				arrBytes = System.Text.Encoding.UTF8.GetBytes(A_strText);
				arrBytes = md5CryptoServiceProvider.ComputeHash(arrBytes);
				
				// utworzenie nowego obiektu z pustym ciągiem tekstowym
				stringBuilder = new StringBuilder();
				
				foreach (var _byte in arrBytes) {
					// "x2" already writes two lowercase digits per byte, so 10 becomes "0a".
					stringBuilder.Append(_byte.ToString("x2").ToLower());
				}
				
				strMD5 = stringBuilder.ToString();
			} catch (Exception) {
				strMD5 = "";
			}
			
			return strMD5;
		}
		
		#endregion
		
		/// <summary>
		/// Turns the grid's current rows into tab-separated text with CRLF line ends. The header
		/// uses the grid header text when a style exists for the column and the column name
		/// otherwise. An empty view returns an empty string, with no header line.
		/// </summary>
		private string TableToString(GridView gv, string[] A_HideFields)
		{
			DataTable dt = gv.dataView.Table;
			DataRow dr = null;
			
			string strTempValue = string.Empty;
			string Result = string.Empty;
			string Delimiter = string.Empty;
			Int32 nLoop = 0;

			if (gv.dataView.Count == 0) {
				return Result;
			}

			foreach (DataColumn itemColumns in dt.Columns) {
				
				// Hidden names, GUID columns and byte-array columns are left out, both here and in
				// the row loop.
				if (Array.FindIndex(A_HideFields, delegate (string A_ColName) { return A_ColName == itemColumns.ColumnName; } ) == -1) {
					if (itemColumns.DataType != typeof(System.Guid) && itemColumns.DataType != typeof(System.Byte[])) {
						strTempValue = itemColumns.ColumnName;
						
						if (gv.TableStyles.Count > 0) {
							nLoop = 0;
							while (nLoop < gv.TableStyles[0].GridColumnStyles.Count) {
								if (gv.TableStyles[0].GridColumnStyles[nLoop].MappingName == itemColumns.ColumnName) {
									strTempValue = gv.TableStyles[0].GridColumnStyles[nLoop].HeaderText;
									break;
								}
								nLoop += 1;
							}
						}
						
						Result += Delimiter + strTempValue;
						Delimiter = "\t";
					}
				}
			}
			
			Result += "\r\n";
			
			nLoop = 0;
			// Rows follow the view, so the filter and sort are respected. DBNull becomes an empty
			// cell, dates use dd-MM-yyyy, and other values use the current culture's ToString.
			while (nLoop < gv.dataView.Count) {
				dr = gv.dataView[nLoop].Row;
				
				Delimiter = string.Empty;
				foreach (DataColumn itemColumns in dt.Columns) {
					
					if (Array.FindIndex(A_HideFields, delegate (string A_ColName) { return A_ColName == itemColumns.ColumnName; } ) == -1) {
						if (itemColumns.DataType != typeof(System.Guid) && itemColumns.DataType != typeof(System.Byte[])) {
							if (!Convert.IsDBNull(dr[itemColumns.ColumnName])) {
								if (itemColumns.DataType == typeof(System.DateTime)) {
									strTempValue = ((DateTime) dr[itemColumns.ColumnName]).ToString("dd-MM-yyyy");
								} else {
									strTempValue = dr[itemColumns.ColumnName].ToString();
								}
								
								Result += Delimiter + strTempValue;
							} else {
								Result += Delimiter + string.Empty;
							}
							
							Delimiter = "\t";
						}
					}
				}
				
				Result += "\r\n";
				nLoop += 1;
			}
			
			return Result;
		}
		
		/// <summary>
		/// Places each visible total label under its grid column. Index starts at 2 for the arrow
		/// and symbol columns, plus one each for name and group. It then moves forward in the same
		/// order FormatujSiatke adds columns, so both must change together.
		/// </summary>
		private void SetControlPositionAndWidth(object sender, EventArgs e)
		{
			Parameters _p = new Parameters(null);
			_p.Read();
			
                   int index = 2;
			if (_p.ColNazwaTowaru) index = index + 1;
			if (_p.ColGrupaTowarow) index = index + 1;
			
			lStanPoczatkowy.Visible = _p.ColStanPoczatkowy;
			if (lStanPoczatkowy.Visible) {
				// Example: with name and group shown and widths 20, 100, 100, 100, the
				// opening-stock label sits 320 pixels right of the grid's left edge, minus the
				// scroll offset.
				lStanPoczatkowy.Left = GetColumnPosition(index);
				lStanPoczatkowy.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscMagPoczatkowa.Visible = _p.ColWartoscMagPoczatkowa;
			if (lWartoscMagPoczatkowa.Visible) {
				lWartoscMagPoczatkowa.Left = GetColumnPosition(index);
				lWartoscMagPoczatkowa.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lIloscPrzyjeta.Visible = _p.ColIloscPrzyjeta;
			if (lIloscPrzyjeta.Visible) {
				lIloscPrzyjeta.Left = GetColumnPosition(index);
				lIloscPrzyjeta.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lIloscPrzyjecWew.Visible = _p.ColIloscPrzyjecWew;
			if (lIloscPrzyjecWew.Visible) {
				lIloscPrzyjecWew.Left = GetColumnPosition(index);
				lIloscPrzyjecWew.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscPrzyjec.Visible = _p.ColWartoscPrzyjec;
			if (lWartoscPrzyjec.Visible) {
				lWartoscPrzyjec.Left = GetColumnPosition(index);
				lWartoscPrzyjec.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscMagPrzyjec.Visible = _p.ColWartoscMagPrzyjec;
			if (lWartoscMagPrzyjec.Visible) {
				lWartoscMagPrzyjec.Left = GetColumnPosition(index);
				lWartoscMagPrzyjec.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lIloscKupiona.Visible = _p.ColIloscKupiona;
			if (lIloscKupiona.Visible) {
				lIloscKupiona.Left = GetColumnPosition(index);
				lIloscKupiona.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscZakupow.Visible = _p.ColWartoscZakupow;
			if (lWartoscZakupow.Visible) {
				lWartoscZakupow.Left = GetColumnPosition(index);
				lWartoscZakupow.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscMagZakupow.Visible = _p.ColWartoscMagZakupow;
			if (lWartoscMagZakupow.Visible) {
				lWartoscMagZakupow.Left = GetColumnPosition(index);
				lWartoscMagZakupow.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lIloscWydana.Visible = _p.ColIloscWydana;
			if (lIloscWydana.Visible) {
				lIloscWydana.Left = GetColumnPosition(index);
				lIloscWydana.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lIloscWydanWew.Visible = _p.ColIloscWydanWew;
			if (lIloscWydanWew.Visible) {
				lIloscWydanWew.Left = GetColumnPosition(index);
				lIloscWydanWew.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscWydan.Visible = _p.ColWartoscWydan;
			if (lWartoscWydan.Visible) {
				lWartoscWydan.Left = GetColumnPosition(index);
				lWartoscWydan.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscMagWydan.Visible = _p.ColWartoscMagWydan;
			if (lWartoscMagWydan.Visible) {
				lWartoscMagWydan.Left = GetColumnPosition(index);
				lWartoscMagWydan.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lIloscSprzedana.Visible = _p.ColIloscSprzedana;
			if (lIloscSprzedana.Visible) {
				lIloscSprzedana.Left = GetColumnPosition(index);
				lIloscSprzedana.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscSprzedazy.Visible = _p.ColWartoscSprzedazy;
			if (lWartoscSprzedazy.Visible) {
				lWartoscSprzedazy.Left = GetColumnPosition(index);
				lWartoscSprzedazy.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscMagSprzedazy.Visible = _p.ColWartoscMagSprzedazy;
			if (lWartoscMagSprzedazy.Visible) {
				lWartoscMagSprzedazy.Left = GetColumnPosition(index);
				lWartoscMagSprzedazy.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lStanKoncowy.Visible = _p.ColStanKoncowy;
			if (lStanKoncowy.Visible) {
				lStanKoncowy.Left = GetColumnPosition(index);
				lStanKoncowy.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lWartoscMagKoncowa.Visible = _p.ColWartoscMagKoncowa;
			if (lWartoscMagKoncowa.Visible) {
				lWartoscMagKoncowa.Left = GetColumnPosition(index);
				lWartoscMagKoncowa.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
			
			lSuma_K_N.Visible = _p.ColSuma_K_N;
			if (lSuma_K_N.Visible) {
				lSuma_K_N.Left = GetColumnPosition(index);
				lSuma_K_N.Width = GetColumnWidth(index);
                   	index = index + 1;
			}
		}
		
		/// <summary>
		/// Left edge of a grid column in form coordinates: widths of the earlier columns added up,
		/// minus the horizontal scrollbar value found among the grid's child controls. Indexes
		/// beyond the styled columns add nothing, and with no style the result is 0.
		/// </summary>
		private Int32 GetColumnPosition(Int32 A_nIndexColumn)
		{
			Int32 nPosition = 0;
			Int32 nIndex = 0;
			Int32 nHorizontal = 0;
			
			foreach (Control ctl in myResultGrid.Controls) {
				if (ctl.GetType().Equals(typeof(HScrollBar))) {
					nHorizontal = ((HScrollBar) ctl).Value;
				}
			}
			
			if (myResultGrid.TableStyles.Count < 1) {
				return nPosition;
			}
			
			nIndex = 0;
			while (nIndex < A_nIndexColumn) {
				if (nIndex < myResultGrid.TableStyles[0].GridColumnStyles.Count) {
					nPosition += myResultGrid.TableStyles[0].GridColumnStyles[nIndex].Width;
				}
				nIndex += 1;
			}
			
			nPosition = myResultGrid.Left - nHorizontal + nPosition;
			
			return nPosition;
		}
		
		/// <summary>
		/// Width of a styled column, or 0 when there is no style or the index is out of range,
		/// which leaves that label zero-wide.
		/// </summary>
		private Int32 GetColumnWidth(Int32 A_nIndexColumn)
		{
			Int32 nWidth = 0;
			
			if (myResultGrid.TableStyles.Count < 1) {
				return nWidth;
			}
			
			if (A_nIndexColumn >= myResultGrid.TableStyles[0].GridColumnStyles.Count) {
				return nWidth;
			}
			
			nWidth = myResultGrid.TableStyles[0].GridColumnStyles[A_nIndexColumn].Width;
			
			return nWidth;
		}
		
		/// <summary>
		/// Adds up each numeric column over the filtered rows and writes the totals into the footer
		/// labels. Every column is summed, visible or not.
		/// </summary>
		private void SetRazem()
		{
			decimal _w_StanPoczatkowy = 0;
			decimal _w_WartoscMagPoczatkowa = 0;
			decimal _w_IloscPrzyjeta = 0;
			decimal _w_WartoscPrzyjec = 0;
			decimal _w_WartoscMagPrzyjec = 0;
			decimal _w_IloscKupiona = 0;
			decimal _w_WartoscZakupow = 0;
			decimal _w_WartoscMagZakupow = 0;
			decimal _w_IloscWydana = 0;
			decimal _w_WartoscWydan = 0;
			decimal _w_WartoscMagWydan = 0;
			decimal _w_IloscSprzedana = 0;
			decimal _w_WartoscSprzedazy = 0;
			decimal _w_WartoscMagSprzedazy = 0;
			decimal _w_StanKoncowy = 0;
			decimal _w_WartoscMagKoncowa = 0;
			decimal _w_IloscPrzyjecWew = 0;
			decimal _w_IloscWydanWew = 0;
			
			decimal nValue = 0;
			for (Int32 nLoop = 0; nLoop < myResultGrid.dataView.Count; nLoop++) {
				nValue = 0;
				// Converting through text means DBNull (empty text) and any unparsable value count
				// as 0.
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_StanPoczatkowy"].ToString(), out nValue);
				_w_StanPoczatkowy += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscMagPoczatkowa"].ToString(), out nValue);
				_w_WartoscMagPoczatkowa += nValue;

				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_IloscPrzyjeta"].ToString(), out nValue);
				_w_IloscPrzyjeta += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscPrzyjec"].ToString(), out nValue);
				_w_WartoscPrzyjec += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscMagPrzyjec"].ToString(), out nValue);
				_w_WartoscMagPrzyjec += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_IloscKupiona"].ToString(), out nValue);
				_w_IloscKupiona += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscZakupow"].ToString(), out nValue);
				_w_WartoscZakupow += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscMagZakupow"].ToString(), out nValue);
				_w_WartoscMagZakupow += nValue;

				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_IloscWydana"].ToString(), out nValue);
				_w_IloscWydana += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscWydan"].ToString(), out nValue);
				_w_WartoscWydan += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscMagWydan"].ToString(), out nValue);
				_w_WartoscMagWydan += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_IloscSprzedana"].ToString(), out nValue);
				_w_IloscSprzedana += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscSprzedazy"].ToString(), out nValue);
				_w_WartoscSprzedazy += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscMagSprzedazy"].ToString(), out nValue);
				_w_WartoscMagSprzedazy += nValue;

				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_StanKoncowy"].ToString(), out nValue);
				_w_StanKoncowy += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_WartoscMagKoncowa"].ToString(), out nValue);
				_w_WartoscMagKoncowa += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_IloscPrzyjecWew"].ToString(), out nValue);
				_w_IloscPrzyjecWew += nValue;
				
				nValue = 0;
				decimal.TryParse(myResultGrid.dataView[nLoop]["w_IloscWydanWew"].ToString(), out nValue);
				_w_IloscWydanWew += nValue;
			}
			
			// Fixed formats with no thousands separators, so ExportToXLSX can read the label text
			// back as a number.
			lStanPoczatkowy.Text = _w_StanPoczatkowy.ToString("0.000");
			lWartoscMagPoczatkowa.Text = _w_WartoscMagPoczatkowa.ToString("0.00");
			lIloscPrzyjeta.Text = _w_IloscPrzyjeta.ToString("0.000");
			lWartoscPrzyjec.Text = _w_WartoscPrzyjec.ToString("0.00");
			lWartoscMagPrzyjec.Text = _w_WartoscMagPrzyjec.ToString("0.00");
			lIloscKupiona.Text = _w_IloscKupiona.ToString("0.000");
			lWartoscZakupow.Text = _w_WartoscZakupow.ToString("0.00");
			lWartoscMagZakupow.Text = _w_WartoscMagZakupow.ToString("0.00");
			lIloscWydana.Text = _w_IloscWydana.ToString("0.000");
			lWartoscWydan.Text = _w_WartoscWydan.ToString("0.00");
			lWartoscMagWydan.Text = _w_WartoscMagWydan.ToString("0.00");
			lIloscSprzedana.Text = _w_IloscSprzedana.ToString("0.000");
			lWartoscSprzedazy.Text = _w_WartoscSprzedazy.ToString("0.00");
			lWartoscMagSprzedazy.Text = _w_WartoscMagSprzedazy.ToString("0.00");
			lStanKoncowy.Text = _w_StanKoncowy.ToString("0.000");
			lWartoscMagKoncowa.Text = _w_WartoscMagKoncowa.ToString("0.00");
			lIloscPrzyjecWew.Text = _w_IloscPrzyjecWew.ToString("0.000");
			lIloscWydanWew.Text = _w_IloscWydanWew.ToString("0.000");
			// The (K + N) total is recomputed from the two totals rather than read from the
			// w_Suma_K_N column.
			lSuma_K_N.Text = (_w_IloscWydanWew + _w_IloscSprzedana).ToString("0.000");
		}
		
		/// <summary>
		/// Writes the report to a new XLSX file: a selection header, grid headers, then either
		/// every row with its ageing colour or, for a "(wybrane)" group choice, subtotals per
		/// group, and finally a totals row.
		/// </summary>
		private void ExportToXLSX()
		{
			// No export while a calculation or export is running, or when the grid has no rows.
			if (m_bProcessing) { return; }
			if (myResultGrid.Count == 0) { return; }

			// okreslenie pliku eksportu
			string strFilePath = string.Empty;

			mySaveFileDialog.FileName = strFilePath;
			if (mySaveFileDialog.ShowDialog(this) != DialogResult.OK) { return; }
			
			strFilePath = mySaveFileDialog.FileName;
			if (string.IsNullOrEmpty(strFilePath)) { return; }

			Boolean summaryOnly = false;
			// "No" is the default button, so pressing Enter exports every row.
			if (MessageBox.Show(this, "Czy wyeksportować tylko podsumowanie?",
                                "Export XLSX", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
				summaryOnly = true;
			}

			Parameters _p = new Parameters(null);
			_p.Read();
			
			// uruchomienie informacji o eksporcie
			Cursor oldCursor = this.Cursor;
			
			this.Cursor = Cursors.WaitCursor;
			m_bProcessing = true;
			lWait.Visible = true;
			this.Refresh();

			try {
				// The old file is deleted first so the package starts an empty workbook.
				if (File.Exists(strFilePath)) {
					File.Delete(strFilePath);
				}
			
				FileInfo excelFile = new FileInfo(strFilePath);
				using (ExcelPackage pck = new ExcelPackage(excelFile)) {
					ExcelWorksheet workSheet = pck.Workbook.Worksheets.Add("RuchTowarow");
					workSheet.PrinterSettings.Orientation = eOrientation.Landscape;

					// Opis wystawienia
					workSheet.Cells[1, 1].Value = "Okres:";
					workSheet.Cells[2, 1].Value = "Magazyn:";
					workSheet.Cells[3, 1].Value = "Grupa towarowa:";
					workSheet.Cells[4, 1].Value = "Rodzaj:";
					using (ExcelRange objZakres = workSheet.Cells[1, 1, 4, 1]) {
						objZakres.Style.Font.Bold = true;
					}
					workSheet.Cells[1, 2].Value = lOkres.Text;
					workSheet.Cells[2, 2].Value = tcmbMagazyn.Text;
					// For a multi-group choice the header lists the chosen group names, not the
					// combo caption.
					workSheet.Cells[3, 2].Value = (((ComboItem) tcmbGrupa.SelectedItem).Value.ToString() == "-2" ? m_strWybraneGrupyNazwy : tcmbGrupa.Text);
					workSheet.Cells[4, 2].Value = tcmbRodzaj.Text;
				
					{
						Int32 nRow = 6;
					
						// Nagłówek
						for (Int32 nLoop = 1; nLoop < myResultGrid.TableStyles[0].GridColumnStyles.Count; nLoop++) {
							// Grid column 0 (the arrow) is skipped, so grid column n lands in
							// spreadsheet column n and the symbol is in column 1.
							workSheet.Cells[nRow, nLoop].Value = myResultGrid.TableStyles[0].GridColumnStyles[nLoop].HeaderText;
						}
						using (ExcelRange objRange = workSheet.Cells[nRow, 1, nRow, myResultGrid.TableStyles[0].GridColumnStyles.Count + 1]) {
							objRange.Style.Font.Bold = true;
						}
					
						if (!summaryOnly) {
							// wspólne dane tabeli
							for (Int32 nIdxData = 0; nIdxData < myResultGrid.Count; nIdxData++) {
								nRow++;
								Int32 nColumn;
							
								for (nColumn = 1; nColumn < myResultGrid.TableStyles[0].GridColumnStyles.Count; nColumn++) {
									workSheet.Cells[nRow, nColumn].Value = myResultGrid.dataView[nIdxData][myResultGrid.TableStyles[0].GridColumnStyles[nColumn].MappingName];
								}
							
								string strFormat = myResultGrid.dataView[nIdxData]["w_Format"].ToString();
								string strColorPrefix = "Color={";
							
								if (strFormat.Contains(strColorPrefix)) {
									// Reads the colour between "Color={" and "}". "#FFFF0000"
									// loses its '#', parses as hex 0xFFFF0000 and gives opaque red
									// for the whole row.
									int valueStartIndex = strFormat.IndexOf(strColorPrefix) + strColorPrefix.Length;
									int valueEndIndex = strFormat.IndexOf("}", valueStartIndex);
									string hexColor = strFormat.Substring(valueStartIndex, valueEndIndex - valueStartIndex).Trim();

									int iColorValue = Int32.Parse(hexColor.Replace("#", ""), System.Globalization.NumberStyles.HexNumber);
									Color color = Color.FromArgb(iColorValue);
									using (ExcelRange objRange = workSheet.Cells[nRow, 1, nRow, myResultGrid.TableStyles[0].GridColumnStyles.Count]) {
										objRange.Style.Font.Color.SetColor(color);
									}
								}
							}
						} else {
							// Summary-only rows are written only for a "(wybrane)" group choice;
							// other choices get only the totals row.
							if (((ComboItem) tcmbGrupa.SelectedItem).Value.ToString() == "-2") {
								// A copy of the table gets the grid's filter and is sorted by
								// group id, so each group's rows are next to each other.
								DataView viewTemporary = new DataView(myResultGrid.dataView.Table.Copy());
								viewTemporary.RowFilter = myResultGrid.dataView.RowFilter;
								viewTemporary.Sort = "w_IdGrupy ASC";
							
								Int32 nIndexGroup = 0;
								string strPreviousValue = string.Empty;
								Dictionary<string, DecimalState> dicDecimals = new Dictionary<string, DecimalState>();
								for (Int32 nLoop = 1; nLoop < myResultGrid.TableStyles[0].GridColumnStyles.Count; nLoop++) {
									object objValue = myResultGrid.dataView[0][myResultGrid.TableStyles[0].GridColumnStyles[nLoop].MappingName];
								
									// The label cell for a subtotal is the group column's
									// spreadsheet position when that column is shown, and column 1
									// (the symbol) otherwise.
									if (nIndexGroup == 0 && nLoop > 1) { nIndexGroup = 1; }
									if (myResultGrid.TableStyles[0].GridColumnStyles[nLoop].MappingName == "w_Grupa") { nIndexGroup = nLoop; }
								
									// Columns are summed when the first grid row holds a decimal
									// in them; text and id columns are skipped.
									if (objValue != null && objValue.GetType() == typeof(decimal)) {
										dicDecimals.Add(myResultGrid.TableStyles[0].GridColumnStyles[nLoop].MappingName, new DecimalState());
									}
								}
							
								if (viewTemporary.Count > 0) {
									strPreviousValue = viewTemporary[0]["w_Grupa"].ToString();
								}
							
								for (Int32 nLoop = 0; nLoop < viewTemporary.Count; nLoop++) {
									// When the group name changes, the finished group's sums are
									// written and reset before the current row is added. The last
									// group is written after the loop.
									if (strPreviousValue != viewTemporary[nLoop]["w_Grupa"].ToString()) {
										nRow++;
										for (Int32 nLoop1 = 1; nLoop1 < myResultGrid.TableStyles[0].GridColumnStyles.Count; nLoop1++) {
											if (dicDecimals.ContainsKey(myResultGrid.TableStyles[0].GridColumnStyles[nLoop1].MappingName)) {
												workSheet.Cells[nRow, nLoop1].Value = dicDecimals[myResultGrid.TableStyles[0].GridColumnStyles[nLoop1].MappingName].Value;
											}
										}
	                                    if (nIndexGroup > 0) {
										    // A group with an empty name is labelled "bez grupy".
										    workSheet.Cells[nRow, nIndexGroup].Value = string.IsNullOrEmpty(strPreviousValue) ? "bez grupy" : strPreviousValue;
	                                    }
									
										strPreviousValue = viewTemporary[nLoop]["w_Grupa"].ToString();
										foreach(string key in dicDecimals.Keys) {
											dicDecimals[key].Value = 0;
										}
									}
								
									foreach(string key in dicDecimals.Keys) {
										object objValue = viewTemporary[nLoop][key];
										if (objValue != null && !Convert.IsDBNull(objValue)) {
											decimal nValue = 0;
											decimal.TryParse(objValue.ToString(), out nValue);
											dicDecimals[key].Value += nValue;
										}
									}
								}
							
								if (viewTemporary.Count > 0) {
									nRow++;
									for (Int32 nLoop = 1; nLoop < myResultGrid.TableStyles[0].GridColumnStyles.Count; nLoop++) {
										if (dicDecimals.ContainsKey(myResultGrid.TableStyles[0].GridColumnStyles[nLoop].MappingName)) {
											workSheet.Cells[nRow, nLoop].Value = dicDecimals[myResultGrid.TableStyles[0].GridColumnStyles[nLoop].MappingName].Value;
										}
									}
									if (nIndexGroup > 0) {
									    workSheet.Cells[nRow, nIndexGroup].Value = string.IsNullOrEmpty(strPreviousValue) ? "bez grupy" : strPreviousValue;
	                                }
								}
							}
						}
					
						// Leaves one empty row before the totals row.
						nRow += 2;
					
						// Podsumowanie wiersza
						for (Int32 nLoop = 1; nLoop < myResultGrid.TableStyles[0].GridColumnStyles.Count; nLoop++) {
							object objValue = myResultGrid.dataView[0][myResultGrid.TableStyles[0].GridColumnStyles[nLoop].MappingName];
						
							if (objValue != null && objValue.GetType() == typeof(decimal)) {
								// With the formula option, each total is a SUM over that column
								// from row 2 to the last data row. Text cells in that range, such
								// as the header rows, do not add to the sum.
								if (_p.EksportPodsumowanieFormula) {
									using (ExcelRange objRange = workSheet.Cells[2, nLoop, nRow - 2, nLoop]) {
										workSheet.Cells[nRow, nLoop].Formula = string.Format("SUM({0})", objRange.Address);
									}
								} else {
									decimal nValue = 0;
									// Without it, the footer label is found by name, turning
									// "w_StanPoczatkowy" into "lStanPoczatkowy", and its text is
									// parsed. A missing label gives 0.
									string strValue = myResultGrid.TableStyles[0].GridColumnStyles[nLoop].MappingName.Replace("w_", "l");
									if (panelRazem.Controls.ContainsKey(strValue)) {
										decimal.TryParse(panelRazem.Controls[strValue].Text, out nValue);
									}
								
									workSheet.Cells[nRow, nLoop].Value = nValue;
								}
							}
						}
					
						// Column widths fit everything written, one column past the last grid
						// column.
						using (ExcelRange objRange = workSheet.Cells[1, 1, nRow, myResultGrid.TableStyles[0].GridColumnStyles.Count + 1]) {
							objRange.AutoFitColumns();
						}

						nRow += 2;

						pck.Save();
					}
				}
			} catch (Exception ex) {
				// On error, the wait state and cursor are restored before the message, and the
				// file may be left incomplete.
				m_bProcessing = false;
				lWait.Visible = false;
				this.Cursor = oldCursor;
				MessageBox.Show(this, "Wystąpił błąd.\n" + ex.Message, "Eksport do pliku XLSX", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			// przerwanie informacji o eksporcie
			m_bProcessing = false;
			
			lWait.Visible = false;
			this.Cursor = oldCursor;
			this.Refresh();
			
			MessageBox.Show(this,"Eksport został wykonany poprawnie.", "Eksport do pliku XLSX", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		#endregion
		
		#region Private Classes
		
		/// <summary>
		/// Resolves each serialized type by name. It accepts only types from DatabaseConfig's
		/// assembly, primitives, enums, string, decimal, DateTime and Guid, or arrays of these;
		/// anything else throws SerializationException. Adding a field of another type, such as a
		/// generic framework collection, to DatabaseConfig would make every load fall back to
		/// default settings.
		/// </summary>
		private sealed class ConfigSerializationBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
				if (type == null) {
					throw new SerializationException(string.Format("Niedozwolony typ '{0}'.", typeName));
				}
				
				Type elementType = type.IsArray ? type.GetElementType() : type;
				if (elementType.Assembly == typeof(DatabaseConfig).Assembly || elementType.IsPrimitive || elementType.IsEnum
				    || elementType == typeof(string) || elementType == typeof(decimal) || elementType == typeof(DateTime) || elementType == typeof(Guid)) {
					return type;
				}
				
				throw new SerializationException(string.Format("Niedozwolony typ '{0}'.", typeName));
			}
		}
		
		#endregion
	}
}
