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
  public partial class InventoryAdjustment : Transaction
  {
    private InventoryAdjustmentDetailList m_inventoryAdjustmentDetails;

    #region Constructors
    public InventoryAdjustment()
    {
    }

    public InventoryAdjustment(KeyInfoBase key)
      : base(key)
    {
    }

    public InventoryAdjustment(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public InventoryAdjustment(InventoryAdjustmentDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public InventoryAdjustment(ITracksChanges parent, string parentPropertyName, InventoryAdjustmentDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new InventoryAdjustmentDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as InventoryAdjustmentDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return InventoryAdjustmentDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new InventoryAdjustmentDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new InventoryAdjustment(DHO.Key);
    }

    #region Properties
    #endregion

    #region Composite objects

    public InventoryAdjustmentDetailList InventoryAdjustmentDetails
    {
      get
      {
        if (m_inventoryAdjustmentDetails == null)
        {
          m_inventoryAdjustmentDetails = new InventoryAdjustmentDetailList(MyDHO.InventoryAdjustmentDetails);
          m_inventoryAdjustmentDetails.SetParentInfo(this, "InventoryAdjustmentDetails");
          if (!IsAdded && !MyDHO.InventoryAdjustmentDetails.HasAnyDataBeenLoaded)
          {
            m_inventoryAdjustmentDetails.LoadAll();
          }
          PropertyInitialized("InventoryAdjustmentDetails");
        }
        return m_inventoryAdjustmentDetails;
      }
    }

    protected override void PerformSave(DbOperationContext dbOperation)
    {
      base.PerformSave(dbOperation);

      if (MyDHO.HasInventoryAdjustmentDetailsBeenLoaded)
      {
        InventoryAdjustmentDetails.Save();
      }
    }

    public override void RejectChanges()
    {
      base.RejectChanges();

      if (MyDHO.HasInventoryAdjustmentDetailsBeenLoaded)
      {
        InventoryAdjustmentDetails.RejectChanges();
      }
    }

    public override void AcceptChanges()
    {
      PrepareToAcceptChanges();
      DHO.PushCurrentState();

      if (MyDHO.HasInventoryAdjustmentDetailsBeenLoaded)
      {
        InventoryAdjustmentDetails.AcceptChanges();
      }

      DHO.PopSavedState();
      base.AcceptChanges();
    }

    public override void MarkAsDeleted()
    {
      if (MyDHO.HasInventoryAdjustmentDetailsBeenLoaded)
      {
        InventoryAdjustmentDetails.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
    {
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasInventoryAdjustmentDetailsBeenLoaded)
      {
        retVal = InventoryAdjustmentDetails.Validate(problemList);
      }

      return retVal;
    }

    protected override void DetachFromWrappers()
    {
      base.DetachFromWrappers();
      m_inventoryAdjustmentDetails = null;
    }

    public override ZenvatoEntityList TransactionDetails
    {
      get { return InventoryAdjustmentDetails; }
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
