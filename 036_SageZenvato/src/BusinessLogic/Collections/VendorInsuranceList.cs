/*
 * VendorInsurance-specific list over an EntityDHOList of VendorInsuranceDHO records. The
 * constructors build or accept the DHO list. TransformDHO makes a VendorInsurance bound to this
 * list for each row, and typed wrappers cast items to VendorInsurance. Sign-up overrides track
 * VendorInsurance's static saved and deleted events. ResolveMyParentRelationships scopes the data
 * source to a parent Vendor, so a list owned by a vendor carries that vendor's record number in
 * its data source.
 */
using System;

namespace Sage.Zenvato.BusinessLogic.Collections
{
  #region VendorInsuranceList Object
  [global::Sage.DALRONO.RALNONO.Framework.Common.Collections.BindableEntityListAttribute(typeof(global::Sage.Zenvato.BusinessLogic.VendorInsurance))]
  public partial class VendorInsuranceList : ZenvatoEntityList
  {
    #region Constructors
    /// <summary>
    /// Creates a default VendorInsuranceDHODataSource, wraps it in an EntityDHOList and passes that
    /// to the DHO-list constructor.
    /// </summary>
    public VendorInsuranceList()
      : this(new global::Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new global::Sage.Zenvato.DataAccess.Collections.VendorInsuranceDHODataSource()))
    {
    }

    public VendorInsuranceList(global::Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos)
      : base(dhos)
    {
    }

    /// <summary>
    /// The async flag configures the data source, while wantsPages goes to the base list.
    /// </summary>
    public VendorInsuranceList(Boolean wantsPages, Boolean async)
      : this(new global::Sage.Zenvato.DataAccess.Collections.VendorInsuranceDHODataSource(async), wantsPages)
    {
    }

    public VendorInsuranceList(global::Sage.Zenvato.DataAccess.Collections.VendorInsuranceDHODataSource dataSource, Boolean wantsPages)
      : base(new global::Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages)
    {
    }
    #endregion Constructors

    // EntityDHOList property overrides and helper methods
    protected override Enum EnumFromPropertyName(String propertyName)
    {
      return global::Sage.Zenvato.BusinessLogic.VendorInsurance.EnumFromPropertyName(propertyName);
    }

    protected override global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO(global::Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho)
    {
      // Rows that are not VendorInsuranceDHO throw InvalidCastException here; each valid row
      // becomes a new VendorInsurance owned by this list.
      global::Sage.Zenvato.DataAccess.VendorInsuranceDHO specificDHO = (global::Sage.Zenvato.DataAccess.VendorInsuranceDHO)dho;
      return new global::Sage.Zenvato.BusinessLogic.VendorInsurance(this, "Data", specificDHO);
    }

    protected override void ResolveMyParentRelationships(global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity parent)
    {
      // The list's DataSource must be a DataList whose inner DataSource is a
      // VendorInsuranceDHODataSource; otherwise one of the two casts throws InvalidCastException.
      global::Sage.Zenvato.DataAccess.Collections.VendorInsuranceDHODataSource dhoDataSource = (global::Sage.Zenvato.DataAccess.Collections.VendorInsuranceDHODataSource)((global::Sage.DALRONO.RALNONO.Framework.Common.Collections.DataList)this.DataSource).DataSource;

      // Only a Vendor parent sets the value; any other parent leaves the data source's
      // VendorRecordNumberVendor unchanged.
      if (parent is global::Sage.Zenvato.BusinessLogic.Vendor)
      {
        global::Sage.Zenvato.BusinessLogic.Vendor myParent = (global::Sage.Zenvato.BusinessLogic.Vendor)parent;
        // Copies the parent's RecordNumber into the data source, so it holds the owning vendor's
        // record number.
        dhoDataSource.VendorRecordNumberVendor = myParent.RecordNumber;
      }
    }

    // Fun's & Help Generic List methods
    public int Add(VendorInsurance vendorInsurance) { return ListInterface.Add(vendorInsurance); }
    public void Remove(VendorInsurance vendorInsurance) { ListInterface.Remove(vendorInsurance); }
    public void Insert(Int32 index, VendorInsurance vendorInsurance) { ListInterface.Insert(index, vendorInsurance); }
    /// <summary>
    /// IndexOf and Contains go to the base class, while the other typed wrappers go through
    /// ListInterface.
    /// </summary>
    public Int32 IndexOf(VendorInsurance vendorInsurance) { return base.IndexOf(vendorInsurance); }
    public Boolean Contains(VendorInsurance vendorInsurance) { return base.Contains(vendorInsurance); }
    public void CopyTo(VendorInsurance[] array, Int32 startIndex) { ListInterface.CopyTo(array, startIndex); }

    /// <summary>
    /// Subscribes once to the static VendorInsuranceSaved event when insert or update reloads are
    /// wanted, and unsubscribes when both are off. The registered flag prevents a duplicate
    /// subscription that would handle each save twice.
    /// </summary>
    protected override void SignupForEntitySavedEvent()
    {
      // Should I be registered
      if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
      {
        // Should signmeup as "one"
        if (!RegisteredForEntitySavedEvent)
        {
          global::Sage.Zenvato.BusinessLogic.VendorInsurance.VendorInsuranceSaved += new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
          RegisteredForEntitySavedEvent = true;
        }
      }
      else if ((!ReloadKeysOnInsertedEvent && !ReloadKeysOnUpdatedEvent) && RegisteredForEntitySavedEvent)
      {
        // A fresh delegate with the same target and method removes the earlier one, which releases
        // the static event's reference to this list.
        global::Sage.Zenvato.BusinessLogic.VendorInsurance.VendorInsuranceSaved -= new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        RegisteredForEntitySavedEvent = false;
      }
    }

    protected override void SignupForEntityDeletedEvent()
    {
      // Deletes follow the same pattern, driven by ReloadKeysOnDeletedEvent alone.
      if (ReloadKeysOnDeletedEvent && (false == RegisteredForEntityDeletedEvent))
      {
        global::Sage.Zenvato.BusinessLogic.VendorInsurance.VendorInsuranceDeleted += new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        RegisteredForEntityDeletedEvent = true;
      }
      else if ((false == ReloadKeysOnDeletedEvent) && RegisteredForEntityDeletedEvent)
      {
        global::Sage.Zenvato.BusinessLogic.VendorInsurance.VendorInsuranceDeleted -= new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        RegisteredForEntityDeletedEvent = false;
      }
    }

    public global::Sage.Zenvato.BusinessLogic.VendorInsurance GetByKey(global::System.Guid guid)
    {
      // Looks up by Guid through the keyed interface, wrapping the Guid in KeyInfo<Guid>, and
      // casts the result to VendorInsurance.
      return (global::Sage.Zenvato.BusinessLogic.VendorInsurance)KeyedDataListInterface[new global::Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<global::System.Guid>(guid)];
    }

    public global::Sage.Zenvato.BusinessLogic.VendorInsurance this[int index]
    {
      // The getter's cast throws if the stored item is not a VendorInsurance.
      get { return (global::Sage.Zenvato.BusinessLogic.VendorInsurance)ListInterface[index]; }
      set { ListInterface[index] = value; }
    }

    // EntityDHOList property overrides
    protected override global::Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO
    {
      // All instances share the VendorInsuranceDLO singleton.
      get { return global::Sage.Zenvato.DataAccess.VendorInsuranceDLO.Instance; }
    }
  }
  #endregion VendorInsuranceList Object
}
