/*
 * Gives a list typed to SagePDSIDMap over ZenvatoEntityList, which does the storage, loading and
 * keyed lookup. The base calls TransformDHO to turn each SagePDSIDMapDHO from the wrapped
 * SagePDSIDMapDHODataSource into an entity owned by this list. Typed add, remove, insert, copy and
 * indexer members go through ListInterface, so the base's rules apply. The signup overrides keep
 * the list on SagePDSIDMap's static saved and deleted events only while the reload flags call for
 * it.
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
[BindableEntityList(typeof(Sage.Zenvato.BusinessLogic.SagePDSIDMap))]
//<summary>This class represents a list of the business entity (Sage.Zenvato.BusinessLogic.SagePDSIDMap).</summary><remarks></remarks>
public class SagePDSIDMapList : Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList {
  /// <summary>
  /// A new default data source is wrapped and passed to the one-argument base constructor, which
  /// takes no paging flag.
  /// </summary>
  public SagePDSIDMapList() : 
   this( new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.SagePDSIDMapDHODataSource()) ) {
  }

  public SagePDSIDMapList( Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos ) : base(dhos) {
  }
  /// <summary>
  /// async reaches only the data source; wantsPages reaches the base through the next constructor.
  /// </summary>
  public SagePDSIDMapList( bool wantsPages, bool async ) : 
      this(new Sage.Zenvato.DataAccess.Collections.SagePDSIDMapDHODataSource(async), wantsPages) {
  }

  public SagePDSIDMapList( Sage.Zenvato.DataAccess.Collections.SagePDSIDMapDHODataSource dataSource, bool wantsPages ) : 
      base(new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages) {
  }

  protected override System.Enum EnumFromPropertyName( string propertyName ) {
    return SagePDSIDMap.EnumFromPropertyName(propertyName);
  }

  /// <summary>
  /// Any DHO other than a SagePDSIDMapDHO makes the cast throw InvalidCastException. The entity is
  /// built with this list as its owner and the fixed "Data" string.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO( Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho ) {
    Sage.Zenvato.DataAccess.SagePDSIDMapDHO derivedDHO = (Sage.Zenvato.DataAccess.SagePDSIDMapDHO)dho;
    return new Sage.Zenvato.BusinessLogic.SagePDSIDMap(this, "Data", derivedDHO);
  }

  
  /// <summary>
  /// The returned int is the position that ListInterface gives for the entry.
  /// </summary>
  public int Add( Sage.Zenvato.BusinessLogic.SagePDSIDMap sagePDSIDMap ) {
    return this.ListInterface.Add(sagePDSIDMap);
   }

  public void Remove( Sage.Zenvato.BusinessLogic.SagePDSIDMap sagePDSIDMap ) {
    this.ListInterface.Remove(sagePDSIDMap);
  }

  public  void Insert( int index, Sage.Zenvato.BusinessLogic.SagePDSIDMap sagePDSIDMap ) {
    this.ListInterface.Insert(index, sagePDSIDMap);
   }

  /// <summary>
  /// IndexOf and Contains use the base class members rather than ListInterface.
  /// </summary>
  public int IndexOf( Sage.Zenvato.BusinessLogic.SagePDSIDMap sagePDSIDMap ) {
    return base.IndexOf(sagePDSIDMap);
  }

  public bool Contains( Sage.Zenvato.BusinessLogic.SagePDSIDMap sagePDSIDMap ) {
    return base.Contains(sagePDSIDMap);
  }

  public void CopyTo(Sage.Zenvato.BusinessLogic.SagePDSIDMap[] array, int startIndex) {
    this.ListInterface.CopyTo(array, startIndex);
  }

  /// <summary>
  /// Subscribes when either reload-on-insert or reload-on-update is set, and unsubscribes when
  /// neither is. RegisteredForEntitySavedEvent stops a duplicate subscription. A new delegate on -=
  /// still matches because delegates to the same method and instance are equal.
  /// </summary>
  protected override void SignupForEntitySavedEvent() {
    if( this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent ) {
      if( !this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.SagePDSIDMap.SagePDSIDMapSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.SagePDSIDMap.SagePDSIDMapSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = false;
      }
    }

  }
  /// <summary>
  /// Same logic for the deleted event, depending only on ReloadKeysOnDeletedEvent.
  /// </summary>
  protected override void SignupForEntityDeletedEvent() {
    if( this.ReloadKeysOnDeletedEvent ) {
      if( !this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.SagePDSIDMap.SagePDSIDMapDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.SagePDSIDMap.SagePDSIDMapDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = false;
      }
    }

  }

  /// <summary>
  /// Looks the entity up by record number through a one-int KeyInfo on the keyed interface and
  /// casts the result to SagePDSIDMap.
  /// </summary>
  public Sage.Zenvato.BusinessLogic.SagePDSIDMap GetByKey( int recordNumber ) {
    return (Sage.Zenvato.BusinessLogic.SagePDSIDMap)this.KeyedDataListInterface[new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(recordNumber)];
  }

  /// <summary>
  /// Hides the base indexer to give typed reads. The setter passes value to ListInterface with no
  /// type check here.
  /// </summary>
  public new Sage.Zenvato.BusinessLogic.SagePDSIDMap this[int index] {
    get {
      return (Sage.Zenvato.BusinessLogic.SagePDSIDMap)this.ListInterface[index];
    }
    set {
      this.ListInterface[index] = value;
    }
  }

  /// <summary>
  /// Every list of this type returns the single SagePDSIDMapDLO.Instance.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO {
    get {
      return SagePDSIDMapDLO.Instance;
    }
  }

}
}
