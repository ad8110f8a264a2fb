/*
 * Adds or edits one row of ruch_RegulyRotacji through a connection that the caller passes in,
 * already open. The caller sets Identyfikator before showing the form. On load the form fills the
 * group list from sl_GrupaTw and, for an existing rule, loads its group, day count and colour. OK
 * checks the input, runs an UPDATE or an INSERT, and closes with DialogResult.OK.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace RuchTowarow
{
	/// <summary>
	/// Dodanie lub poprawa reguły rotacji (ruch_RegulyRotacji)
	/// </summary>
	public class frmRegulaRotacji : Form
	{
		private SqlConnection _connection;

		private ComboBox cmbGrupa;
		private TextBox txtIloscDni;
		private Panel pnKolor;
		private Button cmdKolor;
		private Button cmdOK;
		private Button cmdCancel;

		/// <summary>0 - nowa reguła, rr_Id - poprawa istniejącej</summary>
		public int Identyfikator = 0;

		public frmRegulaRotacji(SqlConnection connection)
		{
			InitializeComponent();

			_connection = connection;
		}

		private void FrmRegulaRotacjiLoad(object sender, EventArgs e)
		{
			using (SqlCommand cmd = new SqlCommand("SELECT grt_Nazwa, grt_Id FROM sl_GrupaTw ORDER BY grt_Nazwa", _connection))
			{
				SqlDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					cmbGrupa.Items.Add(new ComboItem(reader.GetString(0), reader.GetInt32(1)));
				}
				// The reader must be closed before the same command and connection run the next
				// query, since a connection can have only one open reader at a time.
				reader.Close();

				if (Identyfikator > 0)
				{
					Text = "Poprawa reguły rotacji";
					// If no row has this id, the fields keep their defaults, and OK then runs an
					// UPDATE that changes no rows.
					cmd.CommandText = string.Format("SELECT rr_GrupaTowId, rr_IloscDni, rr_Kolor FROM ruch_RegulyRotacji WHERE rr_Id = {0}", Identyfikator);
					reader = cmd.ExecuteReader();
					if (reader.Read())
					{
						DataInterface.SelectItem(cmbGrupa, reader.GetInt32(0));
						txtIloscDni.Text = reader.GetInt32(1).ToString();
						// The colour is stored as a 32-bit ARGB integer, as written at OK;
						// Color.Red, for example, is stored as -65536.
						pnKolor.BackColor = Color.FromArgb(reader.GetInt32(2));
					}
					reader.Close();
				}
			}
		}

		private void CmdKolorClick(object sender, EventArgs e)
		{
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = pnKolor.BackColor;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					pnKolor.BackColor = dlg.Color;
				}
			}
		}

		private void CmdOKClick(object sender, EventArgs e)
		{
			int iloscDni;
			if (cmbGrupa.SelectedItem == null)
			{
				MessageBox.Show(this, "Wybierz grupę towarową.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// TryParse also accepts zero and negative numbers; only empty or non-numeric text is
			// refused.
			if (!int.TryParse(txtIloscDni.Text.Trim(), out iloscDni))
			{
				MessageBox.Show(this, "Podaj ilość dni bez rotacji.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The group ids were read with GetInt32 when the list was filled, so the cast back to
			// int holds.
			int grupa = (int)((ComboItem) cmbGrupa.SelectedItem).Value;
			int kolor = pnKolor.BackColor.ToArgb();
			string sql = Identyfikator > 0
				? string.Format("UPDATE ruch_RegulyRotacji SET rr_GrupaTowId = {0}, rr_IloscDni = {1}, rr_Kolor = {2} WHERE rr_Id = {3}", grupa, iloscDni, kolor, Identyfikator)
				: string.Format("INSERT INTO ruch_RegulyRotacji (rr_GrupaTowId, rr_IloscDni, rr_Kolor) VALUES ({0}, {1}, {2})", grupa, iloscDni, kolor);
			using (SqlCommand cmd = new SqlCommand(sql, _connection))
			{
				cmd.ExecuteNonQuery();
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			Label lGrupa = new Label();
			lGrupa.Location = new Point(12, 15);
			lGrupa.Size = new Size(130, 20);
			lGrupa.Text = "Grupa towarowa:";
			this.cmbGrupa = new ComboBox();
			this.cmbGrupa.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbGrupa.Location = new Point(145, 12);
			this.cmbGrupa.Size = new Size(200, 21);

			Label lIloscDni = new Label();
			lIloscDni.Location = new Point(12, 42);
			lIloscDni.Size = new Size(130, 20);
			lIloscDni.Text = "Ilość dni bez rotacji:";
			this.txtIloscDni = new TextBox();
			this.txtIloscDni.Location = new Point(145, 39);
			this.txtIloscDni.Size = new Size(80, 20);
			this.txtIloscDni.Enter += new EventHandler(ControlTools.TextBox_Enter);
			this.txtIloscDni.KeyPress += new KeyPressEventHandler(ControlTools.Long_KeyPress);
			this.txtIloscDni.Leave += new EventHandler(ControlTools.Long_Leave);

			Label lKolor = new Label();
			lKolor.Location = new Point(12, 69);
			lKolor.Size = new Size(130, 20);
			lKolor.Text = "Kolor zaznaczenia:";
			this.pnKolor = new Panel();
			this.pnKolor.BackColor = Color.Red;
			this.pnKolor.BorderStyle = BorderStyle.FixedSingle;
			this.pnKolor.Location = new Point(145, 66);
			this.pnKolor.Size = new Size(80, 21);
			this.cmdKolor = new Button();
			this.cmdKolor.Location = new Point(231, 65);
			this.cmdKolor.Size = new Size(30, 23);
			this.cmdKolor.Text = "...";
			this.cmdKolor.Click += new EventHandler(this.CmdKolorClick);

			this.cmdOK = new Button();
			this.cmdOK.Location = new Point(189, 100);
			this.cmdOK.Size = new Size(75, 23);
			this.cmdOK.Text = "&OK";
			this.cmdOK.Click += new EventHandler(this.CmdOKClick);
			this.cmdCancel = new Button();
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.Location = new Point(270, 100);
			this.cmdCancel.Size = new Size(75, 23);
			this.cmdCancel.Text = "&Anuluj";

			this.Controls.AddRange(new Control[] { lGrupa, this.cmbGrupa, lIloscDni, this.txtIloscDni, lKolor, this.pnKolor, this.cmdKolor, this.cmdOK, this.cmdCancel });
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(360, 135);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegulaRotacji";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Nowa reguła rotacji";
			this.Load += new EventHandler(this.FrmRegulaRotacjiLoad);
		}
	}
}
