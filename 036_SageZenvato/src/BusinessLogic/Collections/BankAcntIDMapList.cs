/*
 * Wraps ZenvatoEntityList as a list typed to BankAcntIDMap, leaving storage, loading and key
 * lookup to the base. Data arrives from a BankAcntIDMapDHODataSource inside an EntityDHOList. The
 * base calls TransformDHO to turn each BankAcntIDMapDHO into an entity that belongs to this list.
 * The typed members pass through ListInterface or the base, so the base rules apply to errors and
 * duplicates. The signup overrides attach and detach this list from BankAcntIDMap's static saved
 * and deleted events according to the reload flags.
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
[BindableEntityList(typeof(Sage.Zenvato.BusinessLogic.BankAcntIDMap))]
//<summary>This class represents a list of the business entity (Sage.Zenvato.BusinessLogic.BankAcntIDMap).</summary><remarks></remarks>
public class BankAcntIDMapList : Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList {
  /// <summary>
  /// With no arguments a new default data source is wrapped and passed on, and the base receives no
  /// paging choice.
  /// </summary>
  public BankAcntIDMapList() : 
   this( new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.BankAcntIDMapDHODataSource()) ) {
  }

  public BankAcntIDMapList( Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos ) : base(dhos) {
  }
  /// <summary>
  /// async configures the new data source, while wantsPages is handed to the base through the next
  /// constructor.
  /// </summary>
  public BankAcntIDMapList( bool wantsPages, bool async ) : 
      this(new Sage.Zenvato.DataAccess.Collections.BankAcntIDMapDHODataSource(async), wantsPages) {
  }

  public BankAcntIDMapList( Sage.Zenvato.DataAccess.Collections.BankAcntIDMapDHODataSource dataSource, bool wantsPages ) : 
      base(new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages) {
  }

  protected override System.Enum EnumFromPropertyName( string propertyName ) {
    return BankAcntIDMap.EnumFromPropertyName(propertyName);
  }

  /// <summary>
  /// Any DHO that is not a BankAcntIDMapDHO makes the cast throw InvalidCastException. The entity
  /// is built with this list as its owner and the fixed "Data" string.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO( Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho ) {
    Sage.Zenvato.DataAccess.BankAcntIDMapDHO derivedDHO = (Sage.Zenvato.DataAccess.BankAcntIDMapDHO)dho;
    return new Sage.Zenvato.BusinessLogic.BankAcntIDMap(this, "Data", derivedDHO);
  }

  
  /// <summary>
  /// The returned int is the position that ListInterface gives for the new entry.
  /// </summary>
  public int Add( Sage.Zenvato.BusinessLogic.BankAcntIDMap bankAcntIDMap ) {
    return this.ListInterface.Add(bankAcntIDMap);
   }

  public void Remove( Sage.Zenvato.BusinessLogic.BankAcntIDMap bankAcntIDMap ) {
    this.ListInterface.Remove(bankAcntIDMap);
  }

  public  void Insert( int index, Sage.Zenvato.BusinessLogic.BankAcntIDMap bankAcntIDMap ) {
    this.ListInterface.Insert(index, bankAcntIDMap);
   }

  /// <summary>
  /// IndexOf and Contains use the base class members rather than ListInterface.
  /// </summary>
  public int IndexOf( Sage.Zenvato.BusinessLogic.BankAcntIDMap bankAcntIDMap ) {
    return base.IndexOf(bankAcntIDMap);
  }

  public bool Contains( Sage.Zenvato.BusinessLogic.BankAcntIDMap bankAcntIDMap ) {
    return base.Contains(bankAcntIDMap);
  }

  public void CopyTo(Sage.Zenvato.BusinessLogic.BankAcntIDMap[] array, int startIndex) {
    this.ListInterface.CopyTo(array, startIndex);
  }

  /// <summary>
  /// The handler is added once when either insert or update reloading is on, and removed once when
  /// both are off. RegisteredForEntitySavedEvent keeps this list from being subscribed twice. The
  /// -= with a new delegate matches the earlier one because delegate equality compares target and
  /// method.
  /// </summary>
  protected override void SignupForEntitySavedEvent() {
    if( this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent ) {
      if( !this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.BankAcntIDMap.BankAcntIDMapSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.BankAcntIDMap.BankAcntIDMapSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = false;
      }
    }

  }
  /// <summary>
  /// Follows the saved-event logic, keyed only to ReloadKeysOnDeletedEvent.
  /// </summary>
  protected override void SignupForEntityDeletedEvent() {
    if( this.ReloadKeysOnDeletedEvent ) {
      if( !this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.BankAcntIDMap.BankAcntIDMapDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.BankAcntIDMap.BankAcntIDMapDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = false;
      }
    }

  }

  /// <summary>
  /// Looks the entity up by record number through a one-int KeyInfo on the keyed interface, then
  /// casts the result to BankAcntIDMap.
  /// </summary>
  public Sage.Zenvato.BusinessLogic.BankAcntIDMap GetByKey( int recordNumber ) {
    return (Sage.Zenvato.BusinessLogic.BankAcntIDMap)this.KeyedDataListInterface[new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(recordNumber)];
  }

  /// <summary>
  /// Hides the base indexer to give typed reads. Writes pass value to ListInterface unchecked here.
  /// </summary>
  public new Sage.Zenvato.BusinessLogic.BankAcntIDMap this[int index] {
    get {
      return (Sage.Zenvato.BusinessLogic.BankAcntIDMap)this.ListInterface[index];
    }
    set {
      this.ListInterface[index] = value;
    }
  }

  /// <summary>
  /// All lists of this type share the single BankAcntIDMapDLO.Instance.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO {
    get {
      return BankAcntIDMapDLO.Instance;
    }
  }

}
}
