using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dalrilin;
using Microsoft.Win32;
using MySqlConnector;
using NUnit.Framework;
using Przyklad;

namespace Tests
{
	/// <summary>The library's jobs D1-D10 on the example's tables in MariaDB (started by .ci/services).</summary>
	[TestFixture]
	public class ListFormTests
	{
		const string Db = "Server=localhost;Database=dalrilin;User ID=dalrilin;Password=dalrilin";
		const string Prefs = @"SOFTWARE\Dalrilin\Przyklad\Osoby";

		/// <summary>
		/// Each query opens and closes its own connection, so it reads only what the list has
		/// already written. Results come back boxed as the server column gives them: long for
		/// COUNT(*), short for status.
		/// </summary>
		static object Sql(string query)
		{
			using (var c = new MySqlConnection(Db))
			{
				c.Open();
				return new MySqlCommand(query, c).ExecuteScalar();
			}
		}

		/// <summary>
		/// User 5 and group 2 are the ids the privilege rows in D7 and D8 are written for (osoba 5
		/// with typ 0, osoba 2 with typ 1). Changing them changes which privileges apply.
		/// </summary>
		static Source NewSource()
		{
			var s = new Source(Db);
			s.CurrentUser = new UserDescription { Name = "tester", Id = 5, GroupId = 2 };
			s.PrivilegeTableName = "uprawnienia";
			s.PrivilegeTable_Code = "kod";
			s.PrivilegeTable_Access = "dostep";
			s.PrivilegeTable_Id = "osoba";
			s.PrivilegeTable_Type = "typ";
			return s;
		}

		static ListForm Open(Source source, out frmOsoba details)
		{
			details = new frmOsoba(source);
			var list = Program.CreateList(source, details, false);
			list.Show();
			// Handles the messages queued by showing the list before the test reads or drives it.
			Application.DoEvents();
			return list;
		}

		static string[] Names(Grid g)
		{
			// Reads through dataView, so the names come in the view's current sort and filter
			// order, not the table's.
			return Enumerable.Range(0, g.dataView.Count).Select(i => g.dataView[i]["nazwisko"].ToString()).ToArray();
		}

		// a key as the message loop hands it to the grid: PreProcessMessage, then the window's own processing
		static void Key(Grid g, Keys key)
		{
			// The key goes in as WParam. When PreProcessMessage returns true it has consumed the
			// key, and the window must not process it a second time.
			var m = Message.Create(g.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
			if (!g.PreProcessMessage(ref m)) Dialogs.Call(g, "WndProc", m);
		}

		static void Click(Grid g, int row)
		{
			// Column 1 is the first data column, because column 0 holds the ArrowColumn. The 5 and
			// 3 pixel offsets put the point inside the cell, clear of its border.
			var r = g.GetCellBounds(row, 1);
			var e = new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 3, 0);
			Dialogs.Call(g, "OnMouseDown", e);
			Dialogs.Call(g, "OnMouseUp", e);
		}

		[SetUp]
		public void Data()
		{
			// Sort and row height saved by an earlier list (D3) would otherwise reorder this
			// test's rows. With false, a missing key does not throw.
			Registry.CurrentUser.DeleteSubKeyTree(Prefs, false);
			// Keeps departments 1 and 2, which later tests rely on. Clearing changedate lets D5
			// count exactly one row after the first synchronisation.
			Sql("DELETE FROM osoby; DELETE FROM changedate; DELETE FROM uprawnienia; DELETE FROM dzialy WHERE id > 2");
			// Fixed ids let tests name rows by id. Row 4 has status 2 and must stay out of the
			// list.
			Sql("INSERT INTO osoby (id, nazwisko, urodzony, plec, dzial_id, status) VALUES " +
				"(1, 'Nowak', '1980-05-17', 1, 2, 0), (2, 'Kowalska', '1990-01-02', 0, 1, 0), (3, 'Zieliński', NULL, 1, NULL, 0), (4, 'Usunięty', NULL, 1, NULL, 2)");
		}

		[Test]
		public void D1_ListShowsTheRowsWithTypedColumnsAndTheStatusLine()
		{
			frmOsoba details;
			ListForm shown;
			using (var list = shown = Open(NewSource(), out details))
			{
				Assert.AreEqual(new[] { "Nowak", "Kowalska", "Zieliński" }, Names(list.Grid), "deleted rows stay out");
				Column byName = null;
				// The lookup by name must show no message.
				CollectionAssert.IsEmpty(Dialogs.Answer(() => byName = list.Grid.Connection.Columns["id"]));
				Assert.AreSame(list.Grid.Connection.Columns[0], byName, "the first column found by its name");
				var styles = list.Grid.TableStyles[0].GridColumnStyles.Cast<DataGridColumnStyle>().Select(c => c.GetType()).ToArray();
				Assert.AreEqual(new[] { typeof(ArrowColumn), typeof(TextColumn), typeof(DateColumn), typeof(EnumColumn), typeof(TextColumn) }, styles);
				Assert.AreEqual("Magazyn", list.Grid.dataView[0]["nazwa"], "relation column joined");
				Assert.AreEqual(new DateTime(1980, 5, 17), list.Grid.dataView[0]["urodzony"]);
				Assert.IsTrue(list.Controls.Cast<Control>().Any(c => c.Text == "tester"), "user in the status line");
			}
			// Checked through shown because list is out of scope after the using block: disposing
			// must close the connection and stop the clock.
			Assert.AreEqual(System.Data.ConnectionState.Closed, Dialogs.Field<MySqlConnection>(shown.Grid.Connection, "Connection").State);
			Assert.IsFalse(Dialogs.Field<Timer>(shown, "TimeRefresh").Enabled, "the status line's clock ends with the list");
		}

		[Test]
		public void D1_AnEmptyListOpensAndTakesItsFirstRow()
		{
			Sql("DELETE FROM osoby");
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				Assert.AreEqual(0, list.Grid.Count);
				// A handler is attached so the mouse-up path that raises SelectionChangeEvent runs
				// with no row under it.
				list.Grid.SelectionChangeEvent += (s, e) => { };
				Assert.DoesNotThrow(() => Dialogs.Call(list.Grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, 30, 0)));
				// With no details form, AddRow goes through AddRowEvent. data[1] is nazwisko and
				// data[0] is the id.
				list.Grid.DetailsForm = null;
				list.Grid.AddRowEvent += (s, e) => { var ev = (Grid.RowEventArg)e; ev.data[1] = "Pierwsza"; ev.res = DialogResult.OK; };
				list.Grid.AddRow();
				Assert.AreEqual(new[] { "Pierwsza" }, Names(list.Grid));
			}
		}

		[Test]
		public void D1_ImageColumnShowsTheValueAsAnImage()
		{
			using (var form = new Form())
			{
				var list = new ListForm(null);
				list.SetConnection(NewSource());
				list.SetTable("osoby", "id", "osoby.zmiana", "osoby.status");
				list.AddColumn("plec", "osoby", typeof(short));
				var images = new ImageList();
				images.Images.Add(new System.Drawing.Bitmap(16, 16));
				images.Images.Add(new System.Drawing.Bitmap(16, 16));
				list.Grid.SetImageColumn("plec", "Płeć", 30, false, images);
				Assert.DoesNotThrow(() => list.Grid.SetTableName("osoby"), "the local table set up before Create");
				Assert.IsTrue(list.Create(false));
				Assert.IsInstanceOf<ImageColumn>(list.Grid.TableStyles[0].GridColumnStyles[1]);
				list.Dispose();
			}
		}

		[Test]
		public void D2_AddThroughTheDetailsFormAndModifyThroughTheEvent()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				Dialogs.Run(() => list.Grid.AddRow(), f =>
				{
					details.txtNazwisko.Text = "Wiśniewska_2";
					details.dtpUrodzony.Checked = true;
					details.dtpUrodzony.Value = new DateTime(2001, 3, 4);
					details.cmbPlec.SelectedIndex = 0;
					// The department id is a long; 2 is Magazyn.
					details.cmbDzial.SelectedValue = 2L;
					f.DialogResult = DialogResult.OK;
				});
				// Every field the form set is matched, and status 0 shows the row was released
				// after saving.
				Assert.AreEqual("Wiśniewska_2", Sql("SELECT nazwisko FROM osoby WHERE dzial_id = 2 AND plec = 0 AND urodzony = '2001-03-04' AND status = 0"));
				Assert.Contains("Wiśniewska_2", Names(list.Grid));

				list.Grid.DetailsForm = null;
				// Row 1 in the starting order is Kowalska, id 2.
				list.Grid.CurrentCell = new DataGridCell(1, 1);
				object statusWhileEdited = null;
				list.Grid.ModifyRowEvent += (s, e) =>
				{
					var ev = (Grid.RowEventArg)e;
					// Read on a separate connection while the event runs, so it sees the status
					// the row holds during the edit.
					statusWhileEdited = Sql("SELECT status FROM osoby WHERE id = " + ev.data[0]);
					ev.data[1] = "Kowalska-Nowak";
					ev.res = DialogResult.OK;
				};
				list.Grid.ModifyRow();
				Assert.AreEqual((short)Source.SQLRowStatus.edited, statusWhileEdited);
				Assert.AreEqual("Kowalska-Nowak", Sql("SELECT nazwisko FROM osoby WHERE id = 2 AND status = 0"));

				string name = null;
				list.Grid.AddRowEvent += (s, e) => { var ev = (Grid.RowEventArg)e; ev.data[1] = name; ev.res = DialogResult.OK; };
				string status = list.Grid.Connection.RowStatusName;
				// An unknown status column makes the add fail with a message. The name is restored
				// so the next add can succeed.
				list.Grid.Connection.RowStatusName = "nie_ma_takiej";
				Assert.AreEqual("W tej chwili nie można dodać nowej pozycji", Dialogs.Answer(() => list.Grid.AddRow()).Single());
				list.Grid.Connection.RowStatusName = status;
				name = "Wójcik";
				list.Grid.AddRow();
				Assert.AreEqual(1L, Sql("SELECT COUNT(*) FROM osoby WHERE nazwisko = 'Wójcik' AND status = 0"), "added after a refused row");

				// With automatic update off, the row shows in the list at once but reaches the
				// database only at UpdateBase.
				list.Grid.AutomaticUpdate = false;
				name = "Wrona";
				list.Grid.AddRow();
				Assert.Contains("Wrona", Names(list.Grid));
				CollectionAssert.IsEmpty(Dialogs.Answer(() => list.Grid.UpdateBase(null, null)));
				Assert.AreEqual(1L, Sql("SELECT COUNT(*) FROM osoby WHERE nazwisko = 'Wrona' AND status = 0"), "written by the next update");
			}
		}

		[Test]
		public void D2_ARowChosenWithTheKeysIsEditedWithSynchronisationOn()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				list.Grid.Connection.Synchronize(null, null); // the first tick of the example's SetSyncInterval
				// Two Downs move from row 0 to row 2, Zieliński, id 3.
				Key(list.Grid, Keys.Down);
				Key(list.Grid, Keys.Down);
				Dialogs.Run(() => Key(list.Grid, Keys.Return), f => { details.txtNazwisko.Text = "Zielińska"; f.DialogResult = DialogResult.OK; });
				Assert.AreEqual("Zielińska", Sql("SELECT nazwisko FROM osoby WHERE id = 3"));
				Assert.AreEqual("Nowak", Sql("SELECT nazwisko FROM osoby WHERE id = 1"));
				// This second tick merges the list's own change back in; the current row must stay
				// at 2.
				list.Grid.Connection.Synchronize(null, null);
				Assert.AreEqual(2, list.Grid.CurrentRowIndex, "the merge of the list's own change keeps the row");
			}
		}

		[Test]
		public void D2_ARowAddedWithAnEmptyDateShowsOnceAfterTheNextTick()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				list.Grid.Connection.Synchronize(null, null);
				Dialogs.Run(() => list.Grid.AddRow(), f => { details.txtNazwisko.Text = "Adamska"; details.dtpUrodzony.Checked = false; f.DialogResult = DialogResult.OK; });
				// The tick merges the row the list added itself. It must show once, not once as
				// added and again as merged.
				var messages = Dialogs.Answer(() => Assert.DoesNotThrow(() => list.Grid.Connection.Synchronize(null, null)));
				CollectionAssert.IsEmpty(messages);
				Assert.AreEqual(1, Names(list.Grid).Count(n => n == "Adamska"));
				Assert.AreEqual(1L, Sql("SELECT COUNT(*) FROM osoby WHERE nazwisko = 'Adamska' AND urodzony IS NULL"));
			}
		}

		[Test]
		public void D2_ViewLocksTheRowAndAnEditedRowCannotBeTaken()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				object statusWhileViewed = null;
				Dialogs.Run(() => list.Grid.ViewRow(), f =>
				{
					statusWhileViewed = Sql("SELECT status FROM osoby WHERE id = 1");
					Assert.IsFalse(details.txtNazwisko.Enabled && !details.txtNazwisko.ReadOnly, "view is read only");
					f.DialogResult = DialogResult.Cancel;
				});
				Assert.AreEqual((short)Source.SQLRowStatus.viewed, statusWhileViewed);
				// Cancelling the view must put the status back to 0.
				Assert.AreEqual((short)0, Sql("SELECT status FROM osoby WHERE id = 1"));

				Form shown = null;
				// The toolbar handler is called directly with the private Show button.
				var show = new ToolBarButtonClickEventArgs(Dialogs.Field<ToolBarButton>(list, "tShow"));
				Dialogs.Run(() => Dialogs.Call(list, "toolBar_ButtonClick", list.toolBar, show), f => { shown = f; f.DialogResult = DialogResult.Cancel; });
				Assert.AreSame(details, shown, "the toolbar's Show button shows the row");

				// A nonzero status written by another connection makes ModifyRow refuse the row.
				Sql("UPDATE osoby SET status = 3 WHERE id = 1");
				var texts = Dialogs.Answer(() => list.Grid.ModifyRow());
				Assert.AreEqual("W tej chwili nie można edytować tej pozycji", texts.Single());
			}
		}

		[Test]
		public void D2_DeleteMarksTheRowDeletedAndTakesItOffTheList()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				// The argument is the row's id, not its index: there are only three rows, and 3 is
				// Zieliński.
				Dialogs.Answer(() => list.Grid.DeleteRow(3), DialogResult.No);
				Assert.AreEqual((short)0, Sql("SELECT status FROM osoby WHERE id = 3"));
				var texts = Dialogs.Answer(() => list.Grid.DeleteRow(3), DialogResult.Yes);
				Assert.AreEqual("Czy na pewno chcesz skasować ten rekord?", texts.Single());
				Assert.AreEqual((short)Source.SQLRowStatus.deleted, Sql("SELECT status FROM osoby WHERE id = 3"));
				Assert.AreEqual(new[] { "Nowak", "Kowalska" }, Names(list.Grid));
			}
		}

		[Test]
		public void D3_SortKeptUnderThePrefsPathAndReset()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				// Column 1 is nazwisko; column 0 is the arrow.
				list.Grid.SortedColumn = 1;
				list.Grid.SortAscent = false;
				list.Grid.MakeSort();
				Assert.AreEqual(new[] { "Zieliński", "Nowak", "Kowalska" }, Names(list.Grid));

				// A typed character opens the quick search box. In descending order row 0 is
				// Zieliński, and the tick must cut the longer text back to that value.
				Dialogs.Call(list.Grid, "OnKeyPress", new KeyPressEventArgs('Z'));
				var search = Dialogs.Field<TextBox>(list.Grid, "flowEdit");
				search.Text = "Zielińskiego";
				Assert.AreEqual(0, list.Grid.CurrentRowIndex);
				Assert.DoesNotThrow(() => Dialogs.Call(list.Grid, "flowTimer_Tick", null, EventArgs.Empty), "quick search longer than the row's value");
				Assert.AreEqual("Zieliński", search.Text);
			}
			// The row height is written straight into the key between the two lists, to check that
			// it is read when the list opens.
			Registry.CurrentUser.CreateSubKey(Prefs).SetValue("RowHeight", 40);
			using (var again = Open(NewSource(), out details))
			{
				Assert.AreEqual(new[] { "Zieliński", "Nowak", "Kowalska" }, Names(again.Grid), "sort read back from the preferences");
				Assert.AreEqual(40, again.Grid.RowHeight);
				again.Grid.ResetPrefs();
				Assert.IsNull(Registry.CurrentUser.OpenSubKey(Prefs).GetValue("RowHeight"), "the saved row height is removed");
				// Reset brings back the unsorted id order.
				Assert.AreEqual(new[] { "Nowak", "Kowalska", "Zieliński" }, Names(again.Grid));
			}
		}

		[Test]
		public void D4_FilterFormConditionsNarrowTheRowsAndShowAllRestoresThem()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				bool captionFree = false;
				Dialogs.Run(() => list.FilterForm.OpenFilter(), f =>
				{
					var panels = f.Controls.OfType<Panel>().ToList();
					// Here the panels follow the shown columns: 0 nazwisko, 1 urodzony, 2 plec.
					var caption = panels[2].Controls.OfType<Label>().Single().Bounds;
					captionFree = !panels[2].Controls.OfType<ComboBox>().Any(c => c.Bounds.IntersectsWith(caption));
					panels[0].Controls.OfType<TextBox>().Single().Text = "wal";
					f.DialogResult = DialogResult.OK;
				});
				Assert.IsTrue(captionFree, "the enum's choices leave its caption free");
				Assert.AreEqual("nazwisko LIKE '%wal%'", list.FilterForm.filter.FilterString);
				Assert.AreEqual(new[] { "Kowalska" }, Names(list.Grid));

				Dialogs.Run(() => list.FilterForm.OpenFilter(), f =>
				{
					var panels = f.Controls.OfType<Panel>().ToList();
					panels[0].Controls.OfType<TextBox>().Single().Text = "";
					// The plec combo is the one with three items; index 2 gives plec=1.
					panels[2].Controls.OfType<ComboBox>().First(c => c.Items.Count == 3).SelectedIndex = 2;
					f.DialogResult = DialogResult.OK;
				});
				Assert.AreEqual("plec=1", list.FilterForm.filter.FilterString);
				Assert.AreEqual(new[] { "Nowak", "Zieliński" }, Names(list.Grid));

				// Show all drops the filter; the three undeleted rows come back.
				Dialogs.Call(list, "mWszystko_Click", null, null);
				Assert.AreEqual(3, list.Grid.Count);

				Dialogs.Run(() => list.FilterForm.OpenFilter(), f =>
				{
					var panels = f.Controls.OfType<Panel>().ToList();
					panels[2].Controls.OfType<ComboBox>().First(c => c.Items.Count == 3).SelectedIndex = 0;
					// Choice 7 uses both pickers. They sit in Controls in reverse order, as the
					// note says.
					panels[1].Controls.OfType<ComboBox>().Single().SelectedIndex = 7;
					var pickers = panels[1].Controls.OfType<DateTimePicker>().ToList(); // date2, date1
					pickers[1].Value = new DateTime(1980, 1, 1);
					pickers[0].Value = new DateTime(1985, 1, 1);
					f.DialogResult = DialogResult.OK;
				});
				Assert.AreEqual(new[] { "Nowak" }, Names(list.Grid), "born in the period from the first date to the second");
			}
		}

		[Test]
		public void D4_ChildFilterFollowsTheCurrentRow()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			using (var dzialy = new ListForm(null))
			{
				dzialy.SetConnection(NewSource());
				dzialy.SetTable("dzialy", "id", "dzialy.zmiana", "dzialy.status");
				dzialy.AddColumn("nazwa", "dzialy", typeof(string));
				dzialy.ShowColumn("nazwa", "Dział", 100, true, null);
				dzialy.Create(false);
				// Binds the dzialy list's filter on id to the current osoby row's dzial_id.
				// Kowalska (dzial 1) gives Sprzedaż, and Nowak (dzial 2) gives Magazyn.
				list.Grid.AutoBindColumn("osoby.dzial_id", dzialy.Grid.Filters.Add(), "id");
				list.Grid.CurrentCell = new DataGridCell(1, 1);
				Assert.AreEqual(1, dzialy.Grid.Count);
				Assert.AreEqual("Sprzedaż", dzialy.Grid.dataView[0]["nazwa"]);
				list.Grid.CurrentCell = new DataGridCell(0, 1);
				Assert.AreEqual("Magazyn", dzialy.Grid.dataView[0]["nazwa"]);
			}
		}

		[Test]
		public void D4_ANumberConditionOnALaterRowNarrowsTheList()
		{
			using (var list = new ListForm(null))
			{
				list.SetConnection(NewSource());
				list.SetTable("osoby", "id", "osoby.zmiana", "osoby.status");
				list.AddColumn("nazwisko", "osoby", typeof(string));
				list.ShowColumn("nazwisko", "Nazwisko", 100, true, null);
				list.AddColumn("dzial_id", "osoby", typeof(long));
				list.ShowColumn("dzial_id", "Dział", 50, true, null);
				list.Create(false);
				list.Show();
				bool seen = false;
				Dialogs.Run(() => list.FilterForm.OpenFilter(), f =>
				{
					var panel = f.Controls.OfType<Panel>().ToList()[1];
					var box = panel.Controls.OfType<TextBox>().First(b => b.Visible);
					// The number box must lie inside its panel's client area, not be pushed out of
					// it.
					seen = panel.ClientRectangle.Contains(box.Bounds);
					box.Text = "2";
					f.DialogResult = DialogResult.OK;
				});
				Assert.IsTrue(seen, "the number box lies in its row");
				Assert.AreEqual(new[] { "Nowak" }, Names(list.Grid));

				Dialogs.Run(() => list.FilterForm.OpenFilter(), f =>
				{
					// 12345678901 is beyond the int range of 2147483647. The list must come out
					// empty rather than the filter failing.
					f.Controls.OfType<Panel>().ToList()[1].Controls.OfType<TextBox>().First(b => b.Visible).Text = "12345678901";
					f.DialogResult = DialogResult.OK;
				});
				CollectionAssert.IsEmpty(Names(list.Grid), "a number longer than an int");
			}
		}

		[Test]
		public void D4_HardFilterGroupAndSortGoIntoTheQuery()
		{
			var source = NewSource();
			var details = new frmOsoba(source);
			var list = new ListForm(details);
			list.SetConnection(source);
			list.SetTable("osoby", "id", "osoby.zmiana", "osoby.status");
			list.AddColumn("nazwisko", "osoby", typeof(string));
			list.ShowColumn("nazwisko", "Nazwisko", 100, true, null);
			// Hard filter plec = 1 drops Kowalska. Grouping by id keeps one row per person, and
			// the sort puts Zieliński first.
			list.SetHardFilter("plec = 1");
			list.SetGroup("osoby.id");
			list.SetSort("nazwisko DESC");
			Assert.IsTrue(list.Create(false));
			Assert.AreEqual(new[] { "Zieliński", "Nowak" }, Names(list.Grid));
			list.Dispose();
		}

		[Test]
		public void D5_AnotherClientsInsertAndDeleteMergeIn()
		{
			frmOsoba d1, d2;
			using (var a = Open(NewSource(), out d1))
			using (var b = Open(NewSource(), out d2))
			{
				a.Grid.Connection.Synchronize(null, null);
				// The first synchronisation creates exactly one changedate row for osoby.
				Assert.AreEqual(1L, Sql("SELECT COUNT(*) FROM changedate WHERE TableName = 'osoby'"));

				b.Grid.DetailsForm = null;
				b.Grid.AddRowEvent += (s, e) => { var ev = (Grid.RowEventArg)e; ev.data[1] = "Dąbrowski"; ev.res = DialogResult.OK; };
				b.Grid.AddRow();
				// Deletes Nowak, id 1. The other list must merge both the insert and this delete.
				Dialogs.Answer(() => b.Grid.DeleteRow(1), DialogResult.Yes);

				a.Grid.Connection.Synchronize(null, null);
				CollectionAssert.AreEquivalent(new[] { "Kowalska", "Zieliński", "Dąbrowski" }, Names(a.Grid));
			}
		}

		[Test]
		public void D5_AnotherClientsInsertMergesInAfterACancelledEdit()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				Dialogs.Run(() => list.Grid.ModifyRow(), f => f.DialogResult = DialogResult.Cancel);
				// The change date is set a day ahead so the next tick sees a change newer than its
				// last one. Only the running timer can bring the row in, so the loop pumps
				// messages for up to six seconds.
				Sql("INSERT INTO osoby (nazwisko, status) VALUES ('Dąbrowski', 0); UPDATE changedate SET ChangeDate = NOW() + INTERVAL 1 DAY");
				var end = DateTime.Now.AddSeconds(6);
				while (!Names(list.Grid).Contains("Dąbrowski") && DateTime.Now < end)
					Application.DoEvents();
				Assert.Contains("Dąbrowski", Names(list.Grid), "the synchronisation timer runs again");
			}
		}

		[Test]
		public void D5_ARowChangedInTheListIsSavedByTheSynchronisationAndTheRowStillMoves()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				// ModifyRow with data changes the row in the list only; the next synchronisation
				// writes it. The empty date must be stored as NULL.
				var data = list.Grid.dataView[2].Row.ItemArray;
				data[1] = "Zielińska";
				list.Grid.ModifyRow(data);
				Dialogs.Answer(() => list.Grid.Connection.Synchronize(null, null));
				Assert.AreEqual("Zielińska", Sql("SELECT nazwisko FROM osoby WHERE id = 3 AND status = 0 AND urodzony IS NULL"), "an empty date is saved as NULL");
				Key(list.Grid, Keys.Down);
				Key(list.Grid, Keys.Down);
				Assert.AreEqual(2, list.Grid.CurrentRowIndex);
			}
		}

		[Test]
		public void D5_AnotherClientsChangesMergeBesideARowChangedInTheList()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				list.Grid.Connection.Synchronize(null, null);
				var data = list.Grid.dataView[0].Row.ItemArray;
				data[1] = "Nowakowa";
				list.Grid.ModifyRow(data);
				// Another client changes rows 1 and 3, with zmiana a day ahead. Row 1 keeps the
				// list's own Nowakowa, while row 3 takes the -B.
				Sql("UPDATE osoby SET nazwisko = CONCAT(nazwisko, '-B'), zmiana = NOW() + INTERVAL 1 DAY WHERE id IN (1, 3); UPDATE changedate SET ChangeDate = NOW() + INTERVAL 1 DAY");
				list.Grid.Connection.Synchronize(null, null);
				Assert.AreEqual(new[] { "Nowakowa", "Kowalska", "Zieliński-B" }, Names(list.Grid));
			}
		}

		[Test]
		public void D5_FullRefreshReloadsTheList()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				list.Grid.FullRefresh = true;
				// With no SourceChange handler, a detected change must not throw.
				list.Grid.Connection.SourceChange = null;
				Sql("UPDATE changedate SET ChangeDate = NOW() + INTERVAL 1 DAY");
				Assert.DoesNotThrow(() => list.Grid.Connection.Synchronize(null, null), "a change with no handler");
				// A 60-second interval keeps the timer from ticking during the test, so the
				// counter rises by exactly the one manual call.
				list.Grid.SetSyncInterval(60000);
				Sql("INSERT INTO osoby (nazwisko, plec, status) VALUES ('Lewandowski', 1, 0); UPDATE changedate SET ChangeDate = NOW() + INTERVAL 1 DAY");
				int before = list.Grid.FullRefreshCounter;
				list.Grid.Connection.Synchronize(null, null);
				Assert.AreEqual(before + 1, list.Grid.FullRefreshCounter);
				Assert.Contains("Lewandowski", Names(list.Grid));
			}
		}

		[Test]
		public void D6_ChooseModeClosesWithOkOnEnterAndGivesTheSelectedRow()
		{
			var source = NewSource();
			var details = new frmOsoba(source);
			// true opens the list in choose mode.
			var list = Program.CreateList(source, details, true);
			Assert.AreEqual(ListStateEnum.Choose, list.ListState);
			list.Show();
			Application.DoEvents();
			list.Grid.Connection.Synchronize(null, null);
			Click(list.Grid, 1);
			Key(list.Grid, Keys.Return);
			Assert.AreEqual(DialogResult.OK, list.DialogResult);
			Assert.AreEqual("Kowalska", list.SelectedData[1]);
		}

		[Test]
		public void D7_InstynktListsMatchesFillsTheControlsAndInsertsUnknownValues()
		{
			// Lets user 5 from NewSource add departments, which is what lets unknown text be
			// inserted.
			Sql("INSERT INTO uprawnienia (kod, dostep, osoba, typ) VALUES ('DZ_DODAJ', 1, 5, 0)");
			using (var form = new Form())
			{
				var text = new TextBox();
				form.Controls.Add(text);
				var source = NewSource();
				var instynkt = new Instynkt();
				instynkt.SetupConnection("dzialy", "id", "zmiana", "status", source);
				instynkt.SetInstynkt("nazwa", text);
				instynkt.Connection.PrivilegeAdd = "DZ_DODAJ";
				instynkt.Insertable = true;
				instynkt.Create();
				form.Show();
				text.Focus();

				// Among departments 1 and 2, only Magazyn starts with Ma; its id is 2.
				text.Text = "Ma";
				Assert.IsTrue(instynkt.InstynktList.Visible);
				Assert.AreEqual(1, instynkt.Data.Count);
				Dialogs.Call(instynkt, "ControlKeyUp", text, new KeyEventArgs(Keys.Enter));
				Assert.AreEqual("Magazyn", text.Text);
				Assert.AreEqual(2L, instynkt.GetValue());

				text.Focus();
				CollectionAssert.IsEmpty(Dialogs.Answer(() => Assert.DoesNotThrow(() => text.Text = "Ma\\")), "a backslash typed at the end");
				Assert.IsTrue(instynkt.InstynktList.Visible);

				text.Focus();
				text.Text = "Księgowość";
				long id = 0;
				// Unknown text makes GetValue ask, insert on Yes, and return the new id.
				var texts = Dialogs.Answer(() => id = instynkt.GetValue(), DialogResult.Yes);
				Assert.AreEqual("Czy chcesz dodać nową pozycje do listy podpowiedzi?", texts.Single());
				Assert.AreEqual("Księgowość", Sql("SELECT nazwa FROM dzialy WHERE id = " + id));
			}
		}

		[Test]
		public void D8_PrivilegesOfTheUserAndOfTheGroup()
		{
			// Typ 0 rows belong to user 5 and typ 1 rows to group 2. DRUK is refused for the user
			// but allowed for the group, and ADMIN goes to a user who is not the current one.
			Sql("INSERT INTO uprawnienia (kod, dostep, osoba, typ) VALUES ('USUN', 1, 5, 0), ('DRUK', 0, 5, 0), ('DRUK', 1, 2, 1), ('EKSPORT', 1, 2, 1), ('ADMIN', 0, 9, 0)");
			var source = NewSource();
			source.SetPrivileges("DODAJ", "POPRAW", "USUN");
			Assert.IsTrue(source.CanDelete(), "user's own privilege");
			Assert.IsFalse(source.GetPrivilege("DRUK"), "the user's refusal stands over the group's");
			Assert.IsTrue(source.GetPrivilege("EKSPORT"), "group's privilege");
			Assert.IsFalse(source.GetPrivilege("ADMIN"));
			source.CurrentUser.GroupId = 1;
			Assert.IsTrue(source.GetPrivilege("ADMIN"), "group 1 may do everything");
		}

		[Test]
		public void D9_OperationsAndPrintEventsCallTheirHandlers()
		{
			frmOsoba details;
			using (var list = Open(NewSource(), out details))
			{
				object called = null;
				// The handler must get the grid as its sender.
				list.AddOperation("Etykieta", (s, e) => called = s, new[] { true });
				Assert.AreEqual("Etykieta", list.Grid.ContextMenu.MenuItems[0].Text);
				list.Grid.ContextMenu.MenuItems[0].PerformClick();
				Assert.AreSame(list.Grid, called);

				int printed = 0, previewed = 0;
				list.PrintEvent += (s, e) => printed++;
				list.PreviewPrintEvent += (s, e) => previewed++;
				Dialogs.Call(list, "mnDrukuj_Click", null, null);
				Dialogs.Call(list, "mnPodglad_Click", null, null);
				Assert.AreEqual(1, printed);
				Assert.AreEqual(1, previewed);
			}
		}

		[Test]
		public void D10_AnErrorIsAppendedToTheErrorFileAndShown()
		{
			string file = Path.Combine(Environment.CurrentDirectory, "ListaBledow.txt");
			// Deleted first so the file holds only what this call appends.
			File.Delete(file);
			var source = NewSource();
			var texts = Dialogs.Answer(() => Assert.Throws<DalrilinException>(() => source.GetObject("Test błędu", "SELECT * FROM nie_ma_takiej")));
			StringAssert.Contains("Test błędu", File.ReadAllText(file));
			StringAssert.Contains("nie_ma_takiej", File.ReadAllText(file));
			StringAssert.Contains("Test błędu", texts.Single());
		}
	}
}
