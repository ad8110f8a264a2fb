using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using OfficeOpenXml;
using RuchTowarow;

namespace Tests
{
	/// <summary>RuchTowarow's jobs R1-R14 on the sample Subiekt GT database, behind the licence check.</summary>
	[TestFixture]
	public class RuchTowarowTests
	{
		/// <summary>
		/// The sample documents fall in February 2026; 2026 is not a leap year, so the month ends
		/// on the 28th.
		/// </summary>
		static readonly DateTime From = new DateTime(2026, 2, 1), To = new DateTime(2026, 2, 28);

		[SetUp]
		public void Start()
		{
			Ruch.Columns(true);
			// Dropped so that each load has to create the rules table again (R3 checks it exists).
			Ruch.Sql("DROP TABLE IF EXISTS ruch_RegulyRotacji");
		}

		static frmMain Calculated(string warehouse = "MAG - Magazyn główny", string group = "(dowolna)", string kind = "Towary")
		{
			var main = Ruch.Behind();
			Ruch.Period(main, From, To);
			Ruch.Select(Ruch.Combo(main, "tcmbMagazyn"), warehouse);
			Ruch.Select(Ruch.Combo(main, "tcmbGrupa"), group);
			Ruch.Select(Ruch.Combo(main, "tcmbRodzaj"), kind);
			Ruch.Calculate(main);
			return main;
		}

		static string[] Symbols(frmMain main)
		{
			var g = Ruch.Grid(main);
			return Enumerable.Range(0, g.dataView.Count).Select(i => (string)g.dataView[i]["w_Symbol"]).ToArray();
		}

		static string[] Headers(frmMain main)
		{
			return Ruch.Grid(main).TableStyles[0].GridColumnStyles.Cast<DataGridColumnStyle>().Select(c => c.HeaderText).ToArray();
		}

		[Test]
		public void R1_SettingsDialogOpensWhenTheConnectionFailsAndItsValuesAreSavedAndUsed()
		{
			// With no settings file, the first frmMain must ask once and save the file. The second
			// must ask nothing.
			File.Delete(Ruch.ConfigFile);
			var dialogs = 0;
			Dialogs.Run(() => new frmMain().Dispose(), f =>
			{
				dialogs++;
				var boxes = f.Controls.OfType<TextBox>().ToList();
				boxes[0].Text = "localhost,14330";
				boxes[1].Text = "Subiekt";
				boxes[2].Text = "subiekt";
				boxes[3].Text = "subiekt";
				f.AcceptButton.PerformClick();
			});
			Assert.AreEqual(1, dialogs);
			Assert.IsTrue(File.Exists(Ruch.ConfigFile));

			dialogs = 0;
			Dialogs.Run(() => new frmMain().Dispose(), f => { dialogs++; f.DialogResult = DialogResult.Cancel; });
			Assert.AreEqual(0, dialogs, "the saved settings are used without asking");
		}

		[Test]
		public void R1_SettingsThatStillFailCloseTheProgram()
		{
			Ruch.SaveConfig(Ruch.Config("złe hasło"));
			frmMain main = null;
			// OK keeps the same failing settings, so Show reports the failure and the form stays
			// hidden.
			Dialogs.Run(() => main = new frmMain(), f => f.DialogResult = DialogResult.OK);
			var texts = Dialogs.Answer(() => main.Show());
			Assert.AreEqual("Połączenie z bazą danych Subiekta GT nie powiodło się.", texts.Single());
			Assert.IsFalse(main.Visible);
		}

		[Test]
		public void R2_TheLicenceCheckRefusesTheSampleCompany()
		{
			Ruch.SaveConfig(Ruch.Config());
			var main = new frmMain();
			var texts = Dialogs.Answer(() => main.Show());
			Assert.AreEqual("Zestawienie nie jest przeznaczone do pracy z podmiotem o numerze NIP 123-456-32-18.", texts.Single());
			Assert.IsFalse(main.Visible);
			// The combos stay empty because loading happens only after the check. Behind gets past
			// it by calling WczytajDane directly.
			Assert.AreEqual(0, Ruch.Combo(main, "tcmbMagazyn").Items.Count, "nothing loaded past the check");
		}

		[Test]
		public void R3_LoadFillsTheCombosCreatesTheRulesTableAndShowsTheChosenColumns()
		{
			Ruch.Columns(false);
			var main = Ruch.Behind();
			var magazyny = Ruch.Combo(main, "tcmbMagazyn");
			Assert.AreEqual(new[] { "HUR - Hurtownia", "MAG - Magazyn główny", "SKL - Sklep", "(wybrany magazyn)", "(nieokreślony)" },
				magazyny.Items.Cast<object>().Select(o => o.ToString()).ToArray());
			Assert.AreEqual("MAG - Magazyn główny", magazyny.Text);
			// The warehouse list holds ids; MAG is 1 here, and SKL is 2 (R5).
			Assert.AreEqual("1", Dialogs.Field<string>(main, "_listaMagazynow"));
			Assert.AreEqual(new[] { "Akcesoria", "Buty", "Czapki", "(brak)", "(wybrane)", "(dowolna)" },
				Ruch.Combo(main, "tcmbGrupa").Items.Cast<object>().Select(o => o.ToString()).ToArray());
			Assert.AreEqual("(dowolna)", Ruch.Combo(main, "tcmbGrupa").Text);
			Assert.AreEqual(0, Convert.ToInt32(Ruch.Sql("SELECT COUNT(*) FROM ruch_RegulyRotacji")), "the rules table exists");
			Assert.AreEqual(new[] { "", "Symbol towaru" }, Headers(main));
		}

		[Test]
		public void R4_EveryPeriodEntryGivesItsDates()
		{
			var main = Ruch.Behind();
			var okres = Ruch.Combo(main, "tcmbOkres");
			DateTime t = DateTime.Today;
			Func<string> label = () => Dialogs.Field<ToolStripLabel>(main, "lOkres").Text;
			Func<DateTime, DateTime, string> text = (a, b) => "od " + a.ToString("dd-MM-yyyy") + " do " + b.ToString("dd-MM-yyyy");
			var first = new DateTime(t.Year, t.Month, 1);
			// The quarter's first month. For May, (5 - 1) / 3 * 3 + 1 = 4, which is April.
			var quarter = new DateTime(t.Year, (t.Month - 1) / 3 * 3 + 1, 1);
			var expected = new[]
			{
				text(t, t),
				text(t.AddDays(-(int)t.DayOfWeek), t.AddDays(6 - (int)t.DayOfWeek)),
				text(first, first.AddMonths(1).AddDays(-1)),
				text(quarter, quarter.AddMonths(3).AddDays(-1)),
				text(new DateTime(t.Year, 1, 1), new DateTime(t.Year, 12, 31)),
				text(t.AddDays(-7), t),
				text(t.AddDays(-30), t),
			};
			for (int i = 0; i < expected.Length; i++)
			{
				okres.SelectedIndex = i;
				Assert.AreEqual(expected[i], label(), okres.Text);
			}

			// Entry 7 takes one month from dtpMiesiac: 14 February 2026 gives 1 to 28 February.
			Dialogs.Run(() => okres.SelectedIndex = 7, f =>
			{
				f.Controls.Find("dtpMiesiac", true).OfType<DateTimePicker>().Single().Value = new DateTime(2026, 2, 14);
				Dialogs.Call(f, "CmdOKClick", null, null);
				f.DialogResult = DialogResult.OK;
			});
			Assert.AreEqual("od 01-02-2026 do 28-02-2026", label());

			Ruch.Period(main, new DateTime(2025, 11, 3), new DateTime(2026, 1, 15));
			Assert.AreEqual("od 03-11-2025 do 15-01-2026", label());

			Dialogs.Run(() => okres.SelectedIndex = 8, f => f.DialogResult = DialogResult.Cancel);
			Assert.AreEqual(8, okres.SelectedIndex, "a cancelled dialog returns to the last entry");
			Assert.AreEqual("od 03-11-2025 do 15-01-2026", label());
		}

		[Test]
		public void R5_WarehouseChoicesReachTheList()
		{
			var main = Ruch.Behind();
			var magazyny = Ruch.Combo(main, "tcmbMagazyn");
			Func<string> lista = () => Dialogs.Field<string>(main, "_listaMagazynow");
			Func<string> etykieta = () => Dialogs.Field<ToolStripLabel>(main, "lMagazyn").Text;
			// a warehouse is ticked with Space on its row, as the dialog's key handler takes it
			Action<string[]> choose = symbols => Dialogs.Run(() => { Ruch.Select(magazyny, "HUR - Hurtownia"); Ruch.Select(magazyny, "(wybrany magazyn)"); }, f =>
			{
				Ruch.Tick(f, "mag_Symbol", symbols);
				f.Controls.OfType<Button>().First(b => b.Text == "&Wybierz").PerformClick();
			});

			Ruch.Select(magazyny, "(nieokreślony)");
			Assert.AreEqual("", lista());

			choose(new[] { "MAG", "SKL" });
			Assert.AreEqual("1,2", lista());
			Assert.AreEqual("MAG,SKL", etykieta());

			// One warehouse ticked selects it in the combo and leaves the label empty.
			choose(new[] { "SKL" });
			Assert.AreEqual("SKL - Sklep", magazyny.Text);
			Assert.AreEqual("2", lista());
			Assert.AreEqual("", etykieta());

			// All three ticked means any warehouse, so the list is empty.
			choose(new[] { "HUR", "MAG", "SKL" });
			Assert.AreEqual("(nieokreślony)", magazyny.Text);
			Assert.AreEqual("", lista());

			choose(new string[0]);
			Assert.AreEqual("(nieokreślony)", magazyny.Text, "nothing ticked is every warehouse");
		}

		[Test]
		public void R5_R6_R7_WarehouseGroupAndKindNarrowTheProducts()
		{
			var main = Calculated();
			Assert.AreEqual(new[] { "BUT-01", "BUT-02", "CZA-01", "SZN-01" }, Symbols(main));
			// SZN-01 counts 0 received in MAG but 30 across all warehouses.
			Assert.AreEqual(0m, Ruch.Row(main, "SZN-01")["w_IloscPrzyjeta"], "its receipt is in another warehouse");
			Assert.AreEqual(30m, Ruch.Row(Calculated("(nieokreślony)"), "SZN-01")["w_IloscPrzyjeta"]);
			Assert.AreEqual(new[] { "BUT-01", "BUT-02" }, Symbols(Calculated(group: "Buty")));
			Assert.AreEqual(new[] { "SZN-01" }, Symbols(Calculated(group: "(brak)")));
			var komplety = Calculated(kind: "Komplety");
			Assert.AreEqual(new[] { "KPL-01" }, Symbols(komplety));
			Assert.AreEqual(2m, Ruch.Row(komplety, "KPL-01")["w_IloscSprzedana"]);
			Assert.AreEqual(5, Symbols(Calculated(kind: "Towary i komplety")).Length);
		}

		// "(wybrane)" through frmGrupy: ticks the named groups with Space and gives the names the dialog listed
		static object[] ChooseGroups(frmMain main, params string[] groups)
		{
			object[] shown = null;
			OpenGroups(main, f =>
			{
				var g = f.Controls.OfType<Dalrilin.GridView>().Single();
				shown = Enumerable.Range(0, g.Count).Select(i => g.dataView[i]["w_Nazwa"]).ToArray();
				Ruch.Tick(f, "w_Nazwa", groups);
				Dialogs.Call(f, "MnWybierzClick", null, null);
			});
			return shown;
		}

		static void OpenGroups(frmMain main, Action<Form> answer)
		{
			var grupa = Ruch.Combo(main, "tcmbGrupa");
			// Switching to "(dowolna)" first makes "(wybrane)" a change every time, so the dialog
			// opens even if it was already selected.
			Dialogs.Run(() => { Ruch.Select(grupa, "(dowolna)"); Ruch.Select(grupa, "(wybrane)"); }, answer);
		}

		[Test]
		public void R6_ChosenGroupsThroughTheDialog()
		{
			var main = Ruch.Behind();
			Ruch.Period(main, From, To);
			// the first row is current as the dialog opens: its tick shows before any other row is made current
			ChooseGroups(main, "Akcesoria");
			Assert.AreEqual("1 grupa", Dialogs.Field<ToolStripLabel>(main, "lGrupa").Text);
			OpenGroups(main, f =>
			{
				Dialogs.Call(f, "MnZaznaczWszystkieClick", null, null);
				Ruch.Shows(f, "w_Nazwa", new[] { "Akcesoria", "Buty", "Czapki" });
				Dialogs.Call(f, "MnWybierzClick", null, null);
			});
			Assert.AreEqual("3 grupy", Dialogs.Field<ToolStripLabel>(main, "lGrupa").Text);
			var shown = ChooseGroups(main, "Buty", "Czapki");
			Assert.AreEqual(new[] { "Akcesoria", "Buty", "Czapki" }, shown);
			Assert.AreEqual("2 grupy", Dialogs.Field<ToolStripLabel>(main, "lGrupa").Text);
			Ruch.Calculate(main);
			Assert.AreEqual(new[] { "BUT-01", "BUT-02", "CZA-01" }, Symbols(main));

			OpenGroups(main, f => f.DialogResult = DialogResult.Cancel);
			// A cancelled dialog leaves no groups. Calculating then shows no message and gives an
			// empty list.
			Assert.AreEqual("0 grup", Dialogs.Field<ToolStripLabel>(main, "lGrupa").Text);
			CollectionAssert.IsEmpty(Dialogs.Answer(() => Ruch.Calculate(main)), "no groups chosen");
			CollectionAssert.IsEmpty(Symbols(main));

			// A wrong password makes the groups unreadable.
			using (var groups = new frmGrupy(Ruch.Config("zle"), false))
			{
				var texts = Dialogs.Run(() => groups.ShowDialog(), f => f.DialogResult = DialogResult.Cancel);
				StringAssert.StartsWith("Wystąpił błąd.", texts.Single(), "groups that cannot be read");
			}
		}

		[Test]
		public void R8_WyliczGivesTheFiguresTheTotalsAndTheRuleColour()
		{
			Ruch.Behind();
			// Two rules for group 1, at 5 and at 10 days.
			Ruch.Sql("INSERT INTO ruch_RegulyRotacji (rr_GrupaTowId, rr_IloscDni, rr_Kolor) VALUES (1, 5, " + Color.Red.ToArgb() + "), (1, 10, " + Color.Blue.ToArgb() + ")");
			var main = Calculated();
			var r = Ruch.Row(main, "BUT-01");
			var names = new[] { "w_StanPoczatkowy", "w_WartoscMagPoczatkowa", "w_IloscPrzyjeta", "w_IloscPrzyjecWew", "w_WartoscPrzyjec", "w_WartoscMagPrzyjec",
				"w_IloscKupiona", "w_WartoscZakupow", "w_WartoscMagZakupow", "w_IloscWydana", "w_IloscWydanWew", "w_WartoscWydan", "w_WartoscMagWydan",
				"w_IloscSprzedana", "w_WartoscSprzedazy", "w_WartoscMagSprzedazy", "w_StanKoncowy", "w_WartoscMagKoncowa", "w_Suma_K_N" };
			// A..S worked out from the sample documents of February 2026 in warehouse MAG
			var expected = new[] { 10m, 50, 6, 2, 48, 48, 5, 25, 25, 3, 1, 40, 20, 3, 45, 15, 16, 86, 4 };
			Assert.AreEqual(expected, names.Select(n => Convert.ToDecimal(r[n])).ToArray());
			// sold last on 20 February, 8 days before the end: the 5-day rule colours the row, the 10-day one not
			Assert.AreEqual("Color={#FFFF0000}", r["w_Format"]);
			Assert.AreEqual("", Ruch.Row(main, "CZA-01")["w_Format"]);

			var totals = Dialogs.Field<Panel>(main, "panelRazem");
			Assert.AreEqual("22.000", totals.Controls["lStanPoczatkowy"].Text, "10 + 4 of BUT-02 + 8 of CZA-01");
			Assert.AreEqual("13.000", totals.Controls["lIloscPrzyjeta"].Text, "6 + 7 of CZA-01");
			Assert.AreEqual("7.000", totals.Controls["lIloscSprzedana"].Text, "3 + 3 of CZA-01 + 1 of BUT-02");
			Assert.AreEqual("8.000", totals.Controls["lSuma_K_N"].Text);

			// A movement dated the first day of the period adds 2 to the closing stock (16 to 18)
			// but not to the opening stock.
			Ruch.Sql("INSERT INTO dok_magruch VALUES (7, 1, 1, 2, NULL, '2026-02-01', 2)");
			// The finally removes the extra row so later tests see the sample data unchanged.
			try
			{
				Ruch.Calculate(main);
				r = Ruch.Row(main, "BUT-01");
				Assert.AreEqual(10m, Convert.ToDecimal(r["w_StanPoczatkowy"]), "a movement of the first day is not in the opening stock");
				Assert.AreEqual(18m, Convert.ToDecimal(r["w_StanKoncowy"]));
			}
			finally { Ruch.Sql("DELETE FROM dok_magruch WHERE mr_Id = 7"); }

			// Renaming the table forces the calculation query to fail; the finally restores the
			// name.
			Ruch.Sql("ALTER TABLE dok_MagWart RENAME TO dok_MagWart_x");
			try { StringAssert.StartsWith("Wystąpił błąd.", Dialogs.Answer(() => Ruch.Calculate(main)).Single(), "a failed query is shown"); }
			finally { Ruch.Sql("ALTER TABLE dok_MagWart_x RENAME TO dok_MagWart"); }
		}

		[Test]
		public void R9_FilterNarrowsTheRowsAndTotalsAndIsRemoved()
		{
			var main = Calculated();
			Dialogs.Run(() => Dialogs.Call(main, "MnFilterClick", null, null), f =>
			{
				var filter = (frmFilter)f;
				filter.txtSymbol.Text = "BUT";
				// Sold greater than 2 keeps BUT-01 (3 sold) and drops BUT-02 (1 sold). The total
				// falls to 3.
				filter.cmbIloscSprzedana.Text = ">";
				filter.txtIloscSprzedana.Text = "2";
				Dialogs.Call(f, "CmdOKClick", null, null);
			});
			Assert.AreEqual(new[] { "BUT-01" }, Symbols(main));
			Assert.AreEqual("3.000", Dialogs.Field<Panel>(main, "panelRazem").Controls["lIloscSprzedana"].Text);

			Dialogs.Call(main, "MnDeleteFilterClick", null, null);
			Assert.AreEqual(4, Symbols(main).Length);
			Assert.AreEqual("7.000", Dialogs.Field<Panel>(main, "panelRazem").Controls["lIloscSprzedana"].Text);
		}

		[Test]
		public void R10_SortByEachShownColumnAscendingAndDescending()
		{
			var main = Calculated();
			var sort = Dialogs.Field<ToolStripMenuItem>(main, "mnUporzadkuj");
			var g = Ruch.Grid(main);
			foreach (ToolStripMenuItem item in sort.DropDownItems)
			{
				Dialogs.Call(main, "SortList", item, null);
				Assert.Greater(g.SortedColumn, 0, item.Text + " chose a shown column");
				string column = g.TableStyles[0].GridColumnStyles[g.SortedColumn].MappingName;
				// The entry's text without its first three characters must equal the sorted
				// column's header.
				Assert.AreEqual(item.Text.Substring(3).Trim(), g.TableStyles[0].GridColumnStyles[g.SortedColumn].HeaderText, "sorted by the entry's column");
				var values = Enumerable.Range(0, g.Count).Select(i => g.dataView[i][column]).ToList();
				CollectionAssert.IsOrdered(values, item.Text);
				Dialogs.Call(main, "SortList", Dialogs.Field<ToolStripMenuItem>(main, "mnMalejaco"), null);
				values = Enumerable.Range(0, g.Count).Select(i => g.dataView[i][column]).ToList();
				values.Reverse();
				CollectionAssert.IsOrdered(values, item.Text + " malejąco");
				Dialogs.Call(main, "SortList", Dialogs.Field<ToolStripMenuItem>(main, "mnRosnaco"), null);
				// Ascending is restored before calculating; the recalculated list must keep the
				// same sort column.
				Ruch.Calculate(main);
				Assert.AreEqual(column, g.TableStyles[0].GridColumnStyles[g.SortedColumn].MappingName, "Wylicz keeps the sort");
			}
		}

		[Test]
		public void R11_ParametersAreSavedReadBackAndApplied()
		{
			Ruch.Columns(false);
			var main = Ruch.Behind();
			Dialogs.Run(() => Dialogs.Call(main, "MnParametersClick", null, null), f =>
			{
				((CheckBox)f.Controls.Find("chNazwa", true).Single()).Checked = true;
				((CheckBox)f.Controls.Find("chStanKoncowy", true).Single()).Checked = true;
				((RadioButton)f.Controls.Find("rbFormula", true).Single()).Checked = true;
				((Button)f.Controls.Find("cmdOK", true).Single()).PerformClick();
			});
			var p = new Parameters(null);
			p.Read();
			Assert.IsTrue(p.ColNazwaTowaru && p.ColStanKoncowy && !p.ColStanPoczatkowy);
			Assert.IsTrue(p.EksportPodsumowanieFormula && !p.EksportPodsumowanieWartosc);
			Assert.AreEqual(new[] { "", "Symbol towaru", "Nazwa towaru", "(R) Stan końcowy" }, Headers(main));
		}

		[Test]
		public void R11_RotationRulesAreAddedEditedAndDeleted()
		{
			var main = Ruch.Behind();
			Dialogs.Run(() => Dialogs.Call(main, "MnParametersClick", null, null), f =>
			{
				// The handler receives every form shown while the call runs, so only the
				// parameters form is answered here. The nested rule dialogs go to the inner
				// handlers.
				if (!(f is frmParameters)) return;
				var grid = (Dalrilin.GridView)f.Controls.Find("_gridViewRotacje", true).Single();
				Dialogs.Run(() => Dialogs.Call(f, "cmdAddRegula_Click", null, null), rule =>
				{
					// Group id 3 is Akcesoria.
					DataInterface.SelectItem((ComboBox)rule.Controls.OfType<ComboBox>().Single(), 3);
					rule.Controls.OfType<TextBox>().Single().Text = "14";
					rule.Controls.OfType<Panel>().Single().BackColor = Color.Green;
					Dialogs.Call(rule, "CmdOKClick", null, null);
				});
				Assert.AreEqual(1, grid.Count);
				Assert.AreEqual("Akcesoria", grid.dataView[0]["grt_Nazwa"]);

				Dialogs.Run(() => Dialogs.Call(f, "cmdUpdateRegula_Click", null, null), rule =>
				{
					Assert.AreEqual("Akcesoria", rule.Controls.OfType<ComboBox>().Single().Text);
					Assert.AreEqual("14", rule.Controls.OfType<TextBox>().Single().Text);
					rule.Controls.OfType<TextBox>().Single().Text = "21";
					Dialogs.Call(rule, "CmdOKClick", null, null);
				});
				var p = new Parameters(Dialogs.Field<System.Data.SqlClient.SqlConnection>(f, "_connection"));
				p.Read();
				Assert.AreEqual(1, p.RegulyRotacji.Count);
				Assert.AreEqual(new[] { 3, 21, Color.Green.ToArgb() }, new[] { p.RegulyRotacji[0].GrupaTowId, p.RegulyRotacji[0].IloscDni, p.RegulyRotacji[0].Kolor });

				Dialogs.Answer(() => Dialogs.Call(f, "cmdDeleteRegula_Click", null, null), DialogResult.Yes);
				Assert.AreEqual(0, grid.Count);
				f.DialogResult = DialogResult.Cancel;
			});
			Assert.AreEqual(0, Convert.ToInt32(Ruch.Sql("SELECT COUNT(*) FROM ruch_RegulyRotacji")));
		}

		static ExcelWorksheet Export(frmMain main, bool summaryOnly, string file)
		{
			File.Delete(file);
			Dialogs.Run(() => Dialogs.Call(main, "MnExportXLSXClick", null, null), f =>
			{
				// The handler receives both message boxes and the save dialog. A null message text
				// means the save dialog.
				if (Dialogs.MessageText(f) == "Czy wyeksportować tylko podsumowanie?")
					f.DialogResult = summaryOnly ? DialogResult.Yes : DialogResult.No;
				else if (Dialogs.MessageText(f) != null)
					f.DialogResult = DialogResult.OK;
				else
				{
					// The file name box is the plain ComboBox that starts empty.
					f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
					f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
				}
			});
			return new ExcelPackage(new FileInfo(file)).Workbook.Worksheets["RuchTowarow"];
		}

		[Test]
		public void R12_ExportWholeListAndSummaryWithValuesOrFormulas()
		{
			Ruch.Behind();
			Ruch.Sql("INSERT INTO ruch_RegulyRotacji (rr_GrupaTowId, rr_IloscDni, rr_Kolor) VALUES (1, 5, " + Color.Red.ToArgb() + ")");
			var main = Calculated();
			string file = Path.Combine(Path.GetTempPath(), "ruch.xlsx");
			var ws = Export(main, false, file);
			Assert.AreEqual("od 01-02-2026 do 28-02-2026", ws.Cells[1, 2].Value);
			Assert.AreEqual("Symbol towaru", ws.Cells[6, 1].Value);
			Assert.AreEqual("(A) Stan początkowy", ws.Cells[6, 4].Value);
			Assert.AreEqual("BUT-01", ws.Cells[7, 1].Value);
			Assert.AreEqual(10m, Convert.ToDecimal(ws.Cells[7, 4].Value));
			Assert.AreEqual("FFFF0000", ws.Cells[7, 1].Style.Font.Color.Rgb.ToUpper());
			Assert.AreEqual(22m, Convert.ToDecimal(ws.Cells[12, 4].Value), "the sum row as values");

			var p = new Parameters(null);
			p.Read();
			p.EksportPodsumowanieFormula = true;
			p.EksportPodsumowanieWartosc = false;
			p.Write();
			ws = Export(main, true, file);
			Assert.IsNull(ws.Cells[7, 1].Value, "no product rows in the summary");
			// In the formula summary, the sum cell holds a formula instead of a value.
			Assert.AreEqual("SUM(D2:D6)", ws.Cells[8, 4].Formula);

			var texts = Dialogs.Run(() => Dialogs.Call(main, "MnExportXLSXClick", null, null), f =>
			{
				if (Dialogs.MessageText(f) != null)
					f.DialogResult = DialogResult.No;
				else
				{
					// A 300-character name cannot be saved. After the error the busy flag must be
					// clear, so the next export still runs.
					f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = new string('r', 300) + ".xlsx";
					f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
				}
			});
			StringAssert.StartsWith("Wystąpił błąd.", texts.Last(), "a file that cannot be saved");
			Assert.IsFalse(Dialogs.Field<bool>(main, "m_bProcessing"));
			Assert.IsNotNull(Export(main, false, file), "the next export runs");
		}

		[Test]
		public void R12_SummaryPerChosenGroup()
		{
			var main = Ruch.Behind();
			Ruch.Period(main, From, To);
			ChooseGroups(main, "Akcesoria", "Buty", "Czapki");
			Ruch.Calculate(main);
			var ws = Export(main, true, Path.Combine(Path.GetTempPath(), "ruch-grupy.xlsx"));
			Assert.AreEqual("Buty", ws.Cells[7, 3].Value);
			// 14 = 10 for BUT-01 + 4 for BUT-02.
			Assert.AreEqual(14m, Convert.ToDecimal(ws.Cells[7, 4].Value), "BUT-01 and BUT-02");
			Assert.AreEqual("Czapki", ws.Cells[8, 3].Value);
			Assert.AreEqual(8m, Convert.ToDecimal(ws.Cells[8, 4].Value));
		}

		[Test]
		public void R13_CopyPutsTheVisibleColumnsOnTheClipboard()
		{
			Ruch.Columns(false);
			var p = new Parameters(null);
			p.ColNazwaTowaru = true;
			p.ColStanPoczatkowy = true;
			p.Write();
			var main = Calculated();
			Dialogs.Call(main, "MnKopiujClick", null, null);
			// RemoveEmptyEntries drops the empty piece after the last line break. Five lines are
			// the header and four products.
			var lines = Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			Assert.AreEqual("Symbol towaru\tNazwa towaru\t(A) Stan początkowy", lines[0]);
			Assert.AreEqual("BUT-01\tButy zimowe\t10.0000", lines[1]);
			Assert.AreEqual(5, lines.Length);
		}

		[Test]
		public void R14_ClosingSavesTheWindowStateAndRowHeight()
		{
			var main = Ruch.Behind();
			main.WindowState = FormWindowState.Normal;
			main.SetBounds(40, 30, 900, 600);
			Ruch.Grid(main).RowHeight = 33;
			// Both handlers are called directly, so the form is never really closed during the
			// test.
			Dialogs.Call(main, "MnZakonczClick", null, null);
			Dialogs.Call(main, "FrmMainFormClosed", null, null);
			var key = Registry.CurrentUser.OpenSubKey(DataInterface.AppRegistryPath);
			// State 0 is FormWindowState.Normal.
			Assert.AreEqual(new object[] { 0, 40, 30, 900, 600, 33 }, new[] { "State", "X", "Y", "Width", "Height", "RowHeight" }.Select(n => key.GetValue(n)).ToArray());
		}
	}
}
