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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(VendorCreditMemoDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorCreditMemoFactory))]
  public partial class VendorCreditMemo : PurchaseInvoice
  {
    private VendorCreditMemoDetailList m_vendorCreditMemoDetails;

    #region Constructors
    public VendorCreditMemo()
    {
    }

    public VendorCreditMemo(KeyInfoBase key)
      : base(key)
    {
    }

    public VendorCreditMemo(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public VendorCreditMemo(VendorCreditMemoDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public VendorCreditMemo(ITracksChanges parent, string parentPropertyName, VendorCreditMemoDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new VendorCreditMemoDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as VendorCreditMemoDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return VendorCreditMemoDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new VendorCreditMemoDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new VendorCreditMemo(DHO.Key);
    }

    #region Properties
    #endregion

    #region Composite objects

    public VendorCreditMemoDetailList VendorCreditMemoDetails
    {
      get
      {
        if (m_vendorCreditMemoDetails == null)
        {
          m_vendorCreditMemoDetails = new VendorCreditMemoDetailList(MyDHO.VendorCreditMemoDetails);
          m_vendorCreditMemoDetails.SetParentInfo(this, "VendorCreditMemoDetails");
          if (!IsAdded && !MyDHO.VendorCreditMemoDetails.HasAnyDataBeenLoaded)
          {
            m_vendorCreditMemoDetails.LoadAll();
          }
          PropertyInitialized("VendorCreditMemoDetails");
        }
        return m_vendorCreditMemoDetails;
      }
    }

    protected override void PerformSave(DbOperationContext dbOperation)
    {
      base.PerformSave(dbOperation);

      if (MyDHO.HasVendorCreditMemoDetailsBeenLoaded)
      {
        VendorCreditMemoDetails.Save();
      }
    }

    public override void RejectChanges()
    {
      base.RejectChanges();

      if (MyDHO.HasVendorCreditMemoDetailsBeenLoaded)
      {
        VendorCreditMemoDetails.RejectChanges();
      }
    }

    public override void AcceptChanges()
    {
      PrepareToAcceptChanges();
      DHO.PushCurrentState();

      if (MyDHO.HasVendorCreditMemoDetailsBeenLoaded)
      {
        VendorCreditMemoDetails.AcceptChanges();
      }

      DHO.PopSavedState();
      base.AcceptChanges();
    }

    public override void MarkAsDeleted()
    {
      if (MyDHO.HasVendorCreditMemoDetailsBeenLoaded)
      {
        VendorCreditMemoDetails.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
    {
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasVendorCreditMemoDetailsBeenLoaded)
      {
        retVal = VendorCreditMemoDetails.Validate(problemList);
      }

      return retVal;
    }

    protected override void DetachFromWrappers()
    {
      base.DetachFromWrappers();
      m_vendorCreditMemoDetails = null;
    }

    public override ZenvatoEntityList TransactionDetails
    {
      get { return VendorCreditMemoDetails; }
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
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
  }
}
