namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum BankAcntIDMapProperty
  {
    /// <summary>
    /// Members number from 0 in order; add new ones last.
    /// </summary>
    RecordNumber,
    BKAcctID,
    S50AcctID
  }
}
