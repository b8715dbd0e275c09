/*
 * Holds one paycheck as a payroll transaction: header fields, flag properties, child data objects,
 * an hours array and a list of detail rows. Most child values are created empty on first read, so
 * callers can use them without null checks. Every property name this class lists maps to loading
 * group 0. IsPropertyLoaded therefore answers from whether group 0 was loaded, and hands any other
 * name to the base class. Clone starts from the base clone, then gives the copy its own copies of
 * whichever children already exist.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
  [Serializable()]
  public class PaycheckDHO : TransactionDHO
  {
    #region Construction
    private string m_comment = String.Empty;
    private string m_dirDepCmpnyAcctNumb = String.Empty;
    private string m_dirDepCmpnyRtngNumb = String.Empty;
    private DirectDepositDistributionData[] m_directDepositDistData;
    private EBPData m_eBP_Data;
    private uint m_empRecordNumber;
    private DateTime? m_endOfPayPeriod;
    private string m_memo = String.Empty;
    private NameAndAddressData m_mainAddress;
    private PayMethodTypes m_payMethod;
    private EntityDHOList m_payrollDetails;
    private decimal[] m_pRHours;
    private short m_weeksworked;
    private bool m_cannotBePurged;
    private bool m_hasPartner;
    private bool m_readOnly;
    private bool m_directDepositCheck;
    private bool m_manualCheck;

    /// <summary>
    /// Every new instance starts tagged with the payroll journal, the payroll extended journal and
    /// ledger module 'Y', so callers need not set these before saving.
    /// </summary>
    public PaycheckDHO()
    {
      this.JournalKey.Journal = JournalType.Payroll;
      this.JournalEx = JournalExType.PayrollEx;
      this.LedgerKey.Module = 'Y';
    }
    #endregion

    #region IDataObject Members
    /// <summary>
    /// A new key is built from JournalGUID on each read, so the key always reflects the current
    /// JournalGUID value.
    /// </summary>
    public override KeyInfoBase Key
    {
      get
      {
        return new KeyInfo<Guid>(this.JournalGUID);
      }
    }
    #endregion

    #region Public Properties - Basic Get / Set

    /// <summary>
    /// The new modifier hides the base Comment, and the value is stored only in m_comment; code
    /// that reads Comment through a TransactionDHO reference reaches the base member instead.
    /// </summary>
    public new string Comment
    {
      [DebuggerStepThrough()]
      get { return this.m_comment; }
      [DebuggerStepThrough()]
      set { this.m_comment = value; }
    }
    public string DirDepCmpnyAcctNumb
    {
      [DebuggerStepThrough()]
      get { return this.m_dirDepCmpnyAcctNumb; }
      [DebuggerStepThrough()]
      set { this.m_dirDepCmpnyAcctNumb = value; }
    }
    public string DirDepCmpnyRtngNumb
    {
      [DebuggerStepThrough()]
      get { return this.m_dirDepCmpnyRtngNumb; }
      [DebuggerStepThrough()]
      set { this.m_dirDepCmpnyRtngNumb = value; }
    }
    public uint EmpRecordNumber
    {
      [DebuggerStepThrough()]
      get { return this.m_empRecordNumber; }
      [DebuggerStepThrough()]
      set { this.m_empRecordNumber = value; }
    }
    public DateTime? EndOfPayPeriod
    {
      [DebuggerStepThrough()]
      get { return this.m_endOfPayPeriod; }
      [DebuggerStepThrough()]
      set { this.m_endOfPayPeriod = value; }
    }
    public string Memo
    {
      [DebuggerStepThrough()]
      get { return this.m_memo; }
      [DebuggerStepThrough()]
      set { this.m_memo = value; }
    }
    public PayMethodTypes PayMethod
    {
      [DebuggerStepThrough()]
      get { return this.m_payMethod; }
      [DebuggerStepThrough()]
      set { this.m_payMethod = value; }
    }
    /// <summary>
    /// The first read creates a 20-element array of zeros, so indexes 0 to 19 are usable straight
    /// away. Setting null brings back that lazy creation. An array of another length that is set is
    /// returned as it is.
    /// </summary>
    public decimal[] PRHours
    {
      get
      {
        if (this.m_pRHours == null)
        {
          this.m_pRHours = new decimal[20];
        }
        return this.m_pRHours;
      }
      [DebuggerStepThrough()]
      set { this.m_pRHours = value; }
    }
    public short Weeksworked
    {
      [DebuggerStepThrough()]
      get { return this.m_weeksworked; }
      [DebuggerStepThrough()]
      set { this.m_weeksworked = value; }
    }

    #region Bit Fields
    public bool CannotBePurged
    {
      [DebuggerStepThrough()]
      get { return this.m_cannotBePurged; }

      [DebuggerStepThrough()]
      set { this.m_cannotBePurged = value; }
    }
    public bool HasPartner
    {
      [DebuggerStepThrough()]
      get { return this.m_hasPartner; }

      [DebuggerStepThrough()]
      set { this.m_hasPartner = value; }
    }
    public bool ReadOnly
    {
      [DebuggerStepThrough()]
      get { return this.m_readOnly; }

      [DebuggerStepThrough()]
      set { this.m_readOnly = value; }
    }
    public bool DirectDepositCheck
    {
      [DebuggerStepThrough()]
      get { return this.m_directDepositCheck; }

      [DebuggerStepThrough()]
      set { this.m_directDepositCheck = value; }
    }
    public bool ManualCheck
    {
      [DebuggerStepThrough()]
      get { return this.m_manualCheck; }

      [DebuggerStepThrough()]
      set { this.m_manualCheck = value; }
    }
    #endregion
    #endregion

    #region Public Properties - Child Collections Get / Set

    /// <summary>
    /// The first read fills four slots with new default entries, so each slot is non-null. An
    /// assigned array is returned unchanged, whatever its length or null slots.
    /// </summary>
    public DirectDepositDistributionData[] DirectDepositDistData
    {
      get
      {
        if (this.m_directDepositDistData == null)
        {
          this.m_directDepositDistData = new DirectDepositDistributionData[4];
          for (int i = 0; i < 4; i++)
          {
            this.m_directDepositDistData[i] = new DirectDepositDistributionData();
          }
        }

        return this.m_directDepositDistData;
      }
      [DebuggerStepThrough()]
      set { this.m_directDepositDistData = value; }
    }

    /// <summary>
    /// Created empty on first read like MainAddress below; an assigned instance, or null that is
    /// created again on the next read, replaces it.
    /// </summary>
    public EBPData EBP_Data
    {
      get
      {
        if (this.m_eBP_Data == null)
        {
          this.m_eBP_Data = new EBPData();
        }

        return this.m_eBP_Data;
      }
      [DebuggerStepThrough()]
      set { this.m_eBP_Data = value; }
    }

    public NameAndAddressData MainAddress
    {
      get
      {
        if (this.m_mainAddress == null)
        {
          this.m_mainAddress = new NameAndAddressData();
        }

        return this.m_mainAddress;
      }
      [DebuggerStepThrough()]
      set { this.m_mainAddress = value; }
    }
    #endregion

    #region Public Properties - Child Collections Access only

    /// <summary>
    /// This is true only once PayrollDetails has been read or copied in by Clone. Callers can test
    /// it without causing the list to be created.
    /// </summary>
    public bool HasPayrollDetailsBeenLoaded
    {
      get
      {
        return this.m_payrollDetails != null;
      }
    }

    public EntityDHOList PayrollDetails
    {
      get
      {
        if (this.m_payrollDetails == null)
        {
          // The data source is given this paycheck, so the detail rows it supplies are tied to
          // this instance.
          this.m_payrollDetails = new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.PaycheckDetailDHODataSource(this));
        }

        return this.m_payrollDetails;
      }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Get a group number for a specified property name
    /// </summary>
    public override int GetGroupNumber(string propertyName)
    {
      // Names are matched exactly and case-sensitively; any other name falls through to -1.
      switch (propertyName)
      {
        case "Comment":
        case "DirDepCmpnyAcctNumb":
        case "DirDepCmpnyRtngNumb":
        case "DirectDepositDistData":
        case "EBP_Data":
        case "EmpRecordNumber":
        case "EndOfPayPeriod":
        case "MainAddress":
        case "Memo":
        case "PayMethod":
        case "PayrollDetails":
        case "PRHours":
        case "Weeksworked":
        case "CannotBePurged":
        case "HasPartner":
        case "ReadOnly":
        case "DirectDepositCheck":
        case "ManualCheck":
          // All of the properties on this DHO are grouped with an EntityIdentifier of 0.
          return 0;
      }
      return -1;
    }

    public override bool IsPropertyLoaded(string propertyName)
    {
      // For example, "Memo" gives group 0, so the answer is HasGroupBeenLoaded(0). A name not
      // listed gives -1 and goes to the base implementation.
      if (GetGroupNumber(propertyName) >= 0)
      {
        return this.HasGroupBeenLoaded(GetGroupNumber(propertyName));
      }
      else
      {
        return base.IsPropertyLoaded(propertyName);
      }
    }

    public override object Clone()
    {
      var obj = (PaycheckDHO)base.Clone();
      // Each child that has been created is replaced in the copy by its own copy, so edits to one
      // object do not reach the other. Fields still null keep whatever the base clone produced.
      if (this.m_directDepositDistData != null)
        obj.m_directDepositDistData = Helpers.DeepCopyArrayUsingClone<DirectDepositDistributionData>(this.m_directDepositDistData);
      if (this.m_eBP_Data != null)
        obj.m_eBP_Data = (EBPData)this.m_eBP_Data.Clone();
      if (this.m_mainAddress != null)
        obj.m_mainAddress = (NameAndAddressData)this.m_mainAddress.Clone();
      if (this.m_payrollDetails != null)
      {
        // The new data source is bound to the copy rather than this instance, and the existing
        // rows are then copied in with CopyFrom. This keeps the copy's detail list pointing at the
        // copy.
        var dataSource = new Sage.Zenvato.DataAccess.Collections.PaycheckDetailDHODataSource(obj, false);
        obj.m_payrollDetails = new EntityDHOList(dataSource);
        obj.m_payrollDetails.CopyFrom(this.m_payrollDetails);
      }
      // Array Clone is shallow, but decimal is a value type, so the copied hours are fully
      // independent.
      if (this.m_pRHours != null)
        obj.m_pRHours = (decimal[])this.m_pRHours.Clone();

      return obj;
    }
    #endregion
  }
}
