using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using RuchTowarow;

namespace Tests
{
	/// <summary>RuchTowarow against the SQL Server stand-in (started by .ci/services) and its sample Subiekt GT data.</summary>
	static class Ruch
	{
		public static DatabaseConfig Config(string password = "subiekt")
		{
			// The password parameter lets tests save settings that fail to connect.
			return new DatabaseConfig { DataSource = "localhost,14330", Database = "Subiekt", User = "subiekt", Password = password };
		}

		public static string ConfigFile { get { return Path.Combine(DataInterface.GetCommomDataPath(), "config.tcf"); } }

		public static void SaveConfig(DatabaseConfig config)
		{
			// Written with BinaryFormatter to the file frmMain reads its settings from (R1 relies
			// on this).
			using (Stream s = File.Create(ConfigFile))
				new BinaryFormatter().Serialize(s, config);
		}

		public static object Sql(string query)
		{
			using (var c = new SqlConnection(Config().CreateConnectionString()))
			{
				c.Open();
				return new SqlCommand(query, c).ExecuteScalar();
			}
		}

		/// <summary>The parameters as frmParameters saves them.</summary>
		public static void Columns(bool all)
		{
			// The key is cleared first so that only what Write stores remains.
			Registry.CurrentUser.DeleteSubKeyTree(DataInterface.AppRegistryPath, false);
			var p = new Parameters(null);
			// Sets every public field named Col… alike, so a column added later follows without
			// changing this helper.
			foreach (var f in typeof(Parameters).GetFields().Where(f => f.Name.StartsWith("Col")))
				f.SetValue(p, all);
			p.EksportPodsumowanieWartosc = true;
			p.Write();
		}

		/// <summary>frmMain started behind the licence check: the constructor, then the loading that follows the check.</summary>
		public static frmMain Behind()
		{
			SaveConfig(Config());
			var main = new frmMain();
			// WczytajDane runs on a connection closed as soon as it returns.
			using (var conn = new SqlConnection(Config().CreateConnectionString()))
			{
				conn.Open();
				Dialogs.Call(main, "WczytajDane", conn);
			}
			return main;
		}

		/// <summary>"dowolny okres" through frmOkres, answered with the given dates.</summary>
		public static void Period(frmMain main, DateTime from, DateTime to)
		{
			// Entry 8 opens frmOkres.
			Dialogs.Run(() => Combo(main, "tcmbOkres").SelectedIndex = 8, f =>
			{
				f.Controls.Find("dtpDateFrom", true).OfType<DateTimePicker>().Single().Value = from;
				f.Controls.Find("dtpDateTo", true).OfType<DateTimePicker>().Single().Value = to;
				Dialogs.Call(f, "CmdOKClick", null, null);
				f.DialogResult = DialogResult.OK;
			});
		}

		public static ToolStripComboBox Combo(frmMain main, string name)
		{
			return Dialogs.Field<ToolStripComboBox>(main, name);
		}

		public static Dalrilin.GridView Grid(frmMain main)
		{
			return Dialogs.Field<Dalrilin.GridView>(main, "myResultGrid");
		}

		public static void Select(ToolStripComboBox combo, string text)
		{
			// A text not in the list gives index -1, which clears the selection instead of
			// throwing.
			combo.SelectedIndex = combo.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(text);
		}

		public static void Calculate(frmMain main)
		{
			Dialogs.Call(main, "MnCalculateClick", null, null);
		}

		/// <summary>Ticks the named rows of a dialog's grid with Space, as its key handler takes it; then asserts what the
		/// check column shows (<see cref="Shows"/>).</summary>
		public static void Tick(Form f, string name, string[] ticked)
		{
			var g = f.Controls.OfType<Dalrilin.GridView>().Single();
			for (int i = 0; i < g.dataView.Count; i++)
				if (ticked.Contains((string)g.dataView[i][name]))
				{
					// Column 0 is the check column that Space toggles.
					g.CurrentCell = new DataGridCell(i, 0);
					Dialogs.Call(f, "MyResultGridKeyDown", g, new KeyEventArgs(Keys.Space));
				}
			Shows(f, name, ticked);
		}

		/// <summary>Asserts what a dialog's check column shows: its TrueValue on the ticked rows, its FalseValue on the
		/// others, and a mark drawn in the middle of the ticked rows' boxes only, the current row's too.</summary>
		public static void Shows(Form f, string name, string[] ticked)
		{
			var g = f.Controls.OfType<Dalrilin.GridView>().Single();
			var col = (DataGridBoolColumn)g.TableStyles[0].GridColumnStyles[0];
			var rows = (CurrencyManager)g.BindingContext[g.DataSource, g.DataMember];
			var shot = new Bitmap(g.Width, g.Height);
			g.DrawToBitmap(shot, new Rectangle(Point.Empty, g.Size));
			for (int i = 0; i < g.dataView.Count; i++)
			{
				bool tick = ticked.Contains((string)g.dataView[i][name]);
				Assert.AreEqual(tick ? col.TrueValue : col.FalseValue, Dialogs.Call(col, "GetColumnValueAtRow", rows, i), (string)g.dataView[i][name]);
				var box = g.GetCellBounds(i, 0);
				int x = box.X + box.Width / 2, y = box.Y + box.Height / 2;
				// Any pixel darker than 0.3 brightness in the 7×7 square around the box centre
				// counts as a mark. The ±3 pixels allow for small shifts of the drawn tick.
				bool mark = Enumerable.Range(-3, 7).Any(dx => Enumerable.Range(-3, 7).Any(dy => shot.GetPixel(x + dx, y + dy).GetBrightness() < 0.3));
				Assert.AreEqual(tick, mark, "drawn on " + g.dataView[i][name]);
			}
		}

		public static System.Data.DataRowView Row(frmMain main, string symbol)
		{
			var g = Grid(main);
			return Enumerable.Range(0, g.dataView.Count).Select(i => g.dataView[i]).FirstOrDefault(r => (string)r["w_Symbol"] == symbol);
		}
	}
}
