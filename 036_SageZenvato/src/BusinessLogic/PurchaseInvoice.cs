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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(PurchaseInvoiceDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PurchaseInvoiceFactory))]
  public partial class PurchaseInvoice : AccountingInvoice, IKeyedData<KeyInfo<Guid>>
  {
    private PurchaseInvoiceDetailList m_purchaseInvoiceDetails;

    #region Constructors
    public PurchaseInvoice()
    {
    }

    public PurchaseInvoice(KeyInfoBase key)
      : base(key)
    {
    }

    public PurchaseInvoice(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public PurchaseInvoice(PurchaseInvoiceDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public PurchaseInvoice(ITracksChanges parent, string parentPropertyName, PurchaseInvoiceDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new PurchaseInvoiceDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as PurchaseInvoiceDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return PurchaseInvoiceDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new PurchaseInvoiceDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new PurchaseInvoice(DHO.Key);
    }

    #region Properties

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

    public string ReturnAuthorization
    {
      [DebuggerStepThrough]
      get { return MyDHO.ReturnAuthorization; }
      set
      {
        if (ReturnAuthorization != value)
        {
          PrePropertySet("ReturnAuthorization", ReturnAuthorization, value);
          try
          {
            MyDHO.ReturnAuthorization = value;
          }
          finally
          {
            PostPropertySet("ReturnAuthorization", value);
          }
        }
      }
    }

    public ushort WaitingForBill
    {
      [DebuggerStepThrough]
      get { return MyDHO.WaitingForBill; }
      set
      {
        if (WaitingForBill != value)
        {
          PrePropertySet("WaitingForBill", WaitingForBill, value);
          try
          {
            MyDHO.WaitingForBill = value;
          }
          finally
          {
            PostPropertySet("WaitingForBill", value);
          }
        }
      }
    }
    #endregion

    #region Composite objects

    public PurchaseInvoiceDetailList PurchaseInvoiceDetails
    {
      get
      {
        if (m_purchaseInvoiceDetails == null)
        {
          m_purchaseInvoiceDetails = new PurchaseInvoiceDetailList(MyDHO.PurchaseInvoiceDetails);
          m_purchaseInvoiceDetails.SetParentInfo(this, "PurchaseInvoiceDetails");
          if (!IsAdded && !MyDHO.PurchaseInvoiceDetails.HasAnyDataBeenLoaded)
          {
            m_purchaseInvoiceDetails.LoadAll();
          }
          PropertyInitialized("PurchaseInvoiceDetails");
        }
        return m_purchaseInvoiceDetails;
      }
    }

    protected override void PerformSave(DbOperationContext dbOperation)
    {
      base.PerformSave(dbOperation);

      if (MyDHO.HasPurchaseInvoiceDetailsBeenLoaded)
      {
        PurchaseInvoiceDetails.Save();
      }
    }

    public override void RejectChanges()
    {
      base.RejectChanges();

      if (MyDHO.HasPurchaseInvoiceDetailsBeenLoaded)
      {
        PurchaseInvoiceDetails.RejectChanges();
      }
    }

    public override void AcceptChanges()
    {
      PrepareToAcceptChanges();
      DHO.PushCurrentState();

      if (MyDHO.HasPurchaseInvoiceDetailsBeenLoaded)
      {
        PurchaseInvoiceDetails.AcceptChanges();
      }

      DHO.PopSavedState();
      base.AcceptChanges();
    }

    public override void MarkAsDeleted()
    {
      if (MyDHO.HasPurchaseInvoiceDetailsBeenLoaded)
      {
        PurchaseInvoiceDetails.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
    {
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasPurchaseInvoiceDetailsBeenLoaded)
      {
        retVal = PurchaseInvoiceDetails.Validate(problemList);
      }

      return retVal;
    }

    protected override void DetachFromWrappers()
    {
      base.DetachFromWrappers();
      m_purchaseInvoiceDetails = null;
    }

    public override ZenvatoEntityList TransactionDetails
    {
      get { return PurchaseInvoiceDetails; }
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "Comment":
          return PropertyEnums.PurchaseInvoiceProperty.Comment;
        case "ReturnAuthorization":
          return PropertyEnums.PurchaseInvoiceProperty.ReturnAuthorization;
        case "WaitingForBill":
          return PropertyEnums.PurchaseInvoiceProperty.WaitingForBill;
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
    /// Whether a purchase invoice with this post order is stored.
    /// </summary>
    public static Boolean DoesPurchaseInvoiceExist(Int32 postOrder)
    {
      return DoesEntityExist(new KeyInfo<Int32>(postOrder), PurchaseInvoiceDLO.Instance);
    }
    #endregion
}
}
