/*
 * Persistence states for an entity, as bit flags that can be combined, for example Added |
 * Modified = 3.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
    [Flags]
    public enum EntityPersistState: int
    {
        /// <summary>
        /// Zero means no bits are set, so a test against Unchanged with HasFlag is true for every
        /// value.
        /// </summary>
        Unchanged  = 0,
        Added      = 1,
        Modified   = 2,
        Deleted    = 4,
        DeleteCommitted = 8 
    }

}
