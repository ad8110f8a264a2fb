/*
 * Filter dialog whose text boxes and operator combo boxes stay readable after it closes. The
 * constructor clears every field, then enables each criterion pair only when the saved Parameters
 * show that column. OK and Cancel only hide the form, so the instance and its entered values
 * survive between showings. Cancel runs Reset first, so a cancelled dialog leaves every criterion
 * empty. Numeric boxes share one key filter that accepts only digits, backspace and a single
 * comma, and one leave handler that blanks any text that does not parse.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace RuchTowarow
{
	public partial class frmFilter : Form
	{

		public frmFilter()
		{
			InitializeComponent();
			// Reset walks the controls that InitializeComponent has just created, so it must come
			// after it.
			Reset();
			Parameters param = new Parameters(null);
			param.Read();
			txtNazwa.Enabled = param.ColNazwaTowaru;
			cmbStanPoczatkowy.Enabled = txtStanPoczatkowy.Enabled = param.ColStanPoczatkowy;
			cmbWartoscMagPoczatkowa.Enabled = txtWartoscMagPoczatkowa.Enabled = param.ColWartoscMagPoczatkowa;
			cmbIloscPrzyjeta.Enabled = txtIloscPrzyjeta.Enabled = param.ColIloscPrzyjeta;
			cmbWartoscPrzyjec.Enabled = txtWartoscPrzyjec.Enabled = param.ColWartoscPrzyjec;
			cmbWartoscMagPrzyjec.Enabled = txtWartoscMagPrzyjec.Enabled = param.ColWartoscMagPrzyjec;
			cmbIloscKupiona.Enabled = txtIloscKupiona.Enabled = param.ColIloscKupiona;
			cmbWartoscZakupow.Enabled = txtWartoscZakupow.Enabled = param.ColWartoscZakupow;
			cmbWartoscMagZakupow.Enabled = txtWartoscMagZakupow.Enabled = param.ColWartoscMagZakupow;
			cmbIloscWydana.Enabled = txtIloscWydana.Enabled = param.ColIloscWydana;
			cmbWartoscWydan.Enabled = txtWartoscWydan.Enabled = param.ColWartoscWydan;
			cmbWartoscMagWydan.Enabled = txtWartoscMagWydan.Enabled = param.ColWartoscMagWydan;
			cmbIloscSprzedana.Enabled = txtIloscSprzedana.Enabled = param.ColIloscSprzedana;
			cmbWartoscSprzedazy.Enabled = txtWartoscSprzedazy.Enabled = param.ColWartoscSprzedazy;
			cmbWartoscMagSprzedazy.Enabled = txtWartoscMagSprzedazy.Enabled = param.ColWartoscMagSprzedazy;
			cmbStanKoncowy.Enabled = txtStanKoncowy.Enabled = param.ColStanKoncowy;
			cmbWartoscMagKoncowa.Enabled = txtWartoscMagKoncowa.Enabled = param.ColWartoscMagKoncowa;
			cmbIloscPrzyjecWew.Enabled = txtIloscPrzyjecWew.Enabled = param.ColIloscPrzyjecWew;
			cmbIloscWydanWew.Enabled = txtIloscWydanWew.Enabled = param.ColIloscWydanWew;
			cmbSuma_K_N.Enabled = txtSuma_K_N.Enabled = param.ColSuma_K_N;
		}
		void CmdCancelClick(object sender, EventArgs e)
		{
			Reset();
			DialogResult = DialogResult.Cancel;
			Hide();
		}
		void CmdOKClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Hide();
		}

		void TextBox_Enter(object sender, EventArgs e)
		{
			// Selecting all text lets a new value replace the old one without deleting it first.
			TextBox tb = sender as TextBox;
			tb.Select(0, tb.Text.Length);
		}

		void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Swallows the percent sign, apostrophe and opening bracket; every other key passes
			// through.
			bool handled = false;
			switch (e.KeyChar)
			{
				case '%':
				case '\'':
				case '[':
					handled = true;
					break;
			}
			e.Handled = handled;
		}

		string TrimAll(string tekst)
		{
			// Drops every Unicode separator character, not only ordinary spaces: "1 234,5" becomes
			// "1234,5".
			string txt = "";
			for (int o = 0; o < tekst.Length; ++o)
				if (!Char.IsSeparator(tekst, o))
					txt += tekst[o];

			return txt;
		}

		public void Reset()
		{
			Control ownTab, tab;
			// Follows the tab order from the active control until it wraps back to it. Combo boxes
			// return to index 0, which is "=".
			ownTab = tab = ActiveControl;
			do
			{
				tab = GetNextControl(tab, true);
				if (tab is TextBox)
					tab.Text = "";
				if (tab is ComboBox)
					(tab as ComboBox).SelectedIndex = 0;
				if (tab is DateTimePicker && (tab as DateTimePicker).ShowCheckBox)
					(tab as DateTimePicker).Checked = false;
			} while (tab != ownTab);
		}

		private void TxtNumerKeyPress(object sender, KeyPressEventArgs e)
		{
			bool handled = false;
			// Allows only digits and backspace (char 8); the && binds before ||.
			if (e.KeyChar < '0' && e.KeyChar != (char)8 || e.KeyChar > '9')
				handled = true;
			e.Handled = handled;
		}
		private void TxtNumerLeave(object sender, EventArgs e)
		{
			TextBox tb = sender as TextBox;
			int num = 0;
			// Text that does not parse as an int is cleared instead of being kept.
			string txt = tb.Text.Trim();
			if (txt.Length > 0)
				if (!int.TryParse(txt, out num))
					txt = "";
			tb.Text = txt;
		}

		private void TxtWartoscLeave(object sender, EventArgs e)
		{
			TextBox tb = sender as TextBox;
			double num = 0;
			string txt = tb.Text.Trim();
			// Parsing follows the current culture, which matches the comma that TxtWartoscKeyPress
			// inserts.
			if (txt.Length > 0)
				if (!double.TryParse(txt, out num))
					txt = "";
			tb.Text = txt;
		}

		private void TxtWartoscKeyPress(object sender, KeyPressEventArgs e)
		{
			bool handled = false;
			string txt = (sender as TextBox).Text.Trim();
			double num = 0;
			switch (e.KeyChar)
			{
				case '.':
					// The first '.' becomes ',' when the text is empty or already parses, so "12"
					// then '.' gives "12,". A second separator is rejected.
					if (txt.IndexOf(',') < 0)
						if (txt.Length > 0 && !double.TryParse(txt, out num))
							handled = true;
						else
							e.KeyChar = ',';
					else
						handled = true;
					break;
				case ',':
					if (txt.IndexOf(',') < 0)
					{
						if (txt.Length > 0 && !double.TryParse(txt, out num))
							handled = true;
					}
					else
						handled = true;
					break;
				default:
					// Same digit and backspace rule as TxtNumerKeyPress, so a minus sign cannot be
					// typed.
					if (e.KeyChar < '0' && e.KeyChar != 8 || e.KeyChar > '9')
						handled = true;
					break;
			}
			e.Handled = handled;
		}
	}
}
