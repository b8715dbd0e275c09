/*
 * Holds the receivable and payable payment type values, written with spaces.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class PaymentType
{
    public const string AR_Payment = "AR Payment";
    public const string AP_Payment = "AP Payment";
}
