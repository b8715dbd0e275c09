/*
 * Exposes ZenvatoEntityList as a list typed to SageNetworkStatus and adds a generic IEnumerable of
 * that type. Records come from a SageNetworkStatusDHODataSource in an EntityDHOList. The base
 * calls TransformDHO to convert each SageNetworkStatusDHO into an entity owned by this list.
 * Entries are looked up by a Guid key rather than a record number. Typed members pass through
 * ListInterface or the base. The signup overrides follow the reload flags to attach and detach
 * this list from the entity type's static saved and deleted events.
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
[BindableEntityList(typeof(Sage.Zenvato.BusinessLogic.SageNetworkStatus))]
//<summary>This class represents a list of the business entity (Sage.Zenvato.BusinessLogic.SageNetworkStatus).</summary><remarks></remarks>
public class SageNetworkStatusList : Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList, System.Collections.Generic.IEnumerable<Sage.Zenvato.BusinessLogic.SageNetworkStatus> {
  /// <summary>
  /// Wraps a fresh default data source and uses the one-argument base constructor, so no paging
  /// choice is passed.
  /// </summary>
  public SageNetworkStatusList() : 
   this( new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.SageNetworkStatusDHODataSource()) ) {
  }

  public SageNetworkStatusList( Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos ) : base(dhos) {
  }
  /// <summary>
  /// async goes to the new data source and wantsPages goes to the base, through the next
  /// constructor.
  /// </summary>
  public SageNetworkStatusList( bool wantsPages, bool async ) : 
      this(new Sage.Zenvato.DataAccess.Collections.SageNetworkStatusDHODataSource(async), wantsPages) {
  }

  public SageNetworkStatusList( Sage.Zenvato.DataAccess.Collections.SageNetworkStatusDHODataSource dataSource, bool wantsPages ) : 
      base(new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages) {
  }

  protected override System.Enum EnumFromPropertyName( string propertyName ) {
    return SageNetworkStatus.EnumFromPropertyName(propertyName);
  }

  /// <summary>
  /// The cast throws InvalidCastException if the DHO is not a SageNetworkStatusDHO. Each entity
  /// gets this list as its owner and the fixed "Data" string.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO( Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho ) {
    Sage.Zenvato.DataAccess.SageNetworkStatusDHO derivedDHO = (Sage.Zenvato.DataAccess.SageNetworkStatusDHO)dho;
    return new Sage.Zenvato.BusinessLogic.SageNetworkStatus(this, "Data", derivedDHO);
  }

  
  /// <summary>
  /// Returns the position ListInterface reports for the added entity.
  /// </summary>
  public int Add( Sage.Zenvato.BusinessLogic.SageNetworkStatus sageNetworkStatus ) {
    return this.ListInterface.Add(sageNetworkStatus);
   }

  public void Remove( Sage.Zenvato.BusinessLogic.SageNetworkStatus sageNetworkStatus ) {
    this.ListInterface.Remove(sageNetworkStatus);
  }

  public  void Insert( int index, Sage.Zenvato.BusinessLogic.SageNetworkStatus sageNetworkStatus ) {
    this.ListInterface.Insert(index, sageNetworkStatus);
   }

  /// <summary>
  /// IndexOf and Contains use the base class members, not ListInterface.
  /// </summary>
  public int IndexOf( Sage.Zenvato.BusinessLogic.SageNetworkStatus sageNetworkStatus ) {
    return base.IndexOf(sageNetworkStatus);
  }

  public bool Contains( Sage.Zenvato.BusinessLogic.SageNetworkStatus sageNetworkStatus ) {
    return base.Contains(sageNetworkStatus);
  }

  public void CopyTo(Sage.Zenvato.BusinessLogic.SageNetworkStatus[] array, int startIndex) {
    this.ListInterface.CopyTo(array, startIndex);
  }

  /// <summary>
  /// Adds the handler when insert or update reloading is on and removes it when both are off. The
  /// Registered flag prevents a second subscription. The new delegate on -= matches the old one
  /// because delegates compare by target and method.
  /// </summary>
  protected override void SignupForEntitySavedEvent() {
    if( this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent ) {
      if( !this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkStatus.SageNetworkStatusSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkStatus.SageNetworkStatusSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = false;
      }
    }

  }
  /// <summary>
  /// Same add-once and remove-once pattern for deletes, keyed only to ReloadKeysOnDeletedEvent.
  /// </summary>
  protected override void SignupForEntityDeletedEvent() {
    if( this.ReloadKeysOnDeletedEvent ) {
      if( !this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkStatus.SageNetworkStatusDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkStatus.SageNetworkStatusDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = false;
      }
    }

  }

  /// <summary>
  /// Wraps the Guid in a one-value KeyInfo&lt;System.Guid&gt;, looks it up through the keyed
  /// interface and casts the result to SageNetworkStatus.
  /// </summary>
  public Sage.Zenvato.BusinessLogic.SageNetworkStatus GetByKey( System.Guid localKey ) {
    return (Sage.Zenvato.BusinessLogic.SageNetworkStatus)this.KeyedDataListInterface[new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>(localKey)];
  }

  /// <summary>
  /// Hides the base indexer to return the typed entity. The setter forwards value unchecked.
  /// </summary>
  public new Sage.Zenvato.BusinessLogic.SageNetworkStatus this[int index] {
    get {
      return (Sage.Zenvato.BusinessLogic.SageNetworkStatus)this.ListInterface[index];
    }
    set {
      this.ListInterface[index] = value;
    }
  }

  /// <summary>
  /// All lists of this type return the one SageNetworkStatusDLO.Instance.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO {
    get {
      return SageNetworkStatusDLO.Instance;
    }
  }


        // The entities in list order, for the LINQ callers (069).
        System.Collections.Generic.IEnumerator<Sage.Zenvato.BusinessLogic.SageNetworkStatus> System.Collections.Generic.IEnumerable<Sage.Zenvato.BusinessLogic.SageNetworkStatus>.GetEnumerator()
        {
            // Casting this to the non-generic IEnumerable makes the loop use the list's existing
            // enumeration rather than call this method again. The foreach casts each item, so a
            // non-SageNetworkStatus entry throws InvalidCastException. Items are produced lazily,
            // one at a time, as the caller advances.
            foreach (Sage.Zenvato.BusinessLogic.SageNetworkStatus entity in (System.Collections.IEnumerable)this) yield return entity;
        }
    }
}
