/*
 * Exposes a list of AccountingPeriod wrappers as read-only; only this assembly can build one, and
 * it wraps the list it is given rather than copying it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;



namespace Sage.Zenvato.Domain.Collections
{
    public class AccountingPeriodCollection : ReadOnlyCollection<DataTypes.AccountingPeriod>
    {
        #region Constructors...
        internal AccountingPeriodCollection(IList<DataTypes.AccountingPeriod> list) : base(list)
        {
        }
        #endregion
	}
}
