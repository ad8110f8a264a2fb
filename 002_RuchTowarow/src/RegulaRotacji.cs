namespace RuchTowarow
{
  /// <summary>
  /// Reguła rotacji: kolor wiersza dla towaru z grupy, który nie rotował przez podaną liczbę dni
  /// </summary>
  public class RegulaRotacji
  {
    /// <summary>
    /// One instance per ruch_RegulyRotacji row, loaded by Parameters.ReadDb.
    /// </summary>
    public int Id;
    public int GrupaTowId;
    public int IloscDni;
    public int Kolor;
  }
}
