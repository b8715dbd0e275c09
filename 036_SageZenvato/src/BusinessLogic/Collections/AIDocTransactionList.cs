// AIDocTransactionList: the list of captured documents' transactions (050's AIDocTransaction rows) that 090 queries by
// orchestration id and status; the same form as AIDocVendorSyncList.
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.BusinessLogic.Collections {
/// <summary>
/// Binds this list to the entity type it holds, so bound consumers see AIDocTransaction members.
/// </summary>
[BindableEntityList(typeof(Sage.Zenvato.BusinessLogic.AIDocTransaction))]
//<summary>This class represents a list of the business entity (Sage.Zenvato.BusinessLogic.AIDocTransaction).</summary><remarks></remarks>
public class AIDocTransactionList : Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList {
  /// <summary>
  /// The default list reads through a new, non-async AIDocTransaction data source wrapped in an
  /// EntityDHOList.
  /// </summary>
  public AIDocTransactionList() : 
   this( new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.AIDocTransactionDHODataSource()) ) {
  }

  public AIDocTransactionList( Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList dhos ) : base(dhos) {
  }


  protected override System.Enum EnumFromPropertyName( string propertyName ) {
    return AIDocTransaction.EnumFromPropertyName(propertyName);
  }

  /// <summary>
  /// Every holder row from the data source must be an AIDocTransactionDHO; any other type makes this
  /// cast throw InvalidCastException.
  /// </summary>
  protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity TransformDHO( Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho ) {
    Sage.Zenvato.DataAccess.AIDocTransactionDHO derivedDHO = (Sage.Zenvato.DataAccess.AIDocTransactionDHO)dho;
    return new Sage.Zenvato.BusinessLogic.AIDocTransaction(this, "Data", derivedDHO);
  }

  






  /// <summary>
  /// The flag keeps the handler on the static event at most once, so repeated calls never
  /// double-subscribe. The static event holds this list alive until the handler is removed.
  /// </summary>
  protected override void SignupForEntitySavedEvent() {
    if( this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent ) {
      if( !this.RegisteredForEntitySavedEvent ) {
        Sage.Zenvato.BusinessLogic.AIDocTransaction.AIDocTransactionSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntitySavedEvent ) {
        // Removal works with a new delegate because delegates compare equal by target and method.
        Sage.Zenvato.BusinessLogic.AIDocTransaction.AIDocTransactionSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(this.EntitySavedHandler);
        this.RegisteredForEntitySavedEvent = false;
      }
    }

  }
  /// <summary>
  /// Same guard as the saved event, driven only by ReloadKeysOnDeletedEvent.
  /// </summary>
  protected override void SignupForEntityDeletedEvent() {
    if( this.ReloadKeysOnDeletedEvent ) {
      if( !this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.AIDocTransaction.AIDocTransactionDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = true;
      }
    }
    else {
      if( this.RegisteredForEntityDeletedEvent ) {
        Sage.Zenvato.BusinessLogic.AIDocTransaction.AIDocTransactionDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler(this.EntityDeletedHandler);
        this.RegisteredForEntityDeletedEvent = false;
      }
    }

  }


  /// <summary>
  /// Hides the base indexer to return the typed entity; the getter cast throws if a foreign object
  /// was stored.
  /// </summary>
  public new Sage.Zenvato.BusinessLogic.AIDocTransaction this[int index] {
    get {
      return (Sage.Zenvato.BusinessLogic.AIDocTransaction)this.ListInterface[index];
    }
    set {
      this.ListInterface[index] = value;
    }
  }

  protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO {
    get {
      return AIDocTransactionDLO.Instance;
    }
  }

}
}
