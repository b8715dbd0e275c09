using System;
using System.Collections.Generic;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(CashDisbursementDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CashDisbursementFactory))]
  public partial class CashDisbursement : Check, IKeyedData<KeyInfo<Guid>>
  {
    private CashDisbursementDetailList m_cashDisbursementDetails;

    #region Constructors
    public CashDisbursement()
    {
    }

    public CashDisbursement(KeyInfoBase key)
      : base(key)
    {
    }

    public CashDisbursement(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public CashDisbursement(CashDisbursementDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public CashDisbursement(ITracksChanges parent, string parentPropertyName, CashDisbursementDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new CashDisbursementDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as CashDisbursementDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return CashDisbursementDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new CashDisbursementDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new CashDisbursement(DHO.Key);
    }

    #region Properties
    #endregion

    #region Composite objects

    public CashDisbursementDetailList CashDisbursementDetails
    {
      get
      {
        if (m_cashDisbursementDetails == null)
        {
          m_cashDisbursementDetails = new CashDisbursementDetailList(MyDHO.CashDisbursementDetails);
          m_cashDisbursementDetails.SetParentInfo(this, "CashDisbursementDetails");
          if (!IsAdded && !MyDHO.CashDisbursementDetails.HasAnyDataBeenLoaded)
          {
            m_cashDisbursementDetails.LoadAll();
          }
          PropertyInitialized("CashDisbursementDetails");
        }
        return m_cashDisbursementDetails;
      }
    }

    protected override void PerformSave(DbOperationContext dbOperation)
    {
      base.PerformSave(dbOperation);

      if (MyDHO.HasCashDisbursementDetailsBeenLoaded)
      {
        CashDisbursementDetails.Save();
      }
    }

    public override void RejectChanges()
    {
      base.RejectChanges();

      if (MyDHO.HasCashDisbursementDetailsBeenLoaded)
      {
        CashDisbursementDetails.RejectChanges();
      }
    }

    public override void AcceptChanges()
    {
      PrepareToAcceptChanges();
      DHO.PushCurrentState();

      if (MyDHO.HasCashDisbursementDetailsBeenLoaded)
      {
        CashDisbursementDetails.AcceptChanges();
      }

      DHO.PopSavedState();
      base.AcceptChanges();
    }

    public override void MarkAsDeleted()
    {
      if (MyDHO.HasCashDisbursementDetailsBeenLoaded)
      {
        CashDisbursementDetails.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
    {
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasCashDisbursementDetailsBeenLoaded)
      {
        retVal = CashDisbursementDetails.Validate(problemList);
      }

      return retVal;
    }

    protected override void DetachFromWrappers()
    {
      base.DetachFromWrappers();
      m_cashDisbursementDetails = null;
    }

    public override ZenvatoEntityList TransactionDetails
    {
      get { return CashDisbursementDetails; }
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "CreditCardStoredAcctRef":
          return PropertyEnums.CashDisbursementProperty.CreditCardStoredAcctRef;
        case "PaymentMethodRecNum":
          return PropertyEnums.CashDisbursementProperty.PaymentMethodRecNum;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }

    public void Load(Int32 postOrder)
    {
      base.Load(new KeyInfo<Int32>(postOrder));
      PostPropertySet(String.Empty, null);
    }

    public void Load(Guid journalGUID)
    {
      base.Load(new KeyInfo<Guid>(journalGUID));
      PostPropertySet(String.Empty, null);
    }
  
    #region Hand logic
    /// <summary>
    /// The payment method record number of the vendor payment; see PaymentMethodRecNum.
    /// </summary>
    /// <summary>
    /// The name of the payment's method (its PaymentMethodRecNum row); a name that is no payables
    /// payment method leaves the method as it is.
    /// </summary>
    public string PaymentMethod
    {
      get
      {
        foreach (PaymentMethodDHO row in APDefaults.LoadPaymentMethodRows())
        {
          if (row.RecordNumber == PaymentMethodRecNum)
          {
            return row.PaymentMethodDesc;
          }
        }
        return string.Empty;
      }
      set
      {
        foreach (PaymentMethodDHO row in APDefaults.LoadPaymentMethodRows())
        {
          if (row.PaymentMethodDesc == value)
          {
            PaymentMethodRecNum = row.RecordNumber;
            return;
          }
        }
      }
    }

    public int PaymentMethodRecNum
    {
      [DebuggerStepThrough]
      get { return MyDHO.PaymentMethodRecNum; }
      set
      {
        if (PaymentMethodRecNum != value)
        {
          PrePropertySet("PaymentMethodRecNum", PaymentMethodRecNum, value);
          try
          {
            MyDHO.PaymentMethodRecNum = value;
          }
          finally
          {
            PostPropertySet("PaymentMethodRecNum", value);
          }
        }
      }
    }
    /// <summary>
    /// True for a disbursement paid by a check the company prints (a conversion sets it for the
    /// payments it brings in as general entries).
    /// </summary>
    public bool IsCheck { get; set; }

    #endregion
}
}
