/*
 * Online payroll service choices; None is 0 and the others count from 1.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum OnlinePayrollServiceType
    {
        None = 0,
        DirectDeposit,
        ThirdPartyFullPayroll,
        SagePayrollFullPayrollService,
        SagePayrollEssentials,
        SagePayrollEssentials_Plus,
    }
}
