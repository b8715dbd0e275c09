/*
 * Gives callers a list typed to AIDocVendorSync on top of ZenvatoEntityList, which does the
 * storage, loading and key lookup. Rows come from an AIDocVendorSyncDHODataSource wrapped in an
 * EntityDHOList, and the base calls TransformDHO to turn each AIDocVendorSyncDHO into an entity
 * owned by this list. The typed add, remove, insert, copy and indexer members all go through
 * ListInterface, so their rules on bad indexes or duplicates are those of the base. The two signup
 * overrides keep this list attached to the entity type's static saved and deleted events only
 * while the matching reload flags ask for it.
 */
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.BusinessLogic.Collections {
[BindableEntityList(typeof(Sage.Zenvato.BusinessLogic.AIDocVendorSync))]
//<summary>This class represents a list of the business entity (Sage.Zenvato.BusinessLogic.AIDocVendorSync).</summary><remarks></remarks>
public class AIDocVendorSyncList : Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList {
  /// <summary>
  /// Default construction builds a new data source with its own defaults and goes through the
  /// single-argument constructor, so no paging choice is passed to the base.
  /// </summary>
  public AIDocVendorSyncList() : 
   this( new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.AIDocVendorSyncDHODataSource()) ) {
  }

  public AIDocVendorSyncList( Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos ) : base(dhos) {
  }
  /// <summary>
  /// The async flag reaches only the new data source and wantsPages only the base, by way of the
  /// next constructor; for example (true, false) gives a paged list over a non-async source.
  /// </summary>
  public AIDocVendorSyncList( bool wantsPages, bool async ) : 
      this(new Sage.Zenvato.DataAccess.Collections.AIDocVendorSyncDHODataSource(async), wantsPages) {
  }

  public AIDocVendorSyncList( Sage.Zenvato.DataAccess.Collections.AIDocVendorSyncDHODataSource dataSource, bool wantsPages ) : 
      base(new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages) {
  }

  protected override System.Enum EnumFromPropertyName( string propertyName ) {
    return AIDocVendorSync.EnumFromPropertyName(propertyName);
  }

  /// <summary>
  /// The cast throws InvalidCastException if the base passes any DHO that is not an
  /// AIDocVendorSyncDHO, so the data source and this override must agree on the type. Each new
  /// entity is given this list as its owner and the fixed string "Data".
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO( Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho ) {
    Sage.Zenvato.DataAccess.AIDocVendorSyncDHO derivedDHO = (Sage.Zenvato.DataAccess.AIDocVendorSyncDHO)dho;
    return new Sage.Zenvato.BusinessLogic.AIDocVendorSync(this, "Data", derivedDHO);
  }

  
  /// <summary>
  /// Returns whatever position ListInterface reports for the added entity.
  /// </summary>
  public int Add( Sage.Zenvato.BusinessLogic.AIDocVendorSync aIDocVendorSync ) {
    return this.ListInterface.Add(aIDocVendorSync);
   }

  public void Remove( Sage.Zenvato.BusinessLogic.AIDocVendorSync aIDocVendorSync ) {
    this.ListInterface.Remove(aIDocVendorSync);
  }

  public  void Insert( int index, Sage.Zenvato.BusinessLogic.AIDocVendorSync aIDocVendorSync ) {
    this.ListInterface.Insert(index, aIDocVendorSync);
   }

  /// <summary>
  /// IndexOf and Contains use the base class members instead of ListInterface.
  /// </summary>
  public int IndexOf( Sage.Zenvato.BusinessLogic.AIDocVendorSync aIDocVendorSync ) {
    return base.IndexOf(aIDocVendorSync);
  }

  public bool Contains( Sage.Zenvato.BusinessLogic.AIDocVendorSync aIDocVendorSync ) {
    return base.Contains(aIDocVendorSync);
  }

  public void CopyTo(Sage.Zenvato.BusinessLogic.AIDocVendorSync[] array, int startIndex) {
    this.ListInterface.CopyTo(array, startIndex);
  }

  /// <summary>
  /// Subscribes when insert or update reloading is wanted and unsubscribes when neither is.
  /// RegisteredForEntitySavedEvent stops repeated calls from adding a second handler. Removing with
  /// a newly built delegate works because delegates to the same method on the same instance compare
  /// equal.
  /// </summary>
  protected override void SignupForEntitySavedEvent() {
    if( this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent ) {
      if( !this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.AIDocVendorSync.AIDocVendorSyncSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.AIDocVendorSync.AIDocVendorSyncSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = false;
      }
    }

  }
  /// <summary>
  /// Same pattern as the saved event, but driven only by ReloadKeysOnDeletedEvent.
  /// </summary>
  protected override void SignupForEntityDeletedEvent() {
    if( this.ReloadKeysOnDeletedEvent ) {
      if( !this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.AIDocVendorSync.AIDocVendorSyncDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.AIDocVendorSync.AIDocVendorSyncDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = false;
      }
    }

  }

  /// <summary>
  /// Wraps the record number in a one-value KeyInfo&lt;int&gt;, looks it up through the keyed
  /// interface and casts the result to AIDocVendorSync.
  /// </summary>
  public Sage.Zenvato.BusinessLogic.AIDocVendorSync GetByKey( int recordNumber ) {
    return (Sage.Zenvato.BusinessLogic.AIDocVendorSync)this.KeyedDataListInterface[new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(recordNumber)];
  }

  /// <summary>
  /// Hides the base indexer so that reads come back typed. The setter hands value on with no type
  /// check of its own.
  /// </summary>
  public new Sage.Zenvato.BusinessLogic.AIDocVendorSync this[int index] {
    get {
      return (Sage.Zenvato.BusinessLogic.AIDocVendorSync)this.ListInterface[index];
    }
    set {
      this.ListInterface[index] = value;
    }
  }

  /// <summary>
  /// Every list of this type returns the one AIDocVendorSyncDLO.Instance.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO {
    get {
      return AIDocVendorSyncDLO.Instance;
    }
  }

}
}
