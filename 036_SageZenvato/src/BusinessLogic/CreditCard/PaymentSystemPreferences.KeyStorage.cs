// The payments preferences are where the cloud clients keep the company's signing key: the payments client's
// service details and the banking client's auth service take them as the key storage (077's
// PaymentCloudManager and BankingCloudManager). ReadKey/WriteKey come from CloudSystemPreferences.
using Sage.BankingCloud.Client.Interfaces;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    public partial class PaymentSystemPreferences : IKeyStorage
    {
    }
}
