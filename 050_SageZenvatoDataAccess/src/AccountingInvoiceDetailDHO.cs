/*
 * Abstract row holder whose framework key is a Guid read from the inherited GUID property. It
 * places no property names in groups of its own, so every load check falls through to the base
 * check, and cloning adds nothing to the base copy.
 */
namespace Sage.Zenvato.DataAccess;

using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

[Serializable]
public abstract class AccountingInvoiceDetailDHO : InvoiceDetailDHO
{
    #region Public Properties

    public override KeyInfoBase Key
    {
        get { return new KeyInfo<Guid>(GUID); }
    }

    #endregion

    #region Public methods

    public AccountingInvoiceDetailDHO()
    {
    }

    /// <summary>
    /// Returning -1 for every name means IsPropertyLoaded below always defers to
    /// base.IsPropertyLoaded.
    /// </summary>
    public override int GetGroupNumber(string propertyName)
    {
        return -1;
    }

    public override bool IsPropertyLoaded(string propertyName)
    {
        int groupNumber = GetGroupNumber(propertyName);
        if (groupNumber >= 0)
        {
            return HasGroupBeenLoaded(groupNumber);
        }

        return base.IsPropertyLoaded(propertyName);
    }


    public override object Clone()
    {
        AccountingInvoiceDetailDHO dho = (AccountingInvoiceDetailDHO)base.Clone();

        return dho;
    }

    #endregion
}
