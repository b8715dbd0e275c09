using System.Xml.Serialization;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Each member has an explicit value from 102 to 105, so reordering the members does not change
    /// their numbers.
    /// </summary>
    public enum KMSCategory : int
    {
        GeneralAR_Merchant = 102,
        API_Authorization = 103,
        CompanyConsolidation = 104,
        Permission_CrystalOnlyPassword = 105
    }
}
