// SummaryAccountManagement.SrcAppGuid: the numbers by which a connected product names itself when it asks 018's
// CloudConnect.IsCloudOnboardedAndOnline(serviceType) whether the company is connected (090 passes AIDocCapture). They
// are 067's CloudServiceType values (BankingCloud 1 ... SageNetwork 5, AIDocCapture 6), which 028 cannot reference.
namespace Sage.Zenvato.DataTypes
{
    public static class SummaryAccountManagement
    {
        public static class SrcAppGuid
        {
            public const int AIDocCapture = 6;
        }
    }
}
