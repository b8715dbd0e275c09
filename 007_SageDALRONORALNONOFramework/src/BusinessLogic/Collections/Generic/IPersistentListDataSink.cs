/*
 * Save side of a persistent list: PersistentList passes its in-memory list of loaded values
 * through Initialize and forwards its own Save call here.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
    public interface   IPersistentListDataSink
    {
        void Initialize(IList loadedValues);
        void Save();
    }
}
