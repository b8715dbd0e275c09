/*
 * Presents ZenvatoEntityList as a list typed to SageNetworkHash. Entries are loaded from a
 * SageNetworkHashDHODataSource inside an EntityDHOList. The base calls TransformDHO to make each
 * SageNetworkHashDHO into an entity owned by this list. Unlike lists keyed by one integer, entries
 * here are found by a pair: a ushort data type and a string key. Typed members pass through
 * ListInterface or the base. The signup overrides attach and detach the list from
 * SageNetworkHash's static saved and deleted events according to the reload flags.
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
[BindableEntityList(typeof(Sage.Zenvato.BusinessLogic.SageNetworkHash))]
//<summary>This class represents a list of the business entity (Sage.Zenvato.BusinessLogic.SageNetworkHash).</summary><remarks></remarks>
public class SageNetworkHashList : Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList {
  /// <summary>
  /// Wraps a new default data source and uses the one-argument base constructor, which takes no
  /// paging flag.
  /// </summary>
  public SageNetworkHashList() : 
   this( new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.SageNetworkHashDHODataSource()) ) {
  }

  public SageNetworkHashList( Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos ) : base(dhos) {
  }
  /// <summary>
  /// async configures the data source only; wantsPages reaches the base through the next
  /// constructor.
  /// </summary>
  public SageNetworkHashList( bool wantsPages, bool async ) : 
      this(new Sage.Zenvato.DataAccess.Collections.SageNetworkHashDHODataSource(async), wantsPages) {
  }

  public SageNetworkHashList( Sage.Zenvato.DataAccess.Collections.SageNetworkHashDHODataSource dataSource, bool wantsPages ) : 
      base(new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages) {
  }

  protected override System.Enum EnumFromPropertyName( string propertyName ) {
    return SageNetworkHash.EnumFromPropertyName(propertyName);
  }

  /// <summary>
  /// The cast throws InvalidCastException for any DHO that is not a SageNetworkHashDHO. The entity
  /// is created with this list as its owner and the fixed "Data" string.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO( Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho ) {
    Sage.Zenvato.DataAccess.SageNetworkHashDHO derivedDHO = (Sage.Zenvato.DataAccess.SageNetworkHashDHO)dho;
    return new Sage.Zenvato.BusinessLogic.SageNetworkHash(this, "Data", derivedDHO);
  }

  
  /// <summary>
  /// The return value is the position ListInterface assigns to the new entry.
  /// </summary>
  public int Add( Sage.Zenvato.BusinessLogic.SageNetworkHash sageNetworkHash ) {
    return this.ListInterface.Add(sageNetworkHash);
   }

  public void Remove( Sage.Zenvato.BusinessLogic.SageNetworkHash sageNetworkHash ) {
    this.ListInterface.Remove(sageNetworkHash);
  }

  public  void Insert( int index, Sage.Zenvato.BusinessLogic.SageNetworkHash sageNetworkHash ) {
    this.ListInterface.Insert(index, sageNetworkHash);
   }

  /// <summary>
  /// IndexOf and Contains use the base class members instead of ListInterface.
  /// </summary>
  public int IndexOf( Sage.Zenvato.BusinessLogic.SageNetworkHash sageNetworkHash ) {
    return base.IndexOf(sageNetworkHash);
  }

  public bool Contains( Sage.Zenvato.BusinessLogic.SageNetworkHash sageNetworkHash ) {
    return base.Contains(sageNetworkHash);
  }

  public void CopyTo(Sage.Zenvato.BusinessLogic.SageNetworkHash[] array, int startIndex) {
    this.ListInterface.CopyTo(array, startIndex);
  }

  /// <summary>
  /// The handler is added when insert or update reloading is wanted, and removed when neither is.
  /// RegisteredForEntitySavedEvent stops a double add. Removal with a new delegate works because
  /// delegates with the same instance and method compare equal.
  /// </summary>
  protected override void SignupForEntitySavedEvent() {
    if( this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent ) {
      if( !this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkHash.SageNetworkHashSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkHash.SageNetworkHashSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = false;
      }
    }

  }
  /// <summary>
  /// Mirrors the saved-event logic, switched only by ReloadKeysOnDeletedEvent.
  /// </summary>
  protected override void SignupForEntityDeletedEvent() {
    if( this.ReloadKeysOnDeletedEvent ) {
      if( !this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkHash.SageNetworkHashDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.SageNetworkHash.SageNetworkHashDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = false;
      }
    }

  }

  /// <summary>
  /// The key pair must be given in the order dataType, then erpKey, to match KeyInfo&lt;ushort,
  /// string&gt;. For example, GetByKey(3, "A1") looks up KeyInfo(3, "A1"), and the result is cast
  /// to SageNetworkHash.
  /// </summary>
  public Sage.Zenvato.BusinessLogic.SageNetworkHash GetByKey( ushort dataType, string erpKey ) {
    return (Sage.Zenvato.BusinessLogic.SageNetworkHash)this.KeyedDataListInterface[new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<ushort, string>(dataType, erpKey)];
  }

  /// <summary>
  /// Hides the base indexer for typed reads. Writes go to ListInterface with no type check here.
  /// </summary>
  public new Sage.Zenvato.BusinessLogic.SageNetworkHash this[int index] {
    get {
      return (Sage.Zenvato.BusinessLogic.SageNetworkHash)this.ListInterface[index];
    }
    set {
      this.ListInterface[index] = value;
    }
  }

  /// <summary>
  /// Each list of this type uses the single SageNetworkHashDLO.Instance.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO {
    get {
      return SageNetworkHashDLO.Instance;
    }
  }

}
}
