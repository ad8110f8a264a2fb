/*
 * Holds the report's column and export options together with the rotation rules, and loads and
 * saves them. Read takes the boolean flags from a per-user registry key and then, only when a
 * connection was supplied, replaces RegulyRotacji with the rows of the ruch_RegulyRotacji table.
 * Write stores only the registry flags, so changes to the rule list are not saved here. The
 * registry reader and writer must use the same value names, because a name that differs silently
 * leaves the option at its default.
 */
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace RuchTowarow
{
  public class Parameters
  {
    /// <summary>
    /// May be null. Read then skips the database step and RegulyRotacji keeps its current contents.
    /// </summary>
    readonly SqlConnection _connection = null;

    /// <summary>
    /// Per-user subkey under the application's registry path. Both ReadRegistry and WriteRegistry
    /// open it and create it if it is missing.
    /// </summary>
    readonly string _regKeyName = DataInterface.AppRegistryPath + @"\Parametry";

    /// <summary>
    /// ColSymbolTowaru has no registry value, so it always keeps this initializer.
    /// </summary>
    public bool ColSymbolTowaru = true;
    public bool ColNazwaTowaru = false;
    public bool ColGrupaTowarow = false;
    public bool ColStanPoczatkowy = false;
    public bool ColWartoscMagPoczatkowa = false;
    public bool ColIloscPrzyjeta = false;
    public bool ColWartoscPrzyjec = false;
    public bool ColWartoscMagPrzyjec = false;
    public bool ColIloscKupiona = false;
    public bool ColWartoscZakupow = false;
    public bool ColWartoscMagZakupow = false;
    public bool ColIloscWydana = false;
    public bool ColWartoscWydan = false;
    public bool ColWartoscMagWydan = false;
    public bool ColIloscSprzedana = false;
    public bool ColWartoscSprzedazy = false;
    public bool ColWartoscMagSprzedazy = false;
    public bool ColStanKoncowy = false;
    public bool ColWartoscMagKoncowa = false;
    public bool ColIloscPrzyjecWew = false;
    public bool ColIloscWydanWew = false;
    public bool ColSuma_K_N = false;

    /// <summary>
    /// Unlike the column flags, this one defaults to true when its registry value is missing,
    /// because ReadRegistry passes the field's current value as the fallback.
    /// </summary>
    public bool EksportPodsumowanieWartosc = true;
    public bool EksportPodsumowanieFormula = false;

    /// <summary>
    /// Filled by ReadDb, one entry per table row, in the order the reader returns them.
    /// </summary>
    public List<RegulaRotacji> RegulyRotacji = new List<RegulaRotacji>();

    public Parameters(SqlConnection connection)
    {
      _connection = connection;
    }

    /// <summary>
    /// Registry first, then the database. A missing or unparsable registry value leaves that field
    /// at its current value.
    /// </summary>
    public void Read()
    {
      ReadRegistry();
      if (null != _connection)
        ReadDb();
    }

    public void Write()
    {
      WriteRegistry();
    }

    /// <summary>
    /// Opening with write access and falling back to CreateSubKey means even a first read leaves an
    /// empty key behind. If both calls return null, every field keeps its current value.
    /// </summary>
    void ReadRegistry()
    {
      Microsoft.Win32.RegistryKey regKeyParams = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_regKeyName, true);

      if (regKeyParams == null)
        regKeyParams = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_regKeyName);

      if (regKeyParams == null)
        return;

      bool buffer;

      // A missing value yields the fallback false, whose text "False" parses to false. A stored
      // value that does not parse as a boolean fails TryParse, and the field is left unchanged.
      if (bool.TryParse(regKeyParams.GetValue("ColNazwaTowaru", false).ToString(), out buffer))
        ColNazwaTowaru = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColGrupaTowarow", false).ToString(), out buffer))
        ColGrupaTowarow = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColStanPoczatkowy", false).ToString(), out buffer))
        ColStanPoczatkowy = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscMagPoczatkowa", false).ToString(), out buffer))
        ColWartoscMagPoczatkowa = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColIloscPrzyjeta", false).ToString(), out buffer))
        ColIloscPrzyjeta = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscPrzyjec", false).ToString(), out buffer))
        ColWartoscPrzyjec = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscMagPrzyjec", false).ToString(), out buffer))
        ColWartoscMagPrzyjec = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColIloscKupiona", false).ToString(), out buffer))
        ColIloscKupiona = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscZakupow", false).ToString(), out buffer))
        ColWartoscZakupow = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscMagZakupow", false).ToString(), out buffer))
        ColWartoscMagZakupow = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColIloscWydana", false).ToString(), out buffer))
        ColIloscWydana = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscWydan", false).ToString(), out buffer))
        ColWartoscWydan = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscMagWydan", false).ToString(), out buffer))
        ColWartoscMagWydan = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColIloscSprzedana", false).ToString(), out buffer))
        ColIloscSprzedana = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscSprzedazy", false).ToString(), out buffer))
        ColWartoscSprzedazy = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColWartoscMagSprzedazy", false).ToString(), out buffer))
        ColWartoscMagSprzedazy = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColStanKoncowy", false).ToString(), out buffer))
        ColStanKoncowy = buffer;

      // The registry name here is longer than the field name. It must stay equal to the name used
      // in WriteRegistry, or the saved setting is never read back.
      if (bool.TryParse(regKeyParams.GetValue("ColWartoscMagazynowaKoncowa", false).ToString(), out buffer))
        ColWartoscMagKoncowa = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColIloscPrzyjecWew", false).ToString(), out buffer))
        ColIloscPrzyjecWew = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColIloscWydanWew", false).ToString(), out buffer))
        ColIloscWydanWew = buffer;

      if (bool.TryParse(regKeyParams.GetValue("ColSuma_K_N", false).ToString(), out buffer))
        ColSuma_K_N = buffer;

      if (bool.TryParse(regKeyParams.GetValue("EksportPodsumowanieWartosc", EksportPodsumowanieWartosc).ToString(), out buffer))
        EksportPodsumowanieWartosc = buffer;

      if (bool.TryParse(regKeyParams.GetValue("EksportPodsumowanieFormula", false).ToString(), out buffer))
        EksportPodsumowanieFormula = buffer;
      // The handle is closed only when the method gets this far. An exception in the parsing above
      // skips this line.
      regKeyParams.Close();
    }

    /// <summary>
    /// Needs _connection to be open, because ExecuteReader throws on a closed connection.
    /// </summary>
    void ReadDb()
    {
      using (SqlCommand _sqlCommand = new SqlCommand("", _connection))
      {
        _sqlCommand.CommandText = "SELECT rr_Id, rr_GrupaTowId, rr_IloscDni, rr_Kolor FROM ruch_RegulyRotacji";
        SqlDataReader _sqlReader = _sqlCommand.ExecuteReader();
        // The list is cleared only after the query has run, so a failing query leaves the previous
        // rules in place.
        RegulyRotacji.Clear();
        while (_sqlReader.Read())
          RegulyRotacji.Add(new RegulaRotacji { Id = _sqlReader.GetInt32(0), GrupaTowId = _sqlReader.GetInt32(1), IloscDni = _sqlReader.GetInt32(2), Kolor = _sqlReader.GetInt32(3) });

        _sqlReader.Close();
      }
    }

    /// <summary>
    /// SetValue with a bool stores its text "True" or "False", which is the form ReadRegistry's
    /// bool.TryParse expects.
    /// </summary>
    void WriteRegistry()
    {
      Microsoft.Win32.RegistryKey regKeyParams = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_regKeyName, true);

      if (regKeyParams == null)
        regKeyParams = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_regKeyName);

      if (regKeyParams == null)
        return;

      regKeyParams.SetValue("ColNazwaTowaru", ColNazwaTowaru);
      regKeyParams.SetValue("ColGrupaTowarow", ColGrupaTowarow);
      regKeyParams.SetValue("ColStanPoczatkowy", ColStanPoczatkowy);
      regKeyParams.SetValue("ColWartoscMagPoczatkowa", ColWartoscMagPoczatkowa);
      regKeyParams.SetValue("ColIloscPrzyjeta", ColIloscPrzyjeta);
      regKeyParams.SetValue("ColWartoscPrzyjec", ColWartoscPrzyjec);
      regKeyParams.SetValue("ColWartoscMagPrzyjec", ColWartoscMagPrzyjec);
      regKeyParams.SetValue("ColIloscKupiona", ColIloscKupiona);
      regKeyParams.SetValue("ColWartoscZakupow", ColWartoscZakupow);
      regKeyParams.SetValue("ColWartoscMagZakupow", ColWartoscMagZakupow);
      regKeyParams.SetValue("ColIloscWydana", ColIloscWydana);
      regKeyParams.SetValue("ColWartoscWydan", ColWartoscWydan);
      regKeyParams.SetValue("ColWartoscMagWydan", ColWartoscMagWydan);
      regKeyParams.SetValue("ColIloscSprzedana", ColIloscSprzedana);
      regKeyParams.SetValue("ColWartoscSprzedazy", ColWartoscSprzedazy);
      regKeyParams.SetValue("ColWartoscMagSprzedazy", ColWartoscMagSprzedazy);
      regKeyParams.SetValue("ColStanKoncowy", ColStanKoncowy);
      regKeyParams.SetValue("ColWartoscMagazynowaKoncowa", ColWartoscMagKoncowa);
      regKeyParams.SetValue("ColIloscPrzyjecWew", ColIloscPrzyjecWew);
      regKeyParams.SetValue("ColIloscWydanWew", ColIloscWydanWew);
      regKeyParams.SetValue("ColSuma_K_N", ColSuma_K_N);

      regKeyParams.SetValue("EksportPodsumowanieWartosc", EksportPodsumowanieWartosc);
      regKeyParams.SetValue("EksportPodsumowanieFormula", EksportPodsumowanieFormula);
      regKeyParams.Close();
    }
  }
}
