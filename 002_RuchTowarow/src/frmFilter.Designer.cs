namespace RuchTowarow
{
	partial class frmFilter
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtStanPoczatkowy = new System.Windows.Forms.TextBox();
			this.cmbStanPoczatkowy = new System.Windows.Forms.ComboBox();
			this.cmbWartoscMagPoczatkowa = new System.Windows.Forms.ComboBox();
			this.txtWartoscMagPoczatkowa = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtNazwa = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSymbol = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbIloscSprzedana = new System.Windows.Forms.ComboBox();
			this.txtIloscSprzedana = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cmbWartoscSprzedazy = new System.Windows.Forms.ComboBox();
			this.txtWartoscSprzedazy = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cmbWartoscMagSprzedazy = new System.Windows.Forms.ComboBox();
			this.txtWartoscMagSprzedazy = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cmbStanKoncowy = new System.Windows.Forms.ComboBox();
			this.txtStanKoncowy = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cmbWartoscMagKoncowa = new System.Windows.Forms.ComboBox();
			this.txtWartoscMagKoncowa = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cmbWartoscMagPrzyjec = new System.Windows.Forms.ComboBox();
			this.txtWartoscMagPrzyjec = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbWartoscPrzyjec = new System.Windows.Forms.ComboBox();
			this.txtWartoscPrzyjec = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.cmbIloscPrzyjeta = new System.Windows.Forms.ComboBox();
			this.txtIloscPrzyjeta = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.cmbWartoscMagWydan = new System.Windows.Forms.ComboBox();
			this.txtWartoscMagWydan = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.cmbWartoscWydan = new System.Windows.Forms.ComboBox();
			this.txtWartoscWydan = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.cmbIloscWydana = new System.Windows.Forms.ComboBox();
			this.txtIloscWydana = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.cmbWartoscMagZakupow = new System.Windows.Forms.ComboBox();
			this.txtWartoscMagZakupow = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.cmbWartoscZakupow = new System.Windows.Forms.ComboBox();
			this.txtWartoscZakupow = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.cmbIloscKupiona = new System.Windows.Forms.ComboBox();
			this.txtIloscKupiona = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.cmbIloscPrzyjecWew = new System.Windows.Forms.ComboBox();
			this.txtIloscPrzyjecWew = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.cmbIloscWydanWew = new System.Windows.Forms.ComboBox();
			this.txtIloscWydanWew = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.cmbSuma_K_N = new System.Windows.Forms.ComboBox();
			this.txtSuma_K_N = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(424, 12);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(83, 27);
			this.cmdOK.TabIndex = 40;
			this.cmdOK.Text = "&OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(424, 45);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(83, 27);
			this.cmdCancel.TabIndex = 41;
			this.cmdCancel.Text = "&Anuluj";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.label1.Location = new System.Drawing.Point(3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(190, 16);
			this.label1.TabIndex = 40;
			this.label1.Text = "Pokaż pozycje, które zawierają:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 84);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(108, 13);
			this.label5.TabIndex = 43;
			this.label5.Text = "(A) Stan początkowy:";
			// 
			// txtStanPoczatkowy
			// 
			this.txtStanPoczatkowy.Location = new System.Drawing.Point(248, 81);
			this.txtStanPoczatkowy.Name = "txtStanPoczatkowy";
			this.txtStanPoczatkowy.Size = new System.Drawing.Size(168, 20);
			this.txtStanPoczatkowy.TabIndex = 3;
			this.txtStanPoczatkowy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtStanPoczatkowy.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtStanPoczatkowy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtStanPoczatkowy.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// cmbStanPoczatkowy
			// 
			this.cmbStanPoczatkowy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStanPoczatkowy.FormattingEnabled = true;
			this.cmbStanPoczatkowy.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbStanPoczatkowy.Location = new System.Drawing.Point(200, 81);
			this.cmbStanPoczatkowy.Name = "cmbStanPoczatkowy";
			this.cmbStanPoczatkowy.Size = new System.Drawing.Size(46, 21);
			this.cmbStanPoczatkowy.TabIndex = 2;
			// 
			// cmbWartoscMagPoczatkowa
			// 
			this.cmbWartoscMagPoczatkowa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscMagPoczatkowa.FormattingEnabled = true;
			this.cmbWartoscMagPoczatkowa.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscMagPoczatkowa.Location = new System.Drawing.Point(200, 107);
			this.cmbWartoscMagPoczatkowa.Name = "cmbWartoscMagPoczatkowa";
			this.cmbWartoscMagPoczatkowa.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscMagPoczatkowa.TabIndex = 4;
			// 
			// txtWartoscMagPoczatkowa
			// 
			this.txtWartoscMagPoczatkowa.Location = new System.Drawing.Point(248, 107);
			this.txtWartoscMagPoczatkowa.Name = "txtWartoscMagPoczatkowa";
			this.txtWartoscMagPoczatkowa.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscMagPoczatkowa.TabIndex = 5;
			this.txtWartoscMagPoczatkowa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscMagPoczatkowa.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscMagPoczatkowa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscMagPoczatkowa.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(3, 110);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(192, 13);
			this.label10.TabIndex = 44;
			this.label10.Text = "(B) Wartość magazynowa początkowa:";
			// 
			// txtNazwa
			// 
			this.txtNazwa.Location = new System.Drawing.Point(200, 55);
			this.txtNazwa.Name = "txtNazwa";
			this.txtNazwa.Size = new System.Drawing.Size(216, 20);
			this.txtNazwa.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 13);
			this.label2.TabIndex = 42;
			this.label2.Text = "Nazwa towaru:";
			// 
			// txtSymbol
			// 
			this.txtSymbol.Location = new System.Drawing.Point(200, 30);
			this.txtSymbol.Name = "txtSymbol";
			this.txtSymbol.Size = new System.Drawing.Size(216, 20);
			this.txtSymbol.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(79, 13);
			this.label3.TabIndex = 41;
			this.label3.Text = "Symbol towaru:";
			// 
			// cmbIloscSprzedana
			// 
			this.cmbIloscSprzedana.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIloscSprzedana.FormattingEnabled = true;
			this.cmbIloscSprzedana.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbIloscSprzedana.Location = new System.Drawing.Point(200, 425);
			this.cmbIloscSprzedana.Name = "cmbIloscSprzedana";
			this.cmbIloscSprzedana.Size = new System.Drawing.Size(46, 21);
			this.cmbIloscSprzedana.TabIndex = 28;
			// 
			// txtIloscSprzedana
			// 
			this.txtIloscSprzedana.Location = new System.Drawing.Point(248, 425);
			this.txtIloscSprzedana.Name = "txtIloscSprzedana";
			this.txtIloscSprzedana.Size = new System.Drawing.Size(168, 20);
			this.txtIloscSprzedana.TabIndex = 29;
			this.txtIloscSprzedana.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtIloscSprzedana.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtIloscSprzedana.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtIloscSprzedana.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(3, 428);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(101, 13);
			this.label8.TabIndex = 56;
			this.label8.Text = "(N) Ilość sprzedana:";
			// 
			// cmbWartoscSprzedazy
			// 
			this.cmbWartoscSprzedazy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscSprzedazy.FormattingEnabled = true;
			this.cmbWartoscSprzedazy.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscSprzedazy.Location = new System.Drawing.Point(200, 452);
			this.cmbWartoscSprzedazy.Name = "cmbWartoscSprzedazy";
			this.cmbWartoscSprzedazy.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscSprzedazy.TabIndex = 30;
			// 
			// txtWartoscSprzedazy
			// 
			this.txtWartoscSprzedazy.Location = new System.Drawing.Point(248, 452);
			this.txtWartoscSprzedazy.Name = "txtWartoscSprzedazy";
			this.txtWartoscSprzedazy.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscSprzedazy.TabIndex = 31;
			this.txtWartoscSprzedazy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscSprzedazy.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscSprzedazy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscSprzedazy.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 455);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(117, 13);
			this.label6.TabIndex = 57;
			this.label6.Text = "(O) Wartość sprzedaży:";
			// 
			// cmbWartoscMagSprzedazy
			// 
			this.cmbWartoscMagSprzedazy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscMagSprzedazy.FormattingEnabled = true;
			this.cmbWartoscMagSprzedazy.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscMagSprzedazy.Location = new System.Drawing.Point(200, 478);
			this.cmbWartoscMagSprzedazy.Name = "cmbWartoscMagSprzedazy";
			this.cmbWartoscMagSprzedazy.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscMagSprzedazy.TabIndex = 32;
			// 
			// txtWartoscMagSprzedazy
			// 
			this.txtWartoscMagSprzedazy.Location = new System.Drawing.Point(248, 478);
			this.txtWartoscMagSprzedazy.Name = "txtWartoscMagSprzedazy";
			this.txtWartoscMagSprzedazy.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscMagSprzedazy.TabIndex = 33;
			this.txtWartoscMagSprzedazy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscMagSprzedazy.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscMagSprzedazy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscMagSprzedazy.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 481);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(181, 13);
			this.label7.TabIndex = 58;
			this.label7.Text = "(P) Wartość magazynowa sprzedaży:";
			// 
			// cmbStanKoncowy
			// 
			this.cmbStanKoncowy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStanKoncowy.FormattingEnabled = true;
			this.cmbStanKoncowy.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbStanKoncowy.Location = new System.Drawing.Point(200, 504);
			this.cmbStanKoncowy.Name = "cmbStanKoncowy";
			this.cmbStanKoncowy.Size = new System.Drawing.Size(46, 21);
			this.cmbStanKoncowy.TabIndex = 34;
			// 
			// txtStanKoncowy
			// 
			this.txtStanKoncowy.Location = new System.Drawing.Point(248, 504);
			this.txtStanKoncowy.Name = "txtStanKoncowy";
			this.txtStanKoncowy.Size = new System.Drawing.Size(168, 20);
			this.txtStanKoncowy.TabIndex = 35;
			this.txtStanKoncowy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtStanKoncowy.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtStanKoncowy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtStanKoncowy.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(3, 507);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(95, 13);
			this.label9.TabIndex = 59;
			this.label9.Text = "(R) Stan końcowy:";
			// 
			// cmbWartoscMagKoncowa
			// 
			this.cmbWartoscMagKoncowa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscMagKoncowa.FormattingEnabled = true;
			this.cmbWartoscMagKoncowa.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscMagKoncowa.Location = new System.Drawing.Point(200, 530);
			this.cmbWartoscMagKoncowa.Name = "cmbWartoscMagKoncowa";
			this.cmbWartoscMagKoncowa.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscMagKoncowa.TabIndex = 36;
			// 
			// txtWartoscMagKoncowa
			// 
			this.txtWartoscMagKoncowa.Location = new System.Drawing.Point(248, 530);
			this.txtWartoscMagKoncowa.Name = "txtWartoscMagKoncowa";
			this.txtWartoscMagKoncowa.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscMagKoncowa.TabIndex = 37;
			this.txtWartoscMagKoncowa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscMagKoncowa.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscMagKoncowa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscMagKoncowa.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(3, 533);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(178, 13);
			this.label11.TabIndex = 60;
			this.label11.Text = "(S) Wartość magazynowa końcowa:";
			// 
			// cmbWartoscMagPrzyjec
			// 
			this.cmbWartoscMagPrzyjec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscMagPrzyjec.FormattingEnabled = true;
			this.cmbWartoscMagPrzyjec.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscMagPrzyjec.Location = new System.Drawing.Point(200, 213);
			this.cmbWartoscMagPrzyjec.Name = "cmbWartoscMagPrzyjec";
			this.cmbWartoscMagPrzyjec.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscMagPrzyjec.TabIndex = 12;
			// 
			// txtWartoscMagPrzyjec
			// 
			this.txtWartoscMagPrzyjec.Location = new System.Drawing.Point(248, 213);
			this.txtWartoscMagPrzyjec.Name = "txtWartoscMagPrzyjec";
			this.txtWartoscMagPrzyjec.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscMagPrzyjec.TabIndex = 13;
			this.txtWartoscMagPrzyjec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscMagPrzyjec.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscMagPrzyjec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscMagPrzyjec.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 216);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(166, 13);
			this.label4.TabIndex = 48;
			this.label4.Text = "(F) Wartość magazynowa przyjęć:";
			// 
			// cmbWartoscPrzyjec
			// 
			this.cmbWartoscPrzyjec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscPrzyjec.FormattingEnabled = true;
			this.cmbWartoscPrzyjec.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscPrzyjec.Location = new System.Drawing.Point(200, 187);
			this.cmbWartoscPrzyjec.Name = "cmbWartoscPrzyjec";
			this.cmbWartoscPrzyjec.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscPrzyjec.TabIndex = 10;
			// 
			// txtWartoscPrzyjec
			// 
			this.txtWartoscPrzyjec.Location = new System.Drawing.Point(248, 187);
			this.txtWartoscPrzyjec.Name = "txtWartoscPrzyjec";
			this.txtWartoscPrzyjec.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscPrzyjec.TabIndex = 11;
			this.txtWartoscPrzyjec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscPrzyjec.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscPrzyjec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscPrzyjec.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(3, 190);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(102, 13);
			this.label12.TabIndex = 47;
			this.label12.Text = "(E) Wartość przyjęć:";
			// 
			// cmbIloscPrzyjeta
			// 
			this.cmbIloscPrzyjeta.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIloscPrzyjeta.FormattingEnabled = true;
			this.cmbIloscPrzyjeta.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbIloscPrzyjeta.Location = new System.Drawing.Point(200, 134);
			this.cmbIloscPrzyjeta.Name = "cmbIloscPrzyjeta";
			this.cmbIloscPrzyjeta.Size = new System.Drawing.Size(46, 21);
			this.cmbIloscPrzyjeta.TabIndex = 6;
			// 
			// txtIloscPrzyjeta
			// 
			this.txtIloscPrzyjeta.Location = new System.Drawing.Point(248, 134);
			this.txtIloscPrzyjeta.Name = "txtIloscPrzyjeta";
			this.txtIloscPrzyjeta.Size = new System.Drawing.Size(168, 20);
			this.txtIloscPrzyjeta.TabIndex = 7;
			this.txtIloscPrzyjeta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtIloscPrzyjeta.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtIloscPrzyjeta.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtIloscPrzyjeta.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(3, 137);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(87, 13);
			this.label13.TabIndex = 45;
			this.label13.Text = "(C) Ilość przyjęta:";
			// 
			// cmbWartoscMagWydan
			// 
			this.cmbWartoscMagWydan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscMagWydan.FormattingEnabled = true;
			this.cmbWartoscMagWydan.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscMagWydan.Location = new System.Drawing.Point(200, 399);
			this.cmbWartoscMagWydan.Name = "cmbWartoscMagWydan";
			this.cmbWartoscMagWydan.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscMagWydan.TabIndex = 26;
			// 
			// txtWartoscMagWydan
			// 
			this.txtWartoscMagWydan.Location = new System.Drawing.Point(248, 399);
			this.txtWartoscMagWydan.Name = "txtWartoscMagWydan";
			this.txtWartoscMagWydan.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscMagWydan.TabIndex = 27;
			this.txtWartoscMagWydan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscMagWydan.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscMagWydan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscMagWydan.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(3, 402);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(167, 13);
			this.label14.TabIndex = 55;
			this.label14.Text = "(M) Wartość magazynowa wydań:";
			// 
			// cmbWartoscWydan
			// 
			this.cmbWartoscWydan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscWydan.FormattingEnabled = true;
			this.cmbWartoscWydan.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscWydan.Location = new System.Drawing.Point(200, 373);
			this.cmbWartoscWydan.Name = "cmbWartoscWydan";
			this.cmbWartoscWydan.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscWydan.TabIndex = 24;
			// 
			// txtWartoscWydan
			// 
			this.txtWartoscWydan.Location = new System.Drawing.Point(248, 373);
			this.txtWartoscWydan.Name = "txtWartoscWydan";
			this.txtWartoscWydan.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscWydan.TabIndex = 25;
			this.txtWartoscWydan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscWydan.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscWydan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscWydan.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(3, 376);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(99, 13);
			this.label15.TabIndex = 54;
			this.label15.Text = "(L) Wartość wydań:";
			// 
			// cmbIloscWydana
			// 
			this.cmbIloscWydana.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIloscWydana.FormattingEnabled = true;
			this.cmbIloscWydana.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbIloscWydana.Location = new System.Drawing.Point(200, 319);
			this.cmbIloscWydana.Name = "cmbIloscWydana";
			this.cmbIloscWydana.Size = new System.Drawing.Size(46, 21);
			this.cmbIloscWydana.TabIndex = 20;
			// 
			// txtIloscWydana
			// 
			this.txtIloscWydana.Location = new System.Drawing.Point(248, 319);
			this.txtIloscWydana.Name = "txtIloscWydana";
			this.txtIloscWydana.Size = new System.Drawing.Size(168, 20);
			this.txtIloscWydana.TabIndex = 21;
			this.txtIloscWydana.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtIloscWydana.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtIloscWydana.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtIloscWydana.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(3, 322);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(86, 13);
			this.label16.TabIndex = 52;
			this.label16.Text = "(J) Ilość wydana:";
			// 
			// cmbWartoscMagZakupow
			// 
			this.cmbWartoscMagZakupow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscMagZakupow.FormattingEnabled = true;
			this.cmbWartoscMagZakupow.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscMagZakupow.Location = new System.Drawing.Point(200, 292);
			this.cmbWartoscMagZakupow.Name = "cmbWartoscMagZakupow";
			this.cmbWartoscMagZakupow.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscMagZakupow.TabIndex = 18;
			// 
			// txtWartoscMagZakupow
			// 
			this.txtWartoscMagZakupow.Location = new System.Drawing.Point(248, 292);
			this.txtWartoscMagZakupow.Name = "txtWartoscMagZakupow";
			this.txtWartoscMagZakupow.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscMagZakupow.TabIndex = 19;
			this.txtWartoscMagZakupow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscMagZakupow.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscMagZakupow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscMagZakupow.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(3, 295);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(173, 13);
			this.label17.TabIndex = 51;
			this.label17.Text = "(I) Wartość magazynowa zakupów:";
			// 
			// cmbWartoscZakupow
			// 
			this.cmbWartoscZakupow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWartoscZakupow.FormattingEnabled = true;
			this.cmbWartoscZakupow.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbWartoscZakupow.Location = new System.Drawing.Point(200, 266);
			this.cmbWartoscZakupow.Name = "cmbWartoscZakupow";
			this.cmbWartoscZakupow.Size = new System.Drawing.Size(46, 21);
			this.cmbWartoscZakupow.TabIndex = 16;
			// 
			// txtWartoscZakupow
			// 
			this.txtWartoscZakupow.Location = new System.Drawing.Point(248, 266);
			this.txtWartoscZakupow.Name = "txtWartoscZakupow";
			this.txtWartoscZakupow.Size = new System.Drawing.Size(168, 20);
			this.txtWartoscZakupow.TabIndex = 17;
			this.txtWartoscZakupow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtWartoscZakupow.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtWartoscZakupow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtWartoscZakupow.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(3, 269);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(113, 13);
			this.label18.TabIndex = 50;
			this.label18.Text = "(H) Wartość zakupów:";
			// 
			// cmbIloscKupiona
			// 
			this.cmbIloscKupiona.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIloscKupiona.FormattingEnabled = true;
			this.cmbIloscKupiona.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbIloscKupiona.Location = new System.Drawing.Point(200, 239);
			this.cmbIloscKupiona.Name = "cmbIloscKupiona";
			this.cmbIloscKupiona.Size = new System.Drawing.Size(46, 21);
			this.cmbIloscKupiona.TabIndex = 14;
			// 
			// txtIloscKupiona
			// 
			this.txtIloscKupiona.Location = new System.Drawing.Point(248, 239);
			this.txtIloscKupiona.Name = "txtIloscKupiona";
			this.txtIloscKupiona.Size = new System.Drawing.Size(168, 20);
			this.txtIloscKupiona.TabIndex = 15;
			this.txtIloscKupiona.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtIloscKupiona.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtIloscKupiona.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtIloscKupiona.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(3, 242);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(90, 13);
			this.label19.TabIndex = 49;
			this.label19.Text = "(G) Ilość kupiona:";
			// 
			// cmbIloscPrzyjecWew
			// 
			this.cmbIloscPrzyjecWew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIloscPrzyjecWew.FormattingEnabled = true;
			this.cmbIloscPrzyjecWew.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbIloscPrzyjecWew.Location = new System.Drawing.Point(200, 160);
			this.cmbIloscPrzyjecWew.Name = "cmbIloscPrzyjecWew";
			this.cmbIloscPrzyjecWew.Size = new System.Drawing.Size(46, 21);
			this.cmbIloscPrzyjecWew.TabIndex = 8;
			// 
			// txtIloscPrzyjecWew
			// 
			this.txtIloscPrzyjecWew.Location = new System.Drawing.Point(248, 160);
			this.txtIloscPrzyjecWew.Name = "txtIloscPrzyjecWew";
			this.txtIloscPrzyjecWew.Size = new System.Drawing.Size(168, 20);
			this.txtIloscPrzyjecWew.TabIndex = 9;
			this.txtIloscPrzyjecWew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtIloscPrzyjecWew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtIloscPrzyjecWew.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(3, 163);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(156, 13);
			this.label20.TabIndex = 46;
			this.label20.Text = "(D) Ilość przyjęć wewnętrznych:";
			// 
			// cmbIloscWydanWew
			// 
			this.cmbIloscWydanWew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIloscWydanWew.FormattingEnabled = true;
			this.cmbIloscWydanWew.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbIloscWydanWew.Location = new System.Drawing.Point(200, 346);
			this.cmbIloscWydanWew.Name = "cmbIloscWydanWew";
			this.cmbIloscWydanWew.Size = new System.Drawing.Size(46, 21);
			this.cmbIloscWydanWew.TabIndex = 22;
			// 
			// txtIloscWydanWew
			// 
			this.txtIloscWydanWew.Location = new System.Drawing.Point(248, 346);
			this.txtIloscWydanWew.Name = "txtIloscWydanWew";
			this.txtIloscWydanWew.Size = new System.Drawing.Size(168, 20);
			this.txtIloscWydanWew.TabIndex = 23;
			this.txtIloscWydanWew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtIloscWydanWew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtIloscWydanWew.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(3, 349);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(153, 13);
			this.label21.TabIndex = 53;
			this.label21.Text = "(K) Ilość wydań wewnętrznych:";
			// 
			// cmbSuma_K_N
			// 
			this.cmbSuma_K_N.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSuma_K_N.FormattingEnabled = true;
			this.cmbSuma_K_N.Items.AddRange(new object[] {
			"=",
			">",
			"<",
			">=",
			"<=",
			"<>"});
			this.cmbSuma_K_N.Location = new System.Drawing.Point(200, 557);
			this.cmbSuma_K_N.Name = "cmbSuma_K_N";
			this.cmbSuma_K_N.Size = new System.Drawing.Size(46, 21);
			this.cmbSuma_K_N.TabIndex = 38;
			// 
			// txtSuma_K_N
			// 
			this.txtSuma_K_N.Location = new System.Drawing.Point(248, 557);
			this.txtSuma_K_N.Name = "txtSuma_K_N";
			this.txtSuma_K_N.Size = new System.Drawing.Size(168, 20);
			this.txtSuma_K_N.TabIndex = 39;
			this.txtSuma_K_N.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtSuma_K_N.Enter += new System.EventHandler(this.TextBox_Enter);
			this.txtSuma_K_N.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtWartoscKeyPress);
			this.txtSuma_K_N.Leave += new System.EventHandler(this.TxtWartoscLeave);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(3, 560);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(43, 13);
			this.label22.TabIndex = 63;
			this.label22.Text = "(K + N):";
			// 
			// frmFilter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(515, 587);
			this.ControlBox = false;
			this.Controls.Add(this.cmbSuma_K_N);
			this.Controls.Add(this.txtSuma_K_N);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.cmbIloscWydanWew);
			this.Controls.Add(this.txtIloscWydanWew);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.cmbIloscPrzyjecWew);
			this.Controls.Add(this.txtIloscPrzyjecWew);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.cmbWartoscMagZakupow);
			this.Controls.Add(this.txtWartoscMagZakupow);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.cmbWartoscZakupow);
			this.Controls.Add(this.txtWartoscZakupow);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.cmbIloscKupiona);
			this.Controls.Add(this.txtIloscKupiona);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.cmbWartoscMagWydan);
			this.Controls.Add(this.txtWartoscMagWydan);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.cmbWartoscWydan);
			this.Controls.Add(this.txtWartoscWydan);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.cmbIloscWydana);
			this.Controls.Add(this.txtIloscWydana);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.cmbWartoscMagPrzyjec);
			this.Controls.Add(this.txtWartoscMagPrzyjec);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmbWartoscPrzyjec);
			this.Controls.Add(this.txtWartoscPrzyjec);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.cmbIloscPrzyjeta);
			this.Controls.Add(this.txtIloscPrzyjeta);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.cmbWartoscMagKoncowa);
			this.Controls.Add(this.txtWartoscMagKoncowa);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.cmbStanKoncowy);
			this.Controls.Add(this.txtStanKoncowy);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cmbWartoscMagSprzedazy);
			this.Controls.Add(this.txtWartoscMagSprzedazy);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.cmbWartoscSprzedazy);
			this.Controls.Add(this.txtWartoscSprzedazy);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.cmbIloscSprzedana);
			this.Controls.Add(this.txtIloscSprzedana);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtSymbol);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtNazwa);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbWartoscMagPoczatkowa);
			this.Controls.Add(this.txtWartoscMagPoczatkowa);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.cmbStanPoczatkowy);
			this.Controls.Add(this.txtStanPoczatkowy);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmFilter";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Filtr";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label19;
		public System.Windows.Forms.TextBox txtIloscKupiona;
		public System.Windows.Forms.ComboBox cmbIloscKupiona;
		private System.Windows.Forms.Label label18;
		public System.Windows.Forms.TextBox txtWartoscZakupow;
		public System.Windows.Forms.ComboBox cmbWartoscZakupow;
		private System.Windows.Forms.Label label17;
		public System.Windows.Forms.TextBox txtWartoscMagZakupow;
		public System.Windows.Forms.ComboBox cmbWartoscMagZakupow;
		private System.Windows.Forms.Label label16;
		public System.Windows.Forms.TextBox txtIloscWydana;
		public System.Windows.Forms.ComboBox cmbIloscWydana;
		private System.Windows.Forms.Label label15;
		public System.Windows.Forms.TextBox txtWartoscWydan;
		public System.Windows.Forms.ComboBox cmbWartoscWydan;
		private System.Windows.Forms.Label label14;
		public System.Windows.Forms.TextBox txtWartoscMagWydan;
		public System.Windows.Forms.ComboBox cmbWartoscMagWydan;
		private System.Windows.Forms.Label label13;
		public System.Windows.Forms.TextBox txtIloscPrzyjeta;
		public System.Windows.Forms.ComboBox cmbIloscPrzyjeta;
		private System.Windows.Forms.Label label12;
		public System.Windows.Forms.TextBox txtWartoscPrzyjec;
		public System.Windows.Forms.ComboBox cmbWartoscPrzyjec;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.TextBox txtWartoscMagPrzyjec;
		public System.Windows.Forms.ComboBox cmbWartoscMagPrzyjec;
		private System.Windows.Forms.Label label11;
		public System.Windows.Forms.TextBox txtWartoscMagKoncowa;
		public System.Windows.Forms.ComboBox cmbWartoscMagKoncowa;
		private System.Windows.Forms.Label label9;
		public System.Windows.Forms.TextBox txtStanKoncowy;
		public System.Windows.Forms.ComboBox cmbStanKoncowy;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.TextBox txtWartoscMagSprzedazy;
		public System.Windows.Forms.ComboBox cmbWartoscMagSprzedazy;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.TextBox txtWartoscSprzedazy;
		public System.Windows.Forms.ComboBox cmbWartoscSprzedazy;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.TextBox txtIloscSprzedana;
		public System.Windows.Forms.ComboBox cmbIloscSprzedana;
		public System.Windows.Forms.TextBox txtSymbol;
		public System.Windows.Forms.TextBox txtNazwa;
		private System.Windows.Forms.Label label10;
		public System.Windows.Forms.TextBox txtWartoscMagPoczatkowa;
		public System.Windows.Forms.ComboBox cmbWartoscMagPoczatkowa;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.TextBox txtStanPoczatkowy;
		public System.Windows.Forms.ComboBox cmbStanPoczatkowy;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ComboBox cmbIloscPrzyjecWew;
		public System.Windows.Forms.TextBox txtIloscPrzyjecWew;
		private System.Windows.Forms.Label label20;
		public System.Windows.Forms.ComboBox cmbIloscWydanWew;
		public System.Windows.Forms.TextBox txtIloscWydanWew;
		private System.Windows.Forms.Label label21;
		public System.Windows.Forms.ComboBox cmbSuma_K_N;
		public System.Windows.Forms.TextBox txtSuma_K_N;
		private System.Windows.Forms.Label label22;
	}
}
