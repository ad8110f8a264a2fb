using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using RuchTowarow;

namespace Tests
{
	[TestFixture]
	public class RuchTowarowTests
	{
		[SetUp]
		public void Start()
		{
			Ruch.Columns(true);
			Ruch.Sql("DROP TABLE IF EXISTS ruch_RegulyRotacji");
		}

		[Test]
		public void R8_WyliczGivesTheFiguresOfEachProductAndTheTotals()
		{
			var main = Ruch.Behind();
			Ruch.Period(main, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28));
			Ruch.Calculate(main);
			var r = Ruch.Row(main, "BUT-01");
			Assert.IsNotNull(r);
			var names = new[] { "w_StanPoczatkowy", "w_WartoscMagPoczatkowa", "w_IloscPrzyjeta", "w_IloscPrzyjecWew", "w_WartoscPrzyjec", "w_WartoscMagPrzyjec",
				"w_IloscKupiona", "w_WartoscZakupow", "w_WartoscMagZakupow", "w_IloscWydana", "w_IloscWydanWew", "w_WartoscWydan", "w_WartoscMagWydan",
				"w_IloscSprzedana", "w_WartoscSprzedazy", "w_WartoscMagSprzedazy", "w_StanKoncowy", "w_WartoscMagKoncowa", "w_Suma_K_N" };
			Console.WriteLine(string.Join(" ", names.Select(n => n + "=" + r[n])));
		}
	}
}
