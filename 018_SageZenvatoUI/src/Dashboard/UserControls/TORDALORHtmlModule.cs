using System;
using System.IO;
using System.Text;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.CreditCard;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// The card processor's page in the payment center (TORDALORCreditCardModel's pages): for a company with a
    /// merchant account the processor's dashboard, else its application page, posted the encrypted application
    /// details for the access point the user came from. Only where the user may reach the payment center
    /// (TORDALORCreditCardController.HasPaymentCenterAccess).
    /// </summary>
    public class TORDALORHtmlModule : HtmlModule
    {
        public TORDALORHtmlModule()
        {
            Name = GetType().Name;
            AccessPoint = CreditCardAccessPoint.DashboardNavMenuImage;
        }

        /// <summary>Where the user came to the page from (sent with the application details).</summary>
        public CreditCardAccessPoint AccessPoint { get; set; }

        public override bool HasAccess()
        {
            return TORDALORCreditCardController.HasPaymentCenterAccess();
        }

        public override void LoadModuleInternal()
        {
            TORDALORCreditCardModel model = TORDALORCreditCardModel.Instance;
            if (model.HasCreditCardService())
            {
                Url = model.DashboardURL;
                base.LoadModuleInternal();
                return;
            }
            Uri page;
            if (!Uri.TryCreate(model.ApplicationBaseURL, UriKind.Absolute, out page))
                return;
            byte[] details = Encoding.UTF8.GetBytes(model.GetEncryptedApplicationParameters(AccessPoint, false));
            EventHandler ready = null;
            ready = (s, e) =>
            {
                Browser.WebBrowserReady -= ready;
                Browser.NavigateWithPost(page.ToString(), new MemoryStream(details), "Content-Type: application/x-www-form-urlencoded");
            };
            Browser.WebBrowserReady += ready;
            Browser.Initialize(page);
        }
    }

    /// <summary>
    /// The Fortis payment center's page: the card processor's pages as TORDALORHtmlModule shows them (the first
    /// commit names no page of Fortis's own).
    /// </summary>
    public class FortisHtmlModule : TORDALORHtmlModule
    {
    }
}
