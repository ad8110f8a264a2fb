/*
 * Builds a small Windows Forms program on the Dalrilin library that shows a list of people with a
 * details dialog. Main takes the connection string from the first argument or a local default. It
 * sets up a Source with the current user and the column names of the privilege table, then runs
 * the list made by CreateList. CreateList declares the osoby columns, including the department
 * name from dzialy, and binds each one to an editor on frmOsoba. The Plec array fills both the sex
 * combo and the list's enum column, so both show the same names in the same order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalrilin;

namespace Przyklad
{
	/// <summary>
	/// Przykład biblioteki: lista osób (tekst, data, wyliczenie, relacja do działu) z formularzem szczegółów.
	/// Połączenie z MariaDB z pierwszego argumentu; tabele z example.sql i ../sql/changedate.sql.
	/// </summary>
	public class frmOsoba : Form
	{
		public TextBox txtNazwisko = new TextBox();
		public DateTimePicker dtpUrodzony = new DateTimePicker();
		public ComboBox cmbPlec = new ComboBox();
		public ComboBox cmbDzial = new ComboBox();

		public frmOsoba(Source source)
		{
			Text = "Osoba";
			ClientSize = new Size(320, 160);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			dtpUrodzony.Format = DateTimePickerFormat.Short;
			dtpUrodzony.ShowCheckBox = true;
			cmbPlec.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbPlec.Items.AddRange(Program.Plec);
			cmbDzial.DropDownStyle = ComboBoxStyle.DropDownList;
			Add("Nazwisko:", txtNazwisko, 10);
			Add("Urodzony:", dtpUrodzony, 36);
			Add("Płeć:", cmbPlec, 62);
			Add("Dział:", cmbDzial, 88);

			// Departments get their own Source, built from the one passed in, with its own table
			// and field list. Only id and nazwa are read, and these are the combo's ValueMember
			// and DisplayMember set below.
			Source dzialy = new Source(source);
			dzialy.SetTable("dzialy", "id", "zmiana", "status");
			dzialy.Fields = "id, nazwa";
			cmbDzial.DataSource = dzialy.GetDataView();
			cmbDzial.DisplayMember = "nazwa";
			cmbDzial.ValueMember = "id";

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 125) };
			Button cancel = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(235, 125) };
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		void Add(string label, Control control, int top)
		{
			// Each label sits 3 pixels below its control's top so the text lines up with the
			// editor. Controls start at x 95 and are 210 wide, and callers space the rows 26
			// pixels apart (10, 36, 62, 88).
			Controls.Add(new Label { Text = label, Location = new Point(10, top + 3), Width = 80 });
			control.Location = new Point(95, top);
			control.Width = 210;
			Controls.Add(control);
		}
	}

	public static class Program
	{
		public static readonly string[] Plec = { "kobieta", "mężczyzna" };

		public static ListForm CreateList(Source source, frmOsoba details, bool chooser)
		{
			ListForm list = new ListForm(details);
			list.Text = "Osoby";
			list.SetConnection(source);
			list.SetTable("osoby", "id", "osoby.zmiana", "osoby.status");
			list.AddColumn("nazwisko", "osoby", typeof(string));
			list.ShowColumn("nazwisko", "Nazwisko", 160, true, null);
			list.AddColumn("urodzony", "osoby", typeof(DateTime));
			list.ShowColumn("urodzony", "Urodzony", 90, true, null);
			list.AddColumn("plec", "osoby", typeof(short));
			list.ShowColumn("plec", "Płeć", 80, true, null);
			list.SetEnumColumn("plec", Plec);
			list.AddColumn("nazwa", "dzialy", typeof(string));
			list.ShowColumn("nazwa", "Dział", 120, true, null);
			list.BindColumn("nazwisko", details.txtNazwisko);
			list.BindColumn("urodzony", details.dtpUrodzony);
			list.BindColumn("plec", details.cmbPlec);
			// Unlike the other three bindings, this one also names dzial_id and id. The id matches
			// the ValueMember given to cmbDzial in the frmOsoba constructor, so the combo's
			// selection is tied to the department key rather than to the shown nazwa text.
			list.BindColumn("nazwa", details.cmbDzial, "dzial_id", "id");
			list.Grid.RegisterPrefsPath = @"SOFTWARE\Dalrilin\Przyklad\Osoby";
			list.Create(chooser);
			list.Grid.SetSyncInterval(2000);
			return list;
		}

		[STAThread]
		static void Main(string[] args)
		{
			string connection = args.Length > 0 ? args[0] : "Server=localhost;Database=dalrilin;User ID=dalrilin;Password=dalrilin";
			Source source = new Source(connection);
			source.CurrentUser = new UserDescription { Name = Environment.UserName, Id = 1, GroupId = 1 };
			source.PrivilegeTableName = "uprawnienia";
			source.PrivilegeTable_Code = "kod";
			source.PrivilegeTable_Access = "dostep";
			source.PrivilegeTable_Id = "osoba";
			source.PrivilegeTable_Type = "typ";
			// Only a second argument equal to wybor passes true to Create, and a missing or
			// different second argument passes false.
			Application.Run(CreateList(source, new frmOsoba(source), args.Length > 1 && args[1] == "wybor"));
		}
	}
}
