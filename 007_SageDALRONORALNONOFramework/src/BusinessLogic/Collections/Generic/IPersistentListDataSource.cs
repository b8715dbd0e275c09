/*
 * Load side of a persistent list. PersistentList forwards its Load calls here and hands over its
 * in-memory list through Reset, both when initialized and after sorting. It calls
 * FullyResolveItems before copying, searching or sorting. During a positional removal it reads an
 * item's key by index through GetDataForIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ACSFrameworkBLCGen = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

#pragma  warning    disable 1591

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
    public interface   IPersistentListDataSource
    {
        event       EventHandler<ObjectCreatedEventArgs>    ListObjectCreated;
        event       EventHandler<CapacityChangedEventArgs>  ListCapacityChanged;
        object      GetDataForIndex         (int index);
        void        Load();
        void        Load                    (ACSFrameworkBLCGen.LoadModifiers loadModifiers);
        void        FullyResolveItems();
        void        Reset                   (IList loadedValues);
    }
}
