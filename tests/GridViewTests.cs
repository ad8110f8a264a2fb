/*
 * NUnit tests for GridView sorting, its per-cell paint event, and colouring text from a per-row
 * format column. The tests put the grid on a real form and draw it to a bitmap, so the column
 * painting code runs. The sort test clears its registry key first, so the values it checks come
 * only from that run.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dalrilin;
using Microsoft.Win32;
using NUnit.Framework;

namespace Tests
{
	[TestFixture]
	public class GridViewTests
	{
		const string Prefs = @"SOFTWARE\DalrilinTests\GridView";

		// A grid as frmParameters builds it: arrow, text, text, colour column over a plain DataView.
		static GridView MakeGrid(Form form)
		{
			var gv = new GridView();
			form.Controls.Add(gv);
			var table = new DataTable("reguly");
			table.Columns.Add("rr_Id", typeof(int));
			table.Columns.Add("grt_Nazwa", typeof(string));
			table.Columns.Add("rr_IloscDni", typeof(int));
			table.Columns.Add("rr_Kolor", typeof(int));
			table.Rows.Add(1, "Buty", 30, Color.Red.ToArgb());
			table.Rows.Add(2, "Akcesoria", 10, Color.Blue.ToArgb());
			table.Rows.Add(3, "Czapki", 20, Color.Green.ToArgb());
			gv.DataSource = new DataView(table);

			// The style's MappingName must equal the table name, "reguly", or the grid ignores the
			// style.
			var ts = new DataGridTableStyle { MappingName = gv.dataView.Table.TableName };
			// ListNumber is the table column index the style reads: 1 grt_Nazwa, 2 rr_IloscDni, 3
			// rr_Kolor.
			ts.GridColumnStyles.Add(new ArrowColumn(gv) { MappingName = "rr_Id", HeaderText = "" });
			ts.GridColumnStyles.Add(new TextColumn(gv, gv.Font) { MappingName = "grt_Nazwa", HeaderText = "Grupa towarowa", ListNumber = 1 });
			ts.GridColumnStyles.Add(new TextColumn(gv, gv.Font) { MappingName = "rr_IloscDni", HeaderText = "Ilość dni", ListNumber = 2 });
			ts.GridColumnStyles.Add(new ColorColumn(gv) { MappingName = "rr_Kolor", HeaderText = "Kolor", ListNumber = 3 });
			gv.TableStyles.Add(ts);
			return gv;
		}

		[Test]
		public void MakeSortSortsByTheNamedColumnSavesItAndFiresSortChanged()
		{
			Registry.CurrentUser.DeleteSubKeyTree(Prefs, false);
			using (var form = new Form())
			{
				var gv = MakeGrid(form);
				gv.RegisterPrefsPath = Prefs;
				int fired = 0;
				gv.SortChanged += (s, e) => fired++;

				// SortedColumn counts column styles, not table columns; style 1 is the group name,
				// as the header check confirms.
				gv.SortedColumn = 1;
				gv.SortAscent = true;
				gv.MakeSort();
				Assert.AreEqual(new[] { "Akcesoria", "Buty", "Czapki" }, new[] { gv.dataView[0]["grt_Nazwa"], gv.dataView[1]["grt_Nazwa"], gv.dataView[2]["grt_Nazwa"] });
				Assert.AreEqual("Grupa towarowa", gv.TableStyles[0].GridColumnStyles[gv.SortedColumn].HeaderText);

				gv.SortedColumn = 2;
				gv.SortAscent = false;
				gv.MakeSort();
				// Descending by days gives 30, 20, 10, which is Buty, Czapki, Akcesoria.
				Assert.AreEqual(new object[] { 30, 20, 10 }, new[] { gv.dataView[0]["rr_IloscDni"], gv.dataView[1]["rr_IloscDni"], gv.dataView[2]["rr_IloscDni"] });
				// The event fires once per MakeSort call.
				Assert.AreEqual(2, fired);

				RegistryKey rk = Registry.CurrentUser.OpenSubKey(Prefs);
				Assert.AreEqual(2, rk.GetValue("SortedColumn"));
				// The last sort is what is kept: style 2, saved as an integer, and the direction
				// saved as a value whose text is "False".
				Assert.AreEqual("False", rk.GetValue("SortAscent").ToString());
			}
		}

		[Test]
		public void ColumnPaintCtrlGetsTheRowAndTheStyle()
		{
			using (var form = new Form { Size = new Size(600, 200) })
			{
				var gv = MakeGrid(form);
				gv.Dock = DockStyle.Fill;
				GridView.ColumnPaintCtrlArgs seen = null;
				// Only calls for the row whose first value is rr_Id 2 (Akcesoria) are kept; the
				// last one overwrites earlier ones.
				gv.ColumnPaintCtrl += (s, e) => { var a = (GridView.ColumnPaintCtrlArgs)e; if (a.data[0].Equals(2)) seen = a; };
				form.Show();
				// Drawing to a bitmap forces the grid to paint, and DoEvents handles any paint
				// messages still queued.
				using (var bmp = new Bitmap(form.Width, form.Height))
					form.DrawToBitmap(bmp, new Rectangle(0, 0, form.Width, form.Height));
				Application.DoEvents();
				Assert.IsNotNull(seen);
				Assert.AreSame(gv, seen.grid);
				Assert.IsInstanceOf<TextColumn>(seen.style);
			}
		}

		[Test]
		public void ASixDigitColourInTheFormatColumnColoursTheText()
		{
			using (var form = new Form { Size = new Size(600, 200) })
			{
				var gv = new GridView { Dock = DockStyle.Fill };
				form.Controls.Add(gv);
				var table = new DataTable("t");
				table.Columns.Add("nazwa", typeof(string));
				table.Columns.Add("data", typeof(DateTime));
				table.Columns.Add("rodzaj", typeof(short));
				table.Columns.Add("w_Format", typeof(string));
				table.Rows.Add("WWWWWW", new DateTime(2026, 2, 1), (short)0, "");
				// Only the second row has a format, a six-digit colour that gives pure red text;
				// the first row paints in the default colour.
				table.Rows.Add("WWWWWW", new DateTime(2026, 2, 1), (short)0, "Color={#FF0000}");
				gv.DataSource = new DataView(table);
				form.Show();
				var ts = new DataGridTableStyle { MappingName = "t" };
				// FormatMappingName names the column read for each row's format; all three column
				// kinds share it.
				ts.GridColumnStyles.Add(new TextColumn(gv, gv.Font) { MappingName = "nazwa", ListNumber = 0, FormatMappingName = "w_Format", Width = 120 });
				ts.GridColumnStyles.Add(new DateColumn(gv, gv.Font) { MappingName = "data", ListNumber = 1, FormatMappingName = "w_Format", Width = 120 });
				// With one enum name, the value 0 shows as the same wide text, so every cell has
				// enough glyph pixels to sample.
				ts.GridColumnStyles.Add(new EnumColumn(gv, gv.Font, new[] { "WWWWWW" }) { MappingName = "rodzaj", ListNumber = 2, FormatMappingName = "w_Format", Width = 120 });
				gv.TableStyles.Add(ts);
				Application.DoEvents();
				using (var bmp = new Bitmap(gv.Width, gv.Height))
				{
					gv.DrawToBitmap(bmp, new Rectangle(Point.Empty, gv.Size));
					for (int c = 0; c < 3; c++)
					{
						// Row 1 is the formatted row; each column's cell is scanned on its own.
						var cell = gv.GetCellBounds(1, c);
						bool red = false;
						for (int x = cell.Left; x < cell.Right; x++)
							for (int y = cell.Top; y < cell.Bottom; y++)
							{
								var p = bmp.GetPixel(x, y);
								// The loose thresholds let anti-aliased edge pixels count, as long
								// as at least one pixel is clearly red.
								red |= p.R > 200 && p.G < 100 && p.B < 100;
							}
						Assert.IsTrue(red, ts.GridColumnStyles[c].MappingName);
					}
				}
			}
		}
	}
}
