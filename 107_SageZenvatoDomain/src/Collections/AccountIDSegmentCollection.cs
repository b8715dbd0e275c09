/*
 * Exposes a list of AccountIDSegment wrappers as read-only; only this assembly can build one, and
 * it wraps the list it is given rather than copying it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sage.Zenvato.Domain.Collections
{
    public class AccountIDSegmentCollection : ReadOnlyCollection<DataTypes.AccountIDSegment>
    {
        #region Constructors...
        internal AccountIDSegmentCollection(IList<DataTypes.AccountIDSegment> list) : base(list)
        {
        }
        #endregion

    }
}
