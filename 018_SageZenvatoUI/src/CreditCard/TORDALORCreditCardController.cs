using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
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
        /// Whether the user may reach the payment center (its page, the card access point): the edition has
        /// the credit card feature and the user may read credit card access.
        /// </summary>
        public static bool HasPaymentCenterAccess()
        {
            IPermissions user = CompanyContext.Instance.CurrentUser;
            return TORDALORCreditCardModel.Instance.FeatureAvailable && ((!Company.HasUsers && user is User) || user.CanRead(PermissionType.CreditCardAccess));
        }

        /// <summary>As HasPaymentCenterAccess; where refused, the owner is told why.</summary>
        public static bool HasPaymentCenterAccessWithMsg(IWin32Window owner)
        {
            if (!TORDALORCreditCardModel.Instance.FeatureAvailable)
            {
                ZenvatoMessageBox.Show(owner, 0, ResourceManager.Instance.GetString("CreditCard.FeatureNotAvailable"),
                    MessageBoxIcon.Information, MessageBoxExButtons.OK);
                return false;
            }
            IPermissions user = CompanyContext.Instance.CurrentUser;
            if (!((!Company.HasUsers && user is User) || user.CanRead(PermissionType.CreditCardAccess)))
            {
                ZenvatoMessageBox.Show(owner, 0, ResourceManager.Instance.GetString("CreditCard.NoAccess"),
                    MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                return false;
            }
            return true;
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
    
        /// <summary>
        /// Starts the card processor's sign-up for e-invoicing: the company's payment provider becomes
        /// TORDALOR and the processor's application page opens in the browser. An edition without the
        /// credit card feature is told so and nothing starts. Returns whether the sign-up started.
        /// </summary>
        public static bool OnBoardTORDALORForEInvoicing(IWin32Window owner)
        {
            TORDALORCreditCardModel model = TORDALORCreditCardModel.Instance;
            if (!model.FeatureAvailable)
            {
                ZenvatoMessageBox.Show(owner, 0, ResourceManager.Instance.GetString("CreditCard.FeatureNotAvailable"),
                    MessageBoxIcon.Information, MessageBoxExButtons.OK);
                return false;
            }
            var preferences = new PaymentSystemPreferences();
            preferences.PaymentProvider = PaymentProvider.TORDALOR;
            preferences.Save();
            WebUtility.LaunchURL(model.ApplicationBaseURL);
            return true;
        }
    }
}
