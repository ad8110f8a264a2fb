/*
 * Lets the user edit report settings in a three-tab dialog and manage rotation rules stored in the
 * ruch_RegulyRotacji table. On load it opens one SqlConnection from the supplied DatabaseConfig,
 * copies the saved Parameters into the checkboxes and radio buttons, and fills the rules grid. The
 * same open connection is shared with the rule editor dialog and the delete command, and it is
 * closed and disposed only when the form closes. OK builds a new Parameters object from the
 * controls and writes it, while rule add, edit and delete reload the grid after each change.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace RuchTowarow
{
	public class frmParameters : Form
	{
		/// <summary>
		/// Set once by the constructor and read in Load to build the connection string.
		/// </summary>
		private DatabaseConfig _dbConfig = null;
		/// <summary>
		/// Opened in Load and disposed in FormClosed; every grid query, rule dialog and delete in
		/// this form depends on it being open in between.
		/// </summary>
		private SqlConnection _connection;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox chWartoscMagZakupow;
		private System.Windows.Forms.CheckBox chWartoscZakupow;
		private System.Windows.Forms.CheckBox chIloscKupiona;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rbWartosc;
		private System.Windows.Forms.RadioButton rbFormula;
		private System.Windows.Forms.CheckBox chStanPoczatkowy;
		private System.Windows.Forms.CheckBox chWartoscMagKoncowa;
		private System.Windows.Forms.CheckBox chStanKoncowy;
		private System.Windows.Forms.CheckBox chWartoscMagSprzedazy;
		private System.Windows.Forms.CheckBox chWartoscSprzedazy;
		private System.Windows.Forms.CheckBox chIloscSprzedana;
		private System.Windows.Forms.CheckBox chWartoscMagWydan;
		private System.Windows.Forms.CheckBox chWartoscWydan;
		private System.Windows.Forms.CheckBox chIloscWydana;
		private System.Windows.Forms.CheckBox chWartoscMagPrzyjec;
		private System.Windows.Forms.CheckBox chWartoscPrzyjec;
		private System.Windows.Forms.CheckBox chIloscPrzyjeta;
		private System.Windows.Forms.CheckBox chWartoscMagPoczatkowa;
		private System.Windows.Forms.CheckBox chGrupa;
		private System.Windows.Forms.CheckBox chNazwa;
		private System.Windows.Forms.CheckBox chSymbol;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.CheckBox chIloscWydanWew;
		private System.Windows.Forms.CheckBox chIloscPrzyjecWew;
		private System.Windows.Forms.CheckBox chK_N;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button cmdDeleteRegula;
		private System.Windows.Forms.Button cmdUpdateRegula;
		private System.Windows.Forms.Button cmdAddRegula;
		private Dalrilin.GridView _gridViewRotacje;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		
		/// <summary>
		/// Only stores the configuration; no database work happens until the Load event.
		/// </summary>
		public frmParameters(DatabaseConfig dbConfig)
		{
			InitializeComponent();

			_dbConfig = dbConfig;
		}

		#region Form Events

		private void FrmParametersLoad(object sender, System.EventArgs e)
		{
			try
			{
				// Opening here, before Parameters.Read and SetDataRotacje, is required because
				// both use this connection.
				_connection = new SqlConnection(_dbConfig.CreateConnectionString());
				_connection.Open();

				Parameters param = new Parameters(_connection);
				param.Read();

				chNazwa.Checked = param.ColNazwaTowaru;
				chGrupa.Checked = param.ColGrupaTowarow;
				chStanPoczatkowy.Checked = param.ColStanPoczatkowy;
				chWartoscMagPoczatkowa.Checked = param.ColWartoscMagPoczatkowa;
				chIloscPrzyjeta.Checked = param.ColIloscPrzyjeta;
				chWartoscPrzyjec.Checked = param.ColWartoscPrzyjec;
				chWartoscMagPrzyjec.Checked = param.ColWartoscMagPrzyjec;
				chIloscKupiona.Checked = param.ColIloscKupiona;
				chWartoscZakupow.Checked = param.ColWartoscZakupow;
				chWartoscMagZakupow.Checked = param.ColWartoscMagZakupow;
				chIloscWydana.Checked = param.ColIloscWydana;
				chWartoscWydan.Checked = param.ColWartoscWydan;
				chWartoscMagWydan.Checked = param.ColWartoscMagWydan;
				chIloscSprzedana.Checked = param.ColIloscSprzedana;
				chWartoscSprzedazy.Checked = param.ColWartoscSprzedazy;
				chWartoscMagSprzedazy.Checked = param.ColWartoscMagSprzedazy;
				chStanKoncowy.Checked = param.ColStanKoncowy;
				chWartoscMagKoncowa.Checked = param.ColWartoscMagKoncowa;
				chIloscPrzyjecWew.Checked = param.ColIloscPrzyjecWew;
				chIloscWydanWew.Checked = param.ColIloscWydanWew;
				chK_N.Checked = param.ColSuma_K_N;

				// The two radio buttons share tabPage2, so checking one clears the other; a false
				// flag therefore always selects the formula option.
				if (param.EksportPodsumowanieWartosc)
				{
					rbWartosc.Checked = true;
				}
				else
				{
					rbFormula.Checked = true;
				}

				// Runs last so the grid is filled only after the connection is open and the
				// settings are shown.
				SetDataRotacje();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// The button's DialogResult is OK, so after this handler writes the settings the dialog
		/// closes with OK.
		/// </summary>
		private void CmdOKClick(object sender, System.EventArgs e)
		{
			// Built without the form's connection; settings go from the controls straight into
			// Write, and nothing is read back first.
			Parameters param = new Parameters(null);

			param.ColNazwaTowaru = chNazwa.Checked;
			param.ColGrupaTowarow = chGrupa.Checked;
			param.ColStanPoczatkowy = chStanPoczatkowy.Checked;
			param.ColWartoscMagPoczatkowa = chWartoscMagPoczatkowa.Checked;
			param.ColIloscPrzyjeta = chIloscPrzyjeta.Checked;
			param.ColWartoscPrzyjec = chWartoscPrzyjec.Checked;
			param.ColWartoscMagPrzyjec = chWartoscMagPrzyjec.Checked;
			param.ColIloscKupiona = chIloscKupiona.Checked;
			param.ColWartoscZakupow = chWartoscZakupow.Checked;
			param.ColWartoscMagZakupow = chWartoscMagZakupow.Checked;
			param.ColIloscWydana = chIloscWydana.Checked;
			param.ColWartoscWydan = chWartoscWydan.Checked;
			param.ColWartoscMagWydan = chWartoscMagWydan.Checked;
			param.ColIloscSprzedana = chIloscSprzedana.Checked;
			param.ColWartoscSprzedazy = chWartoscSprzedazy.Checked;
			param.ColWartoscMagSprzedazy = chWartoscMagSprzedazy.Checked;
			param.ColStanKoncowy = chStanKoncowy.Checked;
			param.ColWartoscMagKoncowa = chWartoscMagKoncowa.Checked;
			param.ColIloscPrzyjecWew = chIloscPrzyjecWew.Checked;
			param.ColIloscWydanWew = chIloscWydanWew.Checked;
			param.ColSuma_K_N = chK_N.Checked;

			// Both export flags are written so they stay opposite: exactly one is true after OK.
			if (rbWartosc.Checked)
			{
				param.EksportPodsumowanieWartosc = true;
				param.EksportPodsumowanieFormula = false;
			}
			else
			{
				param.EksportPodsumowanieWartosc = false;
				param.EksportPodsumowanieFormula = true;
			}

			param.Write();
		}

		/// <summary>
		/// Skips work if Load never assigned a connection; otherwise closes an open connection,
		/// disposes it and clears the field.
		/// </summary>
		private void frmParameters_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_connection != null)
			{
				if (_connection.State == ConnectionState.Open)
				{
					_connection.Close();
				}
				_connection.Dispose();
				_connection = null;
			}
		}

		#endregion

		#region Grid Rotacje

		/// <summary>
		/// Ustawia dane grida z rotacjami
		/// </summary>
		private void SetDataRotacje()
		{
			// The inner join lists only rules whose rr_GrupaTowId matches a row in sl_GrupaTw, so
			// a rule with a missing group does not show.
			DataView dv = DataInterface.GetDataView(_connection, 
				"SELECT rr_Id, grt_Nazwa, rr_IloscDni, rr_Kolor FROM ruch_RegulyRotacji INNER JOIN sl_GrupaTw ON ruch_RegulyRotacji.rr_GrupaTowId = sl_GrupaTw.grt_Id");

			// FormatGridRotacje reads the table name and column indexes through the grid's data
			// view, so it must run after the source is assigned.
			_gridViewRotacje.DataSource = dv;
			FormatGridRotacje();

			_gridViewRotacje.SortAscent = true;
			// Index 1 in the SELECT order is grt_Nazwa, so the rules are sorted ascending by group
			// name after each reload.
			_gridViewRotacje.SortedColumn = 1;
			_gridViewRotacje.MakeSort();

			//ustawienie aktywnej kontrolki na grida
			ActiveControl = _gridViewRotacje;
			// Focus follows ActiveControl so the grid is ready for keyboard selection after every
			// refresh.
			_gridViewRotacje.Focus();
		}

		/// <summary>
		/// Formatuje widok grida
		/// </summary>
		private void FormatGridRotacje()
		{
			DataGridTableStyle ts = new DataGridTableStyle();
			{
				ts.AllowSorting = false;
				ts.ColumnHeadersVisible = true;
				ts.RowHeadersVisible = false;
				ts.DataGrid = _gridViewRotacje;
				ts.ForeColor = _gridViewRotacje.ForeColor;
				ts.AlternatingBackColor = Color.FromArgb(240, 240, 240);
				ts.BackColor = Color.FromArgb(255, 255, 255);
				ts.GridLineColor = Color.FromArgb(231, 231, 234);
				ts.HeaderBackColor = Color.FromArgb(128, 128, 128);
				ts.HeaderForeColor = Color.FromArgb(255, 255, 255);
				ts.SelectionBackColor = Color.FromArgb(12, 7, 169);
				ts.SelectionForeColor = Color.FromArgb(255, 255, 255);
				ts.ReadOnly = true;
				ts.RowHeaderWidth = 0;
				// A DataGridTableStyle applies only when MappingName equals the bound list's name,
				// which for a DataView is its table's name.
				ts.MappingName = _gridViewRotacje.dataView.Table.TableName;

				// STRZAŁKA
				Dalrilin.ArrowColumn cs_Arrow = new Dalrilin.ArrowColumn(_gridViewRotacje);
				cs_Arrow.Width = 20;
				// Mapped to rr_Id with an empty header and width 20, giving a narrow marker column
				// before the visible data.
				cs_Arrow.MappingName = "rr_Id";
				cs_Arrow.HeaderText = string.Empty;
				// Add column style to the table style.
				ts.GridColumnStyles.Add(cs_Arrow);

				// NAZWA GRUPY TOWAROWEJ
				Dalrilin.TextColumn cs_Nazwa = new Dalrilin.TextColumn(_gridViewRotacje, _gridViewRotacje.Font);
				cs_Nazwa.MappingName = "grt_Nazwa";
				cs_Nazwa.HeaderText = "Grupa towarowa";
				// ListNumber takes the column's position in the underlying table: for this query
				// grt_Nazwa is 1, rr_IloscDni 2 and rr_Kolor 3; IndexOf gives -1 if the name is
				// absent.
				cs_Nazwa.ListNumber = _gridViewRotacje.dataView.Table.Columns.IndexOf(cs_Nazwa.MappingName);
				cs_Nazwa.Width = 250;
				ts.GridColumnStyles.Add(cs_Nazwa);

				// ILOŚĆ DNI
				Dalrilin.TextColumn cs_Ilosc = new Dalrilin.TextColumn(_gridViewRotacje, _gridViewRotacje.Font);
				cs_Ilosc.MappingName = "rr_IloscDni";
				cs_Ilosc.HeaderText = "Ilość dni bez rotacji";
				cs_Ilosc.ListNumber = _gridViewRotacje.dataView.Table.Columns.IndexOf(cs_Ilosc.MappingName);
				cs_Ilosc.StringAlignment = StringAlignment.Center;
				cs_Ilosc.Width = 250;
				ts.GridColumnStyles.Add(cs_Ilosc);

				// KOLOR ZAZNACZENIA
				Dalrilin.ColorColumn cs_Color= new Dalrilin.ColorColumn(_gridViewRotacje);
				cs_Color.MappingName  = "rr_Kolor";
				cs_Color.HeaderText   = "Kolor zaznaczenia";
				cs_Color.ListNumber   = _gridViewRotacje.dataView.Table.Columns.IndexOf(cs_Color.MappingName);
				cs_Color.Width = 250;
				ts.GridColumnStyles.Add(cs_Color);

				// Add the new GridTableStyle to the GridControl.
				_gridViewRotacje.TableStyles.Clear();
				// Clearing first replaces the designer's style and any earlier one, so repeated
				// refreshes do not pile up table styles.
				_gridViewRotacje.TableStyles.Add(ts);
			}
		}

		#endregion

		#region Reguly rotacji cd

		private void cmdAddRegula_Click(object sender, System.EventArgs e)
		{
			// The child dialog gets the open shared connection; it is not disposed here, only the
			// dialog is.
			using (frmRegulaRotacji f = new frmRegulaRotacji(_connection)) 
			{
				if(f.ShowDialog(this) == DialogResult.OK) 
				{
					// The grid reloads only on OK, so a cancelled dialog leaves the current rows
					// and selection as they are.
					SetDataRotacje();	// refresh Regulu
				}
			}
		}

		private void cmdUpdateRegula_Click(object sender, System.EventArgs e)
		{
			int iId = 0;
			if (_gridViewRotacje.dataView.Count<1) return;  // grid is empty
			// A row whose rr_Id text is not an integer, such as an empty value, makes the command
			// do nothing without a message.
			if (!int.TryParse(_gridViewRotacje.dataView[_gridViewRotacje.CurrentRowIndex]["rr_Id"].ToString() ,out iId))
				return;

			using (frmRegulaRotacji f = new frmRegulaRotacji(_connection)) 
			{
				// Passing the id makes the same dialog used for adding work on an existing rule.
				f.Identyfikator = iId;
				if(f.ShowDialog(this) == DialogResult.OK) 
				{
					SetDataRotacje();	// refresh Regulu
				}
			}
		}

		private void cmdDeleteRegula_Click(object sender, System.EventArgs e)
		{
			int iId = 0;
			if (_gridViewRotacje.dataView.Count < 1) return;  // grid is empty
			if (!int.TryParse(_gridViewRotacje.dataView[_gridViewRotacje.CurrentRowIndex]["rr_Id"].ToString(), out iId))
				return;

			// Button2 (No) is the default, so pressing Enter at either prompt cancels; the delete
			// needs two Yes answers.
			if (MessageBox.Show(this, "Czy na pewno usunąć wybraną regułę?", "Usunięcie reguły", 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==DialogResult.No) 
			{
				return;
			}

			if (MessageBox.Show(this, "Ostatnie ostrzeżenie !!!\nKontynuować usunięcie?", "Usunięcie reguły",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return;
			}

			// The id comes from int.TryParse, so only an integer is placed into the statement; the
			// grid reloads right after the row is removed.
			using (SqlCommand sqlCommand = new SqlCommand(string.Format("DELETE FROM ruch_RegulyRotacji WHERE rr_Id = {0}", iId), _connection))
			{
				sqlCommand.ExecuteNonQuery();
				SetDataRotacje();
			}

			// ustawienie aktywnego wiersza
			if (_gridViewRotacje.Count > 1)
			{
				if (_gridViewRotacje.CurrentRowIndex < _gridViewRotacje.Count-1)
				{
					_gridViewRotacje.CurrentRowIndex += 1;
				}
				else if (_gridViewRotacje.CurrentRowIndex > 0)
				{
					_gridViewRotacje.CurrentRowIndex -= 1;
				}
			}
		}
		#endregion

		/// <summary>
		/// Releases designer components; the database connection is handled separately in
		/// FormClosed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the three tabs, places every checkbox and button, and wires the OK, rule buttons,
		/// Load and FormClosed handlers used above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParameters));
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.chSymbol = new System.Windows.Forms.CheckBox();
			this.chNazwa = new System.Windows.Forms.CheckBox();
			this.chGrupa = new System.Windows.Forms.CheckBox();
			this.chWartoscMagPoczatkowa = new System.Windows.Forms.CheckBox();
			this.chIloscPrzyjeta = new System.Windows.Forms.CheckBox();
			this.chWartoscPrzyjec = new System.Windows.Forms.CheckBox();
			this.chWartoscMagPrzyjec = new System.Windows.Forms.CheckBox();
			this.chIloscWydana = new System.Windows.Forms.CheckBox();
			this.chWartoscWydan = new System.Windows.Forms.CheckBox();
			this.chWartoscMagWydan = new System.Windows.Forms.CheckBox();
			this.chIloscSprzedana = new System.Windows.Forms.CheckBox();
			this.chWartoscSprzedazy = new System.Windows.Forms.CheckBox();
			this.chWartoscMagSprzedazy = new System.Windows.Forms.CheckBox();
			this.chStanKoncowy = new System.Windows.Forms.CheckBox();
			this.chWartoscMagKoncowa = new System.Windows.Forms.CheckBox();
			this.chStanPoczatkowy = new System.Windows.Forms.CheckBox();
			this.chK_N = new System.Windows.Forms.CheckBox();
			this.chIloscWydanWew = new System.Windows.Forms.CheckBox();
			this.chIloscPrzyjecWew = new System.Windows.Forms.CheckBox();
			this.chIloscKupiona = new System.Windows.Forms.CheckBox();
			this.chWartoscZakupow = new System.Windows.Forms.CheckBox();
			this.chWartoscMagZakupow = new System.Windows.Forms.CheckBox();
			this.rbFormula = new System.Windows.Forms.RadioButton();
			this.rbWartosc = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.cmdDeleteRegula = new System.Windows.Forms.Button();
			this.cmdUpdateRegula = new System.Windows.Forms.Button();
			this.cmdAddRegula = new System.Windows.Forms.Button();
			this._gridViewRotacje = new Dalrilin.GridView();
			this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gridViewRotacje)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(857, 8);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 25);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "&OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(857, 35);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 25);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "&Anuluj";
			this.cmdCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(242, 13);
			this.label1.TabIndex = 19;
			this.label1.Text = "Zaznacz kolumny, które mają zostać wyświetlone:";
			// 
			// chSymbol
			// 
			this.chSymbol.AutoSize = true;
			this.chSymbol.Checked = true;
			this.chSymbol.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chSymbol.Enabled = false;
			this.chSymbol.Location = new System.Drawing.Point(15, 32);
			this.chSymbol.Name = "chSymbol";
			this.chSymbol.Size = new System.Drawing.Size(95, 17);
			this.chSymbol.TabIndex = 0;
			this.chSymbol.Text = "Symbol towaru";
			this.chSymbol.UseVisualStyleBackColor = true;
			// 
			// chNazwa
			// 
			this.chNazwa.AutoSize = true;
			this.chNazwa.Location = new System.Drawing.Point(15, 54);
			this.chNazwa.Name = "chNazwa";
			this.chNazwa.Size = new System.Drawing.Size(94, 17);
			this.chNazwa.TabIndex = 1;
			this.chNazwa.Text = "Nazwa towaru";
			this.chNazwa.UseVisualStyleBackColor = true;
			// 
			// chGrupa
			// 
			this.chGrupa.AutoSize = true;
			this.chGrupa.Location = new System.Drawing.Point(15, 76);
			this.chGrupa.Name = "chGrupa";
			this.chGrupa.Size = new System.Drawing.Size(98, 17);
			this.chGrupa.TabIndex = 2;
			this.chGrupa.Text = "Grupa towarów";
			this.chGrupa.UseVisualStyleBackColor = true;
			// 
			// chWartoscMagPoczatkowa
			// 
			this.chWartoscMagPoczatkowa.AutoSize = true;
			this.chWartoscMagPoczatkowa.Location = new System.Drawing.Point(15, 120);
			this.chWartoscMagPoczatkowa.Name = "chWartoscMagPoczatkowa";
			this.chWartoscMagPoczatkowa.Size = new System.Drawing.Size(208, 17);
			this.chWartoscMagPoczatkowa.TabIndex = 4;
			this.chWartoscMagPoczatkowa.Text = "(B) Wartość magazynowa początkowa";
			this.chWartoscMagPoczatkowa.UseVisualStyleBackColor = true;
			// 
			// chIloscPrzyjeta
			// 
			this.chIloscPrzyjeta.AutoSize = true;
			this.chIloscPrzyjeta.Location = new System.Drawing.Point(15, 142);
			this.chIloscPrzyjeta.Name = "chIloscPrzyjeta";
			this.chIloscPrzyjeta.Size = new System.Drawing.Size(103, 17);
			this.chIloscPrzyjeta.TabIndex = 5;
			this.chIloscPrzyjeta.Text = "(C) Ilość przyjęta";
			this.chIloscPrzyjeta.UseVisualStyleBackColor = true;
			// 
			// chWartoscPrzyjec
			// 
			this.chWartoscPrzyjec.AutoSize = true;
			this.chWartoscPrzyjec.Location = new System.Drawing.Point(234, 54);
			this.chWartoscPrzyjec.Name = "chWartoscPrzyjec";
			this.chWartoscPrzyjec.Size = new System.Drawing.Size(118, 17);
			this.chWartoscPrzyjec.TabIndex = 7;
			this.chWartoscPrzyjec.Text = "(E) Wartość przyjęć";
			this.chWartoscPrzyjec.UseVisualStyleBackColor = true;
			// 
			// chWartoscMagPrzyjec
			// 
			this.chWartoscMagPrzyjec.AutoSize = true;
			this.chWartoscMagPrzyjec.Location = new System.Drawing.Point(234, 76);
			this.chWartoscMagPrzyjec.Name = "chWartoscMagPrzyjec";
			this.chWartoscMagPrzyjec.Size = new System.Drawing.Size(182, 17);
			this.chWartoscMagPrzyjec.TabIndex = 8;
			this.chWartoscMagPrzyjec.Text = "(F) Wartość magazynowa przyjęć";
			this.chWartoscMagPrzyjec.UseVisualStyleBackColor = true;
			// 
			// chIloscWydana
			// 
			this.chIloscWydana.AutoSize = true;
			this.chIloscWydana.Location = new System.Drawing.Point(448, 32);
			this.chIloscWydana.Name = "chIloscWydana";
			this.chIloscWydana.Size = new System.Drawing.Size(102, 17);
			this.chIloscWydana.TabIndex = 12;
			this.chIloscWydana.Text = "(J) Ilość wydana";
			this.chIloscWydana.UseVisualStyleBackColor = true;
			// 
			// chWartoscWydan
			// 
			this.chWartoscWydan.AutoSize = true;
			this.chWartoscWydan.Location = new System.Drawing.Point(448, 76);
			this.chWartoscWydan.Name = "chWartoscWydan";
			this.chWartoscWydan.Size = new System.Drawing.Size(115, 17);
			this.chWartoscWydan.TabIndex = 14;
			this.chWartoscWydan.Text = "(L) Wartość wydań";
			this.chWartoscWydan.UseVisualStyleBackColor = true;
			// 
			// chWartoscMagWydan
			// 
			this.chWartoscMagWydan.AutoSize = true;
			this.chWartoscMagWydan.Location = new System.Drawing.Point(448, 98);
			this.chWartoscMagWydan.Name = "chWartoscMagWydan";
			this.chWartoscMagWydan.Size = new System.Drawing.Size(183, 17);
			this.chWartoscMagWydan.TabIndex = 15;
			this.chWartoscMagWydan.Text = "(M) Wartość magazynowa wydań";
			this.chWartoscMagWydan.UseVisualStyleBackColor = true;
			// 
			// chIloscSprzedana
			// 
			this.chIloscSprzedana.AutoSize = true;
			this.chIloscSprzedana.Location = new System.Drawing.Point(448, 120);
			this.chIloscSprzedana.Name = "chIloscSprzedana";
			this.chIloscSprzedana.Size = new System.Drawing.Size(117, 17);
			this.chIloscSprzedana.TabIndex = 16;
			this.chIloscSprzedana.Text = "(N) Ilość sprzedana";
			this.chIloscSprzedana.UseVisualStyleBackColor = true;
			// 
			// chWartoscSprzedazy
			// 
			this.chWartoscSprzedazy.AutoSize = true;
			this.chWartoscSprzedazy.Location = new System.Drawing.Point(448, 142);
			this.chWartoscSprzedazy.Name = "chWartoscSprzedazy";
			this.chWartoscSprzedazy.Size = new System.Drawing.Size(133, 17);
			this.chWartoscSprzedazy.TabIndex = 17;
			this.chWartoscSprzedazy.Text = "(O) Wartość sprzedaży";
			this.chWartoscSprzedazy.UseVisualStyleBackColor = true;
			// 
			// chWartoscMagSprzedazy
			// 
			this.chWartoscMagSprzedazy.AutoSize = true;
			this.chWartoscMagSprzedazy.Location = new System.Drawing.Point(638, 32);
			this.chWartoscMagSprzedazy.Name = "chWartoscMagSprzedazy";
			this.chWartoscMagSprzedazy.Size = new System.Drawing.Size(197, 17);
			this.chWartoscMagSprzedazy.TabIndex = 18;
			this.chWartoscMagSprzedazy.Text = "(P) Wartość magazynowa sprzedaży";
			this.chWartoscMagSprzedazy.UseVisualStyleBackColor = true;
			// 
			// chStanKoncowy
			// 
			this.chStanKoncowy.AutoSize = true;
			this.chStanKoncowy.Location = new System.Drawing.Point(638, 54);
			this.chStanKoncowy.Name = "chStanKoncowy";
			this.chStanKoncowy.Size = new System.Drawing.Size(111, 17);
			this.chStanKoncowy.TabIndex = 19;
			this.chStanKoncowy.Text = "(R) Stan końcowy";
			this.chStanKoncowy.UseVisualStyleBackColor = true;
			// 
			// chWartoscMagKoncowa
			// 
			this.chWartoscMagKoncowa.AutoSize = true;
			this.chWartoscMagKoncowa.Location = new System.Drawing.Point(638, 76);
			this.chWartoscMagKoncowa.Name = "chWartoscMagKoncowa";
			this.chWartoscMagKoncowa.Size = new System.Drawing.Size(194, 17);
			this.chWartoscMagKoncowa.TabIndex = 20;
			this.chWartoscMagKoncowa.Text = "(S) Wartość magazynowa końcowa";
			this.chWartoscMagKoncowa.UseVisualStyleBackColor = true;
			// 
			// chStanPoczatkowy
			// 
			this.chStanPoczatkowy.AutoSize = true;
			this.chStanPoczatkowy.Location = new System.Drawing.Point(15, 98);
			this.chStanPoczatkowy.Name = "chStanPoczatkowy";
			this.chStanPoczatkowy.Size = new System.Drawing.Size(124, 17);
			this.chStanPoczatkowy.TabIndex = 3;
			this.chStanPoczatkowy.Text = "(A) Stan początkowy";
			this.chStanPoczatkowy.UseVisualStyleBackColor = true;
			// 
			// chK_N
			// 
			this.chK_N.AutoSize = true;
			this.chK_N.Location = new System.Drawing.Point(638, 99);
			this.chK_N.Name = "chK_N";
			this.chK_N.Size = new System.Drawing.Size(59, 17);
			this.chK_N.TabIndex = 21;
			this.chK_N.Text = "(K + N)";
			this.chK_N.UseVisualStyleBackColor = true;
			// 
			// chIloscWydanWew
			// 
			this.chIloscWydanWew.AutoSize = true;
			this.chIloscWydanWew.Location = new System.Drawing.Point(448, 52);
			this.chIloscWydanWew.Name = "chIloscWydanWew";
			this.chIloscWydanWew.Size = new System.Drawing.Size(169, 17);
			this.chIloscWydanWew.TabIndex = 13;
			this.chIloscWydanWew.Text = "(K) Ilość wydań wewnętrznych";
			this.chIloscWydanWew.UseVisualStyleBackColor = true;
			// 
			// chIloscPrzyjecWew
			// 
			this.chIloscPrzyjecWew.AutoSize = true;
			this.chIloscPrzyjecWew.Location = new System.Drawing.Point(234, 32);
			this.chIloscPrzyjecWew.Name = "chIloscPrzyjecWew";
			this.chIloscPrzyjecWew.Size = new System.Drawing.Size(172, 17);
			this.chIloscPrzyjecWew.TabIndex = 6;
			this.chIloscPrzyjecWew.Text = "(D) Ilość przyjęć wewnętrznych";
			this.chIloscPrzyjecWew.UseVisualStyleBackColor = true;
			// 
			// chIloscKupiona
			// 
			this.chIloscKupiona.AutoSize = true;
			this.chIloscKupiona.Location = new System.Drawing.Point(234, 98);
			this.chIloscKupiona.Name = "chIloscKupiona";
			this.chIloscKupiona.Size = new System.Drawing.Size(106, 17);
			this.chIloscKupiona.TabIndex = 9;
			this.chIloscKupiona.Text = "(G) Ilość kupiona";
			this.chIloscKupiona.UseVisualStyleBackColor = true;
			// 
			// chWartoscZakupow
			// 
			this.chWartoscZakupow.AutoSize = true;
			this.chWartoscZakupow.Location = new System.Drawing.Point(234, 120);
			this.chWartoscZakupow.Name = "chWartoscZakupow";
			this.chWartoscZakupow.Size = new System.Drawing.Size(129, 17);
			this.chWartoscZakupow.TabIndex = 10;
			this.chWartoscZakupow.Text = "(H) Wartość zakupów";
			this.chWartoscZakupow.UseVisualStyleBackColor = true;
			// 
			// chWartoscMagZakupow
			// 
			this.chWartoscMagZakupow.AutoSize = true;
			this.chWartoscMagZakupow.Location = new System.Drawing.Point(234, 142);
			this.chWartoscMagZakupow.Name = "chWartoscMagZakupow";
			this.chWartoscMagZakupow.Size = new System.Drawing.Size(189, 17);
			this.chWartoscMagZakupow.TabIndex = 11;
			this.chWartoscMagZakupow.Text = "(I) Wartość magazynowa zakupów";
			this.chWartoscMagZakupow.UseVisualStyleBackColor = true;
			// 
			// rbFormula
			// 
			this.rbFormula.AutoSize = true;
			this.rbFormula.Location = new System.Drawing.Point(378, 14);
			this.rbFormula.Name = "rbFormula";
			this.rbFormula.Size = new System.Drawing.Size(125, 17);
			this.rbFormula.TabIndex = 2;
			this.rbFormula.Text = "formuła obliczeniowa";
			this.rbFormula.UseVisualStyleBackColor = true;
			// 
			// rbWartosc
			// 
			this.rbWartosc.AutoSize = true;
			this.rbWartosc.Checked = true;
			this.rbWartosc.Location = new System.Drawing.Point(201, 14);
			this.rbWartosc.Name = "rbWartosc";
			this.rbWartosc.Size = new System.Drawing.Size(156, 17);
			this.rbWartosc.TabIndex = 1;
			this.rbWartosc.TabStop = true;
			this.rbWartosc.Text = "obliczone wartości liczbowe";
			this.rbWartosc.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(180, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Eksport podsumowania kolumn jako:";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(3, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(849, 200);
			this.tabControl1.TabIndex = 4;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.chK_N);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.chIloscWydanWew);
			this.tabPage1.Controls.Add(this.chIloscSprzedana);
			this.tabPage1.Controls.Add(this.chIloscPrzyjecWew);
			this.tabPage1.Controls.Add(this.chWartoscSprzedazy);
			this.tabPage1.Controls.Add(this.chIloscKupiona);
			this.tabPage1.Controls.Add(this.chWartoscMagWydan);
			this.tabPage1.Controls.Add(this.chWartoscZakupow);
			this.tabPage1.Controls.Add(this.chWartoscMagSprzedazy);
			this.tabPage1.Controls.Add(this.chWartoscMagZakupow);
			this.tabPage1.Controls.Add(this.chWartoscWydan);
			this.tabPage1.Controls.Add(this.chStanKoncowy);
			this.tabPage1.Controls.Add(this.chNazwa);
			this.tabPage1.Controls.Add(this.chIloscWydana);
			this.tabPage1.Controls.Add(this.chWartoscMagPoczatkowa);
			this.tabPage1.Controls.Add(this.chWartoscMagKoncowa);
			this.tabPage1.Controls.Add(this.chSymbol);
			this.tabPage1.Controls.Add(this.chWartoscMagPrzyjec);
			this.tabPage1.Controls.Add(this.chIloscPrzyjeta);
			this.tabPage1.Controls.Add(this.chGrupa);
			this.tabPage1.Controls.Add(this.chStanPoczatkowy);
			this.tabPage1.Controls.Add(this.chWartoscPrzyjec);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(841, 174);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Widoczność kolumn";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.rbFormula);
			this.tabPage2.Controls.Add(this.label2);
			this.tabPage2.Controls.Add(this.rbWartosc);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(841, 174);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Eksport do pliku XLSX";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.cmdDeleteRegula);
			this.tabPage3.Controls.Add(this.cmdUpdateRegula);
			this.tabPage3.Controls.Add(this.cmdAddRegula);
			this.tabPage3.Controls.Add(this._gridViewRotacje);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(841, 174);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Reguły rotacji";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// cmdDeleteRegula
			// 
			this.cmdDeleteRegula.Image = ((System.Drawing.Image)(resources.GetObject("cmdDeleteRegula.Image")));
			this.cmdDeleteRegula.Location = new System.Drawing.Point(806, 73);
			this.cmdDeleteRegula.Name = "cmdDeleteRegula";
			this.cmdDeleteRegula.Size = new System.Drawing.Size(32, 32);
			this.cmdDeleteRegula.TabIndex = 8;
			this.cmdDeleteRegula.UseVisualStyleBackColor = true;
			this.cmdDeleteRegula.Click += new System.EventHandler(this.cmdDeleteRegula_Click);
			// 
			// cmdUpdateRegula
			// 
			this.cmdUpdateRegula.Image = ((System.Drawing.Image)(resources.GetObject("cmdUpdateRegula.Image")));
			this.cmdUpdateRegula.Location = new System.Drawing.Point(806, 38);
			this.cmdUpdateRegula.Name = "cmdUpdateRegula";
			this.cmdUpdateRegula.Size = new System.Drawing.Size(32, 32);
			this.cmdUpdateRegula.TabIndex = 7;
			this.cmdUpdateRegula.UseVisualStyleBackColor = true;
			this.cmdUpdateRegula.Click += new System.EventHandler(this.cmdUpdateRegula_Click);
			// 
			// cmdAddRegula
			// 
			this.cmdAddRegula.Image = ((System.Drawing.Image)(resources.GetObject("cmdAddRegula.Image")));
			this.cmdAddRegula.Location = new System.Drawing.Point(806, 3);
			this.cmdAddRegula.Name = "cmdAddRegula";
			this.cmdAddRegula.Size = new System.Drawing.Size(32, 32);
			this.cmdAddRegula.TabIndex = 6;
			this.cmdAddRegula.UseVisualStyleBackColor = true;
			this.cmdAddRegula.Click += new System.EventHandler(this.cmdAddRegula_Click);
			// 
			// _gridViewRotacje
			// 
			this._gridViewRotacje.AllowSorting = false;
			this._gridViewRotacje.AlternatingBackColor = System.Drawing.Color.FromArgb(247, 247, 248);
			this._gridViewRotacje.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this._gridViewRotacje.BackgroundColor = System.Drawing.SystemColors.Control;
			this._gridViewRotacje.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._gridViewRotacje.CaptionVisible = false;
			this._gridViewRotacje.DataMember = "";
			this._gridViewRotacje.Dock = System.Windows.Forms.DockStyle.Left;
			this._gridViewRotacje.FlatMode = true;
			this._gridViewRotacje.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this._gridViewRotacje.GridLineColor = System.Drawing.Color.FromArgb(231, 231, 234);
			this._gridViewRotacje.HeaderBackColor = System.Drawing.Color.FromArgb(190, 190, 194);
			this._gridViewRotacje.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._gridViewRotacje.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this._gridViewRotacje.Location = new System.Drawing.Point(0, 0);
			this._gridViewRotacje.Name = "_gridViewRotacje";
			this._gridViewRotacje.ReadOnly = true;
			this._gridViewRotacje.RowHeadersVisible = false;
			this._gridViewRotacje.SelectionBackColor = System.Drawing.Color.FromArgb(178, 180, 191);
			this._gridViewRotacje.SelectionForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this._gridViewRotacje.Size = new System.Drawing.Size(800, 174);
			this._gridViewRotacje.TabIndex = 5;
			this._gridViewRotacje.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
				this.dataGridTableStyle2});
			this._gridViewRotacje.TabStop = false;
			// 
			// dataGridTableStyle2
			// 
			this.dataGridTableStyle2.AllowSorting = false;
			this.dataGridTableStyle2.AlternatingBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.dataGridTableStyle2.BackColor = System.Drawing.Color.White;
			this.dataGridTableStyle2.DataGrid = this._gridViewRotacje;
			this.dataGridTableStyle2.GridLineColor = System.Drawing.Color.FromArgb(231, 231, 234);
			this.dataGridTableStyle2.HeaderBackColor = System.Drawing.Color.FromArgb(190, 190, 194);
			this.dataGridTableStyle2.HeaderForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.dataGridTableStyle2.ReadOnly = true;
			this.dataGridTableStyle2.RowHeadersVisible = false;
			this.dataGridTableStyle2.RowHeaderWidth = 0;
			this.dataGridTableStyle2.SelectionBackColor = System.Drawing.Color.MediumOrchid;
			this.dataGridTableStyle2.SelectionForeColor = System.Drawing.Color.Yellow;
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.dataGridTableStyle1.BackColor = System.Drawing.Color.White;
			this.dataGridTableStyle1.DataGrid = this._gridViewRotacje;
			this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.FromArgb(231, 231, 234);
			this.dataGridTableStyle1.HeaderBackColor = System.Drawing.Color.FromArgb(190, 190, 194);
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.dataGridTableStyle1.ReadOnly = true;
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.RowHeaderWidth = 0;
			this.dataGridTableStyle1.SelectionBackColor = System.Drawing.Color.MediumOrchid;
			this.dataGridTableStyle1.SelectionForeColor = System.Drawing.Color.Yellow;
			// 
			// frmParameters
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(937, 211);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmParameters";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Parametry";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmParameters_FormClosed);
			this.Load += new System.EventHandler(this.FrmParametersLoad);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gridViewRotacje)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
