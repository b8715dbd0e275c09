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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(PurchaseOrderDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PurchaseOrderFactory))]
  public partial class PurchaseOrder : Order, IKeyedData<KeyInfo<Guid>>
  {
    private PurchaseOrderDetailList m_purchaseOrderDetails;

    #region Constructors
    public PurchaseOrder()
    {
    }

    public PurchaseOrder(KeyInfoBase key)
      : base(key)
    {
    }

    public PurchaseOrder(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public PurchaseOrder(PurchaseOrderDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public PurchaseOrder(ITracksChanges parent, string parentPropertyName, PurchaseOrderDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new PurchaseOrderDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as PurchaseOrderDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return PurchaseOrderDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new PurchaseOrderDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new PurchaseOrder(DHO.Key);
    }

    #region Properties

    public Nullable<DateTime> GoodThruDate
    {
      [DebuggerStepThrough]
      get { return MyDHO.GoodThruDate; }
      set
      {
        if (GoodThruDate != value)
        {
          PrePropertySet("GoodThruDate", GoodThruDate, value);
          try
          {
            MyDHO.GoodThruDate = value;
          }
          finally
          {
            PostPropertySet("GoodThruDate", value);
          }
        }
      }
    }

    public string Comment
    {
      [DebuggerStepThrough]
      get { return MyDHO.Comment; }
      set
      {
        if (Comment != value)
        {
          PrePropertySet("Comment", Comment, value);
          try
          {
            MyDHO.Comment = value;
          }
          finally
          {
            PostPropertySet("Comment", value);
          }
        }
      }
    }

    public string Comment2
    {
      [DebuggerStepThrough]
      get { return MyDHO.Comment2; }
      set
      {
        if (Comment2 != value)
        {
          PrePropertySet("Comment2", Comment2, value);
          try
          {
            MyDHO.Comment2 = value;
          }
          finally
          {
            PostPropertySet("Comment2", value);
          }
        }
      }
    }

    public decimal AmountPaid
    {
      [DebuggerStepThrough]
      get { return MyDHO.AmountPaid; }
      set
      {
        if (AmountPaid != value)
        {
          PrePropertySet("AmountPaid", AmountPaid, value);
          try
          {
            MyDHO.AmountPaid = value;
          }
          finally
          {
            PostPropertySet("AmountPaid", value);
          }
        }
      }
    }
    #endregion

    #region Composite objects

    public PurchaseOrderDetailList PurchaseOrderDetails
    {
      get
      {
        if (m_purchaseOrderDetails == null)
        {
          m_purchaseOrderDetails = new PurchaseOrderDetailList(MyDHO.PurchaseOrderDetails);
          m_purchaseOrderDetails.SetParentInfo(this, "PurchaseOrderDetails");
          if (!IsAdded && !MyDHO.PurchaseOrderDetails.HasAnyDataBeenLoaded)
          {
            m_purchaseOrderDetails.LoadAll();
          }
          PropertyInitialized("PurchaseOrderDetails");
        }
        return m_purchaseOrderDetails;
      }
    }

    protected override void PerformSave(DbOperationContext dbOperation)
    {
      base.PerformSave(dbOperation);

      if (MyDHO.HasPurchaseOrderDetailsBeenLoaded)
      {
        PurchaseOrderDetails.Save();
      }
    }

    public override void RejectChanges()
    {
      base.RejectChanges();

      if (MyDHO.HasPurchaseOrderDetailsBeenLoaded)
      {
        PurchaseOrderDetails.RejectChanges();
      }
    }

    public override void AcceptChanges()
    {
      PrepareToAcceptChanges();
      DHO.PushCurrentState();

      if (MyDHO.HasPurchaseOrderDetailsBeenLoaded)
      {
        PurchaseOrderDetails.AcceptChanges();
      }

      DHO.PopSavedState();
      base.AcceptChanges();
    }

    public override void MarkAsDeleted()
    {
      if (MyDHO.HasPurchaseOrderDetailsBeenLoaded)
      {
        PurchaseOrderDetails.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
    {
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasPurchaseOrderDetailsBeenLoaded)
      {
        retVal = PurchaseOrderDetails.Validate(problemList);
      }

      return retVal;
    }

    protected override void DetachFromWrappers()
    {
      base.DetachFromWrappers();
      m_purchaseOrderDetails = null;
    }

    public override ZenvatoEntityList TransactionDetails
    {
      get { return PurchaseOrderDetails; }
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "AmountPaid":
          return PropertyEnums.PurchaseOrderProperty.AmountPaid;
        case "Comment":
          return PropertyEnums.PurchaseOrderProperty.Comment;
        case "Comment2":
          return PropertyEnums.PurchaseOrderProperty.Comment2;
        case "GoodThruDate":
          return PropertyEnums.PurchaseOrderProperty.GoodThruDate;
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
