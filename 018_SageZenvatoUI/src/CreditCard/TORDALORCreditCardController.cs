using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.UI.Dashboard;

namespace Sage.Zenvato.UI.CreditCard
{
    /// <summary>The program's side of card processing: which payment center page shows, and card activation at start.</summary>
    public static class TORDALORCreditCardController
    {
        /// <summary>The payment center page of the company's payment provider: Paya's for Paya, else Fortis's.</summary>
        public static NavMgr.PanelIds GetPaymentProviderPanelId()
        {
            return new PaymentSystemPreferences().PaymentProvider == PaymentProvider.Paya
                ? NavMgr.PanelIds.PayaPaymentCenter : NavMgr.PanelIds.FortisPaymentCenter;
        }

        /// <summary>
        /// Whether card processing turns on by itself: the edition has the credit card feature and the
        /// company already has a merchant account on record.
        /// </summary>
        public static bool AutoActivateCreditCards()
        {
            TORDALORCreditCardModel model = TORDALORCreditCardModel.Instance;
            return model.FeatureAvailable && model.HasCreditCardService();
        }
    }
}
