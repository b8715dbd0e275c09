using System.Collections.Generic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic.ExtendedTaxInfo
{
    /// <summary>
    /// The extended tax data (the tax fields and the taxes of each tax authority) that
    /// ExtendedTaxInfoController reads; ExtendedTaxInfoData holds it from the TaxInfoExt.dat file.
    /// </summary>
    public interface IExtendedTaxInfoData
    {
        List<ExtendedTaxField> TaxFields { get; }
        List<TaxAuthority> TaxAuthorities { get; }
        List<ExtendedTaxField> GetAllTaxFieldsByScreen(PayrollFieldMappingScreenType screen);
        List<GenericTaxFieldInfo> GetTaxesForTaxAuthority(string taxAuthorityID);
        bool TaxAuthortyHasTaxes(string taxAuthorityID);
        GenericTaxFieldInfo[] GetGenericTaxesForTaxAuthority(string taxAuthortyID);
    }
}
