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
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(VendorCreditMemoDetailDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorCreditMemoDetailFactory))]
  public partial class VendorCreditMemoDetail : PurchaseInvoiceDetail
  {

    #region Constructors
    public VendorCreditMemoDetail()
    {
    }

    public VendorCreditMemoDetail(KeyInfoBase key)
      : base(key)
    {
    }

    public VendorCreditMemoDetail(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public VendorCreditMemoDetail(VendorCreditMemoDetailDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public VendorCreditMemoDetail(ITracksChanges parent, string parentPropertyName, VendorCreditMemoDetailDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected new VendorCreditMemoDetailDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as VendorCreditMemoDetailDHO; }
    }

    protected override EntityDLO DLO
    {
      get { return VendorCreditMemoDetailDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new VendorCreditMemoDetailDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new VendorCreditMemoDetail(DHO.Key);
    }

    #region Properties
    #endregion

    /// <summary>
    /// Returns the enum for property name.
    /// </summary>
    public static new Enum EnumFromPropertyName(string propertyName)
    {
      switch (propertyName)
      {
        case "Guid":
          return PropertyEnums.VendorCreditMemoDetailProperty.Guid;
        default:
          throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
      }
    }
  }
}
