/*
 * Role-specific list over an EntityDHOList of RoleDHO records. The constructors build or accept
 * the underlying DHO list, optionally paged and async. TransformDHO turns each RoleDHO into a Role
 * bound to this list, and the typed wrappers and indexer cast items to Role. The two sign-up
 * overrides keep the list subscribed to Role's static saved and deleted events only while the
 * matching reload flags are set.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic.Collections
{
  #region RoleList Object
  [global::Sage.DALRONO.RALNONO.Framework.Common.Collections.BindableEntityListAttribute(typeof(global::Sage.Zenvato.BusinessLogic.Role))]
  public partial class RoleList : ZenvatoEntityList
  {
    #region Constructors
    /// <summary>
    /// Builds a default RoleDHODataSource, wraps it in an EntityDHOList and hands that to the
    /// DHO-list constructor below.
    /// </summary>
    public RoleList()
      : this(new global::Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new global::Sage.Zenvato.DataAccess.Collections.RoleDHODataSource()))
    {
    }

    public RoleList(global::Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos)
      : base(dhos)
    {
    }


    /// <summary>
    /// The async flag configures the data source, while wantsPages goes to the base list.
    /// </summary>
    public RoleList(Boolean wantsPages, Boolean async)
      : this(new global::Sage.Zenvato.DataAccess.Collections.RoleDHODataSource(async), wantsPages)
    {
    }

    public RoleList(global::Sage.Zenvato.DataAccess.Collections.RoleDHODataSource dataSource, Boolean wantsPages)
      : base(new global::Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages)
    {
    }
    #endregion Constructors

    // EntityDHOList property overrides and helper methods

    protected override Enum EnumFromPropertyName(String propertyName)
    {
      return Role.EnumFromPropertyName(propertyName);
    }

    protected override global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO(global::Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho)
    {
      global::Sage.Zenvato.DataAccess.RoleDHO specificDHO = (global::Sage.Zenvato.DataAccess.RoleDHO)dho;
      // The cast throws InvalidCastException for any DHO that is not a RoleDHO; each transformed
      // row becomes a new Role owned by this list.
      return new global::Sage.Zenvato.BusinessLogic.Role(this, "Data", specificDHO);
    }

    // Fun's & Help Generic List methods
    public int Add(Role role) { return ListInterface.Add(role); }
    public void Remove(Role role) { ListInterface.Remove(role); }
    public void Insert(Int32 index, Role role) { ListInterface.Insert(index, role); }
    public Int32 IndexOf(Role role) { return base.IndexOf(role); }
    public Boolean Contains(Role role) { return base.Contains(role); }
    public void CopyTo(Role[] array, Int32 startIndex) { ListInterface.CopyTo(array, startIndex); }

    /// <summary>
    /// Subscribes once to the static Role.RoleSaved event when either insert or update reloads are
    /// wanted, and unsubscribes when both are off. The RegisteredForEntitySavedEvent flag stops a
    /// second subscription, which would run the handler twice per save.
    /// </summary>
    protected override void SignupForEntitySavedEvent()
    {
      // Should I be registered
      if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
      {
        // Should signmeup as "one"
        if (!RegisteredForEntitySavedEvent)
        {
          Role.RoleSaved += new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
          RegisteredForEntitySavedEvent = true;
        }
      }
      else if ((!ReloadKeysOnInsertedEvent && !ReloadKeysOnUpdatedEvent) && RegisteredForEntitySavedEvent)
      {
        // Removing with a new delegate works because delegates compare equal by target and method.
        // While subscribed, the static event holds a reference to this list.
        Role.RoleSaved -= new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        RegisteredForEntitySavedEvent = false;
      }
    }

    protected override void SignupForEntityDeletedEvent()
    {
      // Deletes follow the same pattern, driven by the single ReloadKeysOnDeletedEvent flag.
      if (ReloadKeysOnDeletedEvent && (false == RegisteredForEntityDeletedEvent))
      {
        Role.RoleDeleted += new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        RegisteredForEntityDeletedEvent = true;
      }
      else if ((false == ReloadKeysOnDeletedEvent) && RegisteredForEntityDeletedEvent)
      {
        Role.RoleDeleted -= new global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        RegisteredForEntityDeletedEvent = false;
      }
    }

    public Role GetByKey(System.Guid guid)
    {
      // Looks up the Role by Guid through the keyed interface, wrapping the Guid in KeyInfo<Guid>.
      return (Role)KeyedDataListInterface[new global::Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>(guid)];
    }

    public Role this[int index]
    {
      // The cast throws if the stored item is not a Role.
      get { return (Role)ListInterface[index]; }
      set { ListInterface[index] = value; }
    }

    // EntityDHOList property overrides
    protected override global::Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO
    {
      // Every RoleList uses the shared RoleDLO singleton.
      get { return global::Sage.Zenvato.DataAccess.RoleDLO.Instance; }
    }
  }
  #endregion RoleList Object
}
