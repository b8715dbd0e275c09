/*
 * Holds one assembly adjustment transaction header and gives lazy access to its detail rows. The
 * constructor tags the record with the assembly-adjustment journal, its extended journal type and
 * ledger module 'I'. superRecordNumber and the detail collection both report group 0, so their
 * loaded state comes from the base group tracking. Every other property falls through to the base
 * class. Clone gives a loaded detail list to the copy, so the copied rows belong to the new header
 * rather than to the original.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
  [Serializable]
  public class AssemblyAdjustmentDHO : TransactionDHO
  {
    public AssemblyAdjustmentDHO()
    {
      this.JournalKey.Journal = JournalType.AssembliesAdj;
      this.JournalEx = JournalExType.AssemblyAdjEx;
      this.LedgerKey.Module = 'I';
    }

    /// <summary>
    /// Gets the key object for this DHO.
    /// </summary>
    public override KeyInfoBase Key
    {
      // A new KeyInfo is built from JournalGUID on each read, so the key reflects any later change
      // to that GUID.
      get { return new KeyInfo<Guid>(this.JournalGUID); }
    }

    #region Simple Properties
    private uint m_superRecordNumber;
    public uint superRecordNumber
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_superRecordNumber; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_superRecordNumber = value; }
    }
    #endregion

    #region Group Support
    /// <summary>
    /// Determines the group the property is in.
    /// </summary>
    public override int GetGroupNumber(string propertyName)
    {
      // Names are compared exactly and case-sensitively, so any other spelling gets -1 and is
      // handled by the base class.
      if ((propertyName == "superRecordNumber") ||
          (propertyName == "AssemblyAdjustmentDetails"))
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

      // A negative group means this class does not own the property, so the base class answers
      // instead.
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
      AssemblyAdjustmentDHO clone = (AssemblyAdjustmentDHO)base.Clone();
            // Collection: assemblyAdjustmentDetails
            if (this.m_assemblyAdjustmentDetails != null)
            {
                // The data source is built for the clone, not for this object, so the new list has
                // the copy as its owner before the rows are copied into it.
                AssemblyAdjustmentDetailDHODataSource ds =
                    new AssemblyAdjustmentDetailDHODataSource(clone, false);
                clone.m_assemblyAdjustmentDetails = new EntityDHOList(ds);
                clone.m_assemblyAdjustmentDetails.CopyFrom(this.m_assemblyAdjustmentDetails);
            }
            // End Collection: assemblyAdjustmentDetails

            return clone;
    }
    #endregion

    #region Collections
    private EntityDHOList m_assemblyAdjustmentDetails;
    /// <summary>
    /// True once the getter below has created the list object; it does not consult the group 0
    /// state that IsPropertyLoaded uses.
    /// </summary>
    public bool HasAssemblyAdjustmentDetailsBeenLoaded
    {
      get { return (m_assemblyAdjustmentDetails != null); }
    }
    public EntityDHOList AssemblyAdjustmentDetails
    {
      get
      {
        // Created on first access with a data source bound to this header; later reads return the
        // same list.
        if (m_assemblyAdjustmentDetails == null)
        {
          CollectionDataSource source = new AssemblyAdjustmentDetailDHODataSource(this);
          m_assemblyAdjustmentDetails = new EntityDHOList(source);
        }
        return m_assemblyAdjustmentDetails;
      }
    }
    #endregion
  }
}
