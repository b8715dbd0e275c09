/*
 * Extends the list data source contract with paging. It adds a page size, a batch load of keys
 * given as a list of indexes, and a check for whether a key's item has been resolved. It also adds
 * an event raised when a key object is created.
 */
using  System;
using  System.Collections;
using  System.Collections.Generic;

using  ACSFrameworkBLCGen = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
    public   interface IPagingPersistentListDataSource : IPersistentListDataSource
    {
        ushort      PageSize                {   get; set;   }

        event       EventHandler<ObjectCreatedEventArgs>    KeyObjectCreated;

        void        LoadKeyRange            (IList keyIndexList);
        bool        KeyHasBeenResolved      (object key);
    }
}
