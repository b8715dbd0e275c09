/*
 * Removal and list-change events of a persistent list; PersistentList raises RemovingItem before a
 * removal and RemovedItem after it.
 */
using System;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
    public   interface IPersistentListEvents
    {
        event       EventHandler<RemoveItemEventArgs>       RemovedItem;
        event       EventHandler<RemoveItemEventArgs>       RemovingItem;
        event       ListChangedEventHandler                 ListChanged;
    }
}
