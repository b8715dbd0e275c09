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
  public partial class AssemblyAdjustment : Transaction
  {
    private AssemblyAdjustmentDetailList m_assemblyAdjustmentDetails;

    #region Constructors
    public AssemblyAdjustment()
    {
    }

    public AssemblyAdjustment(KeyInfoBase key)
      : base(key)
    {
    }

    public AssemblyAdjustment(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public AssemblyAdjustment(AssemblyAdjustmentDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public AssemblyAdjustment(ITracksChanges parent, string parentPropertyName, AssemblyAdjustmentDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new AssemblyAdjustmentDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as AssemblyAdjustmentDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return AssemblyAdjustmentDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new AssemblyAdjustmentDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new AssemblyAdjustment(DHO.Key);
    }

    #region Properties
    #endregion

    #region Composite objects

    public AssemblyAdjustmentDetailList AssemblyAdjustmentDetails
    {
      get
      {
        if (m_assemblyAdjustmentDetails == null)
        {
          m_assemblyAdjustmentDetails = new AssemblyAdjustmentDetailList(MyDHO.AssemblyAdjustmentDetails);
          m_assemblyAdjustmentDetails.SetParentInfo(this, "AssemblyAdjustmentDetails");
          if (!IsAdded && !MyDHO.AssemblyAdjustmentDetails.HasAnyDataBeenLoaded)
          {
            m_assemblyAdjustmentDetails.LoadAll();
          }
          PropertyInitialized("AssemblyAdjustmentDetails");
        }
        return m_assemblyAdjustmentDetails;
      }
    }

    protected override void PerformSave(DbOperationContext dbOperation)
    {
      base.PerformSave(dbOperation);

      if (MyDHO.HasAssemblyAdjustmentDetailsBeenLoaded)
      {
        AssemblyAdjustmentDetails.Save();
      }
    }

    public override void RejectChanges()
    {
      base.RejectChanges();

      if (MyDHO.HasAssemblyAdjustmentDetailsBeenLoaded)
      {
        AssemblyAdjustmentDetails.RejectChanges();
      }
    }

    public override void AcceptChanges()
    {
      PrepareToAcceptChanges();
      DHO.PushCurrentState();

      if (MyDHO.HasAssemblyAdjustmentDetailsBeenLoaded)
      {
        AssemblyAdjustmentDetails.AcceptChanges();
      }

      DHO.PopSavedState();
      base.AcceptChanges();
    }

    public override void MarkAsDeleted()
    {
      if (MyDHO.HasAssemblyAdjustmentDetailsBeenLoaded)
      {
        AssemblyAdjustmentDetails.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
    {
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasAssemblyAdjustmentDetailsBeenLoaded)
      {
        retVal = AssemblyAdjustmentDetails.Validate(problemList);
      }

      return retVal;
    }

    protected override void DetachFromWrappers()
    {
      base.DetachFromWrappers();
      m_assemblyAdjustmentDetails = null;
    }

    public override ZenvatoEntityList TransactionDetails
    {
      get { return AssemblyAdjustmentDetails; }
    }
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "superRecordNumber":
          return PropertyEnums.AssemblyAdjustmentProperty.superRecordNumber;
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
