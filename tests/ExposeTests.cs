/*
 * NUnit tests for ColumnColection moving one row of values into WinForms controls and back. Each
 * test builds the same column set and binds controls to some columns. It calls CopyToControls with
 * a row array and a flag for edit mode, then CopyFromControls into a fresh array, and checks slots
 * by column index. Text boxes, check boxes, combo boxes with and without a related table, and date
 * pickers are covered.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Dalrilin;
using NUnit.Framework;

namespace Tests
{
	[TestFixture]
	public class ExposeTests
	{
		// Columns as Grid.SetTable and AddColumn make them: the id first, then the bound ones.
		static ColumnColection Columns()
		{
			// Array slots follow this order: 0 id, 1 nazwisko, 2 wzrost, 3 urodzony, 4 plec, 5
			// aktywny, 6 dzialy.nazwa.
			var cols = new ColumnColection { MainTableName = "osoby" };
			cols.Add(new Column { Name = "osoby.id", Table = "osoby", Type = typeof(long) });
			cols.Add("osoby.nazwisko", "osoby", typeof(string));
			cols.Add("osoby.wzrost", "osoby", typeof(decimal));
			cols.Add("osoby.urodzony", "osoby", typeof(DateTime));
			cols.Add("osoby.plec", "osoby", typeof(short));
			cols.Add("osoby.aktywny", "osoby", typeof(short));
			cols.Add("dzialy.nazwa", "dzialy", typeof(string));
			return cols;
		}

		[Test]
		public void TextExposeShowsFormatsAndReadsBackTheColumnType()
		{
			var cols = Columns();
			var nazwisko = new TextBox();
			var wzrost = new TextBox();
			var aktywny = new CheckBox();
			// "(brak)" is the text shown for a null value; the same text is read back as null.
			cols.BindColumn(false, "osoby.nazwisko", nazwisko, "(brak)");
			cols.SetPattern("osoby.wzrost", "{0:0.00}");
			cols.BindColumn(false, "osoby.wzrost", wzrost);
			cols.BindColumn(false, "osoby.aktywny", aktywny);

			// The second argument is false for viewing, so the controls are made read-only; the
			// call with true at the reset makes them editable.
			cols.CopyToControls(new object[] { 1L, "Nowak", 181.5m, null, null, (short)1, null }, false);
			Assert.AreEqual("Nowak", nazwisko.Text);
			// The expected text is formatted in the current culture, so the test holds whatever
			// the decimal separator is.
			Assert.AreEqual((181.5m).ToString("0.00"), wzrost.Text);
			Assert.IsTrue(aktywny.Checked);
			Assert.IsTrue(nazwisko.ReadOnly, "not editable while viewing");

			wzrost.Text = "190";
			aktywny.Checked = false;
			var data = new object[7];
			cols.CopyFromControls(data);
			Assert.AreEqual("Nowak", data[1]);
			Assert.AreEqual(190m, data[2]);
			// The check box writes 0 or 1 as a short, because the column type is short.
			Assert.AreEqual((short)0, data[5]);

			cols.CopyToControls(new object[7], true);
			Assert.AreEqual("(brak)", nazwisko.Text);
			Assert.AreEqual("", wzrost.Text);
			Assert.IsFalse(nazwisko.ReadOnly);
			cols.CopyFromControls(data);
			Assert.IsNull(data[1], "the null text gives null");
			Assert.IsNull(data[2]);

			wzrost.Text = "abc";
			cols.CopyFromControls(data);
			// An unparsable number leaves the slot null rather than throwing.
			Assert.IsNull(data[2], "text that does not parse gives no value");
		}

		[Test]
		public void EnumExposeGivesTheIndexTheTextAndTheRelationId()
		{
			var cols = Columns();
			var plec = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			plec.Items.AddRange(new object[] { "kobieta", "mężczyzna" });
			var dzial = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, BindingContext = new BindingContext() };
			var dzialy = new DataTable();
			dzialy.Columns.Add("id", typeof(long));
			dzialy.Columns.Add("nazwa", typeof(string));
			dzialy.Rows.Add(1L, "Sprzedaż");
			dzialy.Rows.Add(7L, "Magazyn");
			dzial.DataSource = dzialy;
			dzial.DisplayMember = "nazwa";
			dzial.ValueMember = "id";
			cols.BindColumn("osoby.plec", plec);
			// Binding through a foreign key adds a LEFT JOIN to the main table and an extra slot
			// at index 7 for the related id.
			cols.BindColumn("dzialy.nazwa", dzial, "dzial_id", "id");
			Assert.AreEqual(" (osoby LEFT JOIN dzialy ON osoby.dzial_id=dzialy.id)", cols.Relations.GetRelationsString("osoby"));

			cols.CopyToControls(new object[] { 1L, null, null, null, (short)1, null, "Magazyn", 7L }, true);
			Assert.AreEqual("mężczyzna", plec.Text);
			Assert.AreEqual("Magazyn", dzial.Text);

			dzial.SelectedIndex = 0;
			var data = new object[8];
			cols.CopyFromControls(data);
			// The plain combo box stores its selected index, typed as the column's short.
			Assert.AreEqual((short)1, data[4]);
			Assert.AreEqual("Sprzedaż", data[6]);
			// Choosing index 0 of the bound list gives both its display text and its id value 1.
			Assert.AreEqual(1L, data[7]);

			cols.CopyToControls(new object[8], true);
			cols.CopyFromControls(data);
			// A null value clears the selection, and reading it back gives null for both the index
			// and the related id.
			Assert.AreEqual(-1, plec.SelectedIndex);
			Assert.IsNull(data[4]);
			Assert.IsNull(data[7]);
		}

		[Test]
		public void DateExposeGivesTheDateOrNothingWhenUnchecked()
		{
			var cols = Columns();
			var urodzony = new DateTimePicker { ShowCheckBox = true };
			cols.BindColumn("osoby.urodzony", urodzony);

			cols.CopyToControls(new object[] { 1L, null, null, new DateTime(1980, 5, 17), null, null, null }, false);
			Assert.AreEqual(new DateTime(1980, 5, 17), urodzony.Value.Date);
			// In view mode the picker is disabled instead of read-only.
			Assert.IsFalse(urodzony.Enabled);
			var data = new object[7];
			cols.CopyFromControls(data);
			Assert.AreEqual(new DateTime(1980, 5, 17), data[3]);

			// A null date leaves the picker's check box unchecked, and an unchecked picker reads
			// back as null.
			cols.CopyToControls(new object[7], true);
			cols.CopyFromControls(data);
			Assert.IsNull(data[3]);
		}
	}
}
