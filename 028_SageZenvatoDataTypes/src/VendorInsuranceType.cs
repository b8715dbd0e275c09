/*
 * Vendor insurance kinds, numbered 0 to 3 from WorkersCompensation.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum VendorInsuranceType
    {
        WorkersCompensation, GeneralLiability, UmbrellaPolicy, AutomobilePolicy
    }
}
