/*
 * Carries the index and key of a removal to RemovingItem and RemovedItem subscribers, plus the
 * removed item for RemovedItem. The two-argument constructor leaves Item null. Both constructors
 * are internal, so only this assembly creates these arguments.
 */
using  System;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
    public  class   RemoveItemEventArgs : EventArgs
    {
        internal RemoveItemEventArgs(int index, object keyValue)
        {
            Index   = index;
            Key     = keyValue;
            Item    = null;
        }

        internal RemoveItemEventArgs(int index, object keyValue, object item)
        {
            Index   = index;
            Key     = keyValue;
            Item    = item;
        }

        public int      Index   { get; private set; }
        public object   Key     { get; private set; }
        public object   Item    { get; private set; }
    }
}
