/*
 * Provides a list typed to PRSpecialFields over ZenvatoEntityList, which loads, stores and looks
 * up entries. The base turns each PRSpecialFieldsDHO from the wrapped PRSpecialFieldsDHODataSource
 * into an entity through TransformDHO. When the list belongs to a parent entity,
 * ResolveMyParentRelationships narrows the data source to that parent. It does this by copying an
 * Employee parent's Guid into the source's EmployeeGUIDEmployee. Typed add, remove, insert, copy
 * and indexer calls pass through ListInterface. The two signup overrides follow the reload flags
 * to attach and detach this list from the entity type's static saved and deleted events.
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
[BindableEntityList(typeof(Sage.Zenvato.BusinessLogic.PRSpecialFields))]
//<summary>This class represents a list of the business entity (Sage.Zenvato.BusinessLogic.PRSpecialFields).</summary><remarks></remarks>
public class PRSpecialFieldsList : Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList {
  /// <summary>
  /// The default constructor wraps a fresh data source and uses the single-argument base
  /// constructor, which takes no paging choice.
  /// </summary>
  public PRSpecialFieldsList() : 
   this( new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource()) ) {
  }

  public PRSpecialFieldsList( Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos ) : base(dhos) {
  }
  /// <summary>
  /// The async flag goes to the new data source and wantsPages goes to the base, through the next
  /// constructor.
  /// </summary>
  public PRSpecialFieldsList( bool wantsPages, bool async ) : 
      this(new Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource(async), wantsPages) {
  }

  public PRSpecialFieldsList( Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource dataSource, bool wantsPages ) : 
      base(new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(dataSource), wantsPages) {
  }

  protected override System.Enum EnumFromPropertyName( string propertyName ) {
    return PRSpecialFields.EnumFromPropertyName(propertyName);
  }

  /// <summary>
  /// A DHO of any other type makes the cast throw InvalidCastException. The new entity gets this
  /// list as its owner and the fixed "Data" string.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO( Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho ) {
    Sage.Zenvato.DataAccess.PRSpecialFieldsDHO derivedDHO = (Sage.Zenvato.DataAccess.PRSpecialFieldsDHO)dho;
    return new Sage.Zenvato.BusinessLogic.PRSpecialFields(this, "Data", derivedDHO);
  }

  /// <summary>
  /// Both casts run before the parent type is checked. So even for a non-Employee parent,
  /// DataSource must be a DataList whose inner source is a PRSpecialFieldsDHODataSource, or an
  /// InvalidCastException is thrown.
  /// </summary>
  protected override void ResolveMyParentRelationships( Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity parent ) {
      Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource dhoDataSource =
        (Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource)((Sage.DALRONO.RALNONO.Framework.Common.Collections.DataList)this.DataSource).DataSource;
    // Only an Employee parent changes the data source. Any other parent type leaves
    // EmployeeGUIDEmployee as it was.
    if (parent is Employee) {
      Employee employeeParent = (Employee)parent;
        dhoDataSource.EmployeeGUIDEmployee = employeeParent.Guid;
    }
  }
  /// <summary>
  /// Returns the position that ListInterface reports for the added entity.
  /// </summary>
  public int Add( Sage.Zenvato.BusinessLogic.PRSpecialFields pRSpecialFields ) {
    return this.ListInterface.Add(pRSpecialFields);
   }

  public void Remove( Sage.Zenvato.BusinessLogic.PRSpecialFields pRSpecialFields ) {
    this.ListInterface.Remove(pRSpecialFields);
  }

  public  void Insert( int index, Sage.Zenvato.BusinessLogic.PRSpecialFields pRSpecialFields ) {
    this.ListInterface.Insert(index, pRSpecialFields);
   }

  /// <summary>
  /// IndexOf and Contains use the base class members, not ListInterface.
  /// </summary>
  public int IndexOf( Sage.Zenvato.BusinessLogic.PRSpecialFields pRSpecialFields ) {
    return base.IndexOf(pRSpecialFields);
  }

  public bool Contains( Sage.Zenvato.BusinessLogic.PRSpecialFields pRSpecialFields ) {
    return base.Contains(pRSpecialFields);
  }

  public void CopyTo(Sage.Zenvato.BusinessLogic.PRSpecialFields[] array, int startIndex) {
    this.ListInterface.CopyTo(array, startIndex);
  }

  /// <summary>
  /// Subscribes when insert or update reloading is on and unsubscribes when both are off. The
  /// Registered flag prevents a second subscription. The -= with a new delegate still removes the
  /// earlier handler because delegates with the same target and method are equal.
  /// </summary>
  protected override void SignupForEntitySavedEvent() {
    if( this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent ) {
      if( !this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.PRSpecialFields.PRSpecialFieldsSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.PRSpecialFields.PRSpecialFieldsSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = false;
      }
    }

  }
  /// <summary>
  /// Same add-once and remove-once logic for the deleted event, depending only on
  /// ReloadKeysOnDeletedEvent.
  /// </summary>
  protected override void SignupForEntityDeletedEvent() {
    if( this.ReloadKeysOnDeletedEvent ) {
      if( !this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.PRSpecialFields.PRSpecialFieldsDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.PRSpecialFields.PRSpecialFieldsDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = false;
      }
    }

  }

  /// <summary>
  /// Builds a one-int KeyInfo from the record number, looks it up through the keyed interface and
  /// casts the result to PRSpecialFields.
  /// </summary>
  public Sage.Zenvato.BusinessLogic.PRSpecialFields GetByKey( int recordNumber ) {
    return (Sage.Zenvato.BusinessLogic.PRSpecialFields)this.KeyedDataListInterface[new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(recordNumber)];
  }

  /// <summary>
  /// Hides the base indexer to give typed reads. The setter forwards value without its own type
  /// check.
  /// </summary>
  public new Sage.Zenvato.BusinessLogic.PRSpecialFields this[int index] {
    get {
      return (Sage.Zenvato.BusinessLogic.PRSpecialFields)this.ListInterface[index];
    }
    set {
      this.ListInterface[index] = value;
    }
  }

  /// <summary>
  /// Returns the shared PRSpecialFieldsDLO.Instance for every list of this type.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO {
    get {
      return PRSpecialFieldsDLO.Instance;
    }
  }

}
}
