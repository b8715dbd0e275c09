namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  public enum BankAcntIDMapProperty
  {
    /// <summary>
    /// Members number from 0 in order; add new ones last.
    /// </summary>
    RecordNumber,
    BKAcctID,
    S50AcctID,
    // Members the callers in 050 use; their values follow the highest above.
    BkAcctID = BKAcctID,
  }
}
