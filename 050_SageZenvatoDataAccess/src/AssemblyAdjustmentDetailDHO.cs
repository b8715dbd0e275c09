/*
 * Holds one detail row of an assembly adjustment: unit cost, quantity, item record number,
 * inventory-ledger flag and unit-of-measure GUID, added to the base transaction detail fields. The
 * constructor stamps each row with the assembly-adjustment journal. The five fields here form
 * group 0, the same group that AssemblyAdjustmentDetailDLO selects, reads, inserts and updates.
 * For these names IsPropertyLoaded answers from that group's load state, and it defers every other
 * name to the base class.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess ;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums ;

namespace Sage.Zenvato.DataAccess
{
  [Serializable]
  public class AssemblyAdjustmentDetailDHO : TransactionDetailDHO
  {
    public AssemblyAdjustmentDetailDHO()
    {
      this.Journal = JournalType.AssembliesAdj;
    }

    /// <summary>
    /// Gets the key object for this DHO.
    /// </summary>
    public override KeyInfoBase Key
    {
      // The key is the row's own GUID, which AssemblyAdjustmentDetailDLO maps to the rGUID column
      // and uses as its only key column.
      get { return new KeyInfo<Guid>(GUID); }
    }

    #region Simple Properties

    private decimal m_unitPrice;
    /// <summary>
    /// Stored in the StockingUnitCost column as a decimal with precision 39 and scale 19.
    /// </summary>
    public decimal UnitPrice
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_unitPrice; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_unitPrice = value; }
    }

    private decimal m_quantity;
    /// <summary>
    /// Stored in the StockingQuantity column with the same precision and scale as UnitPrice.
    /// </summary>
    public decimal Quantity
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_quantity; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_quantity = value; }
    }

    private uint m_itemRecordNumber;
    public uint ItemRecordNumber
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_itemRecordNumber; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_itemRecordNumber = value; }
    }

    private bool m_includeininvLedger;
    /// <summary>
    /// When rows are read, this is filled from an integer column, and any non-zero value becomes
    /// true.
    /// </summary>
    public bool IncludeInInvLedger
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_includeininvLedger; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_includeininvLedger = value; }
    }

    private Guid m_unitMeasureGUID;
    public Guid UnitMeasureGUID
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_unitMeasureGUID; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_unitMeasureGUID = value; }
    }
    #endregion

    #region Group Support
    /// <summary>
    /// Determines the group the property is in.
    /// </summary>
    public override int GetGroupNumber(string propertyName)
    {
      // Names must match exactly; anything not listed returns -1, so IsPropertyLoaded falls back
      // to the base class.
      if ((propertyName == "UnitPrice") ||
          (propertyName == "Quantity") ||
          (propertyName == "ItemRecordNumber") ||
          (propertyName == "IncludeInInvLedger") ||
          (propertyName == "UnitMeasureGUID")
        )
      {
        return 0;
      }
      else
      {
        return -1;
      }
    }

    /// <summary>
    /// Checks to see if a property has been loaded.
    /// </summary>
    ///
    /// <param name="propertyName">The property to check.</param>
    /// <returns>
    /// True if the property has been loaded, false if not.
    /// </returns>
    public override bool IsPropertyLoaded(string propertyName)
    {
      int groupNumber = GetGroupNumber(propertyName);

      if (groupNumber >= 0)
      {
        return HasGroupBeenLoaded(groupNumber);
      }
      else
      {
        return base.IsPropertyLoaded(propertyName);
      }
    }
    #endregion

    #region ICloneable Members

    public override object Clone()
    {
      // Nothing is added to the base copy; unlike the header DHO, this class owns no collection
      // that would need a new owner.
      AssemblyAdjustmentDetailDHO clone = (AssemblyAdjustmentDetailDHO)base.Clone();
      return clone;
    }
    #endregion
  }
}
