using System;
using System.Text;
using Sage.CloudServices.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    /// <summary>
    /// Model class that contains both the credit card and payment cloud 
    /// service functionality required for displaying the link on an invoice.
    /// </summary>
    public class PaymentModel
    {
        #region Static Methods

        /// <summary>
        /// Sets the payment provider when it can be used.
        /// </summary>
        /// <param name="value">The payment provider to use.</param>
        /// <returns>True if the payment provider was saved.</returns>
        public bool UpdatePaymentProvider(PaymentProvider value)
        {
            // Only PaymentCloud, TORDALOR and None are ever saved; any other value leaves valueSet
            // false, so nothing is stored and false is returned.
            bool valueSet = false;
            if (PaymentProvider.PaymentCloud == value)
            {
                // Payment Cloud can be chosen only once onboarding is complete (IDs, an available
                // account and an existing fees account).
                valueSet = this.PaymentCloudOnboarded;
            }
            else if (PaymentProvider.TORDALOR == value)
            {
                // TORDALOR can be chosen only when a merchant ID is present.
                valueSet = TORDALORCreditCardModel.Instance.HasCreditCardService();
            }
            else if (PaymentProvider.None == value)
            {
                // Turning the provider off is always allowed, so a company can always leave a
                // provider it can no longer use.
                valueSet = true;
            }

            if (valueSet)
            {
                // The preference is written only after the check passes, so a refused provider
                // never changes the stored value.
                PaymentSysPref.PaymentProvider = value;
                PaymentSysPref.Save();
            }
            return valueSet;
        }

        public PaymentProvider GetPaymentProvider()
        {
            return PaymentSysPref.PaymentProvider;
        }

        public void InitializeProviderPreference()
        {
            PaymentSysPref.InitializeProviderPreference();
        }

        /// <summary>
        /// Returns the current cloud invoicing view from the permutations of UI views that express cloud service availablity.
        /// If any of the cloud services can be accessed in the expected UI context, the integrated primaries are combined.  If all cloud services 
        /// on obsolete, then Integrated Payments is presented.
        /// </summary>
        /// <returns>The current cloud invoicing view.</returns>
        public static CloudInvoicingView CurrentCloudInvoicingView
        {
            get
            {
                // None means neither service is accessible; Obsolete needs both to be obsolete, so
                // one live service is enough for Full.
                CloudInvoicingView detailView = CloudInvoicingView.None;
                if (AnyCloudInvAccessible)
                {
                    if (AllCloudInvObsolete)
                    {
                        detailView = CloudInvoicingView.Obsolete;
                    }
                    else
                    {
                        detailView = CloudInvoicingView.Full;
                    }
                }

                return detailView;
            }
        }

        /// <summary>
        /// Returns the current cloud invoicing view from the permutations of Invoice views that express cloud service availablity.
        /// If any of the cloud services can be accessed in the expected UI context, the integrated primaries are combined.  If all cloud services 
        /// on obsolete, then Integrated Payments is presented.
        /// </summary>
        /// <returns>The current cloud invoicing view.</returns>
        public static CloudInvoicingView CurrentDetailCloudInvoicingView
        {
            get
            {
                // Unlike CurrentCloudInvoicingView, this returns Setup when a service is
                // accessible but none is available and enabled, so invoice detail can prompt for
                // setup.
                CloudInvoicingView detailView = CloudInvoicingView.None;
                if (AnyCloudInvAccessible)
                {
                    if (AllCloudInvObsolete)
                    {
                        detailView = CloudInvoicingView.Obsolete;
                    }
                    else
                    {
                        detailView = CloudInvoicingView.Setup;

                        // The instance properties read preferences, so a fresh model is built here
                        // inside a static getter.
                        PaymentModel model = new PaymentModel();
                        if (model.AnyCloudInvAvailableAndEnabled)
                        {
                            detailView = CloudInvoicingView.Full;
                        }
                    }
                }

                return detailView;
            }
        }

        /// <summary>
        /// Click To Pay is available and enabled.
        /// </summary>
        public bool ClickToPayEnabled
        {
            get
            {
                // Both are needed: the stored provider must be TORDALOR and a merchant ID must exist,
                // since either can change without the other.
                return (GetPaymentProvider() == PaymentProvider.TORDALOR) && TORDALORCreditCardModel.Instance.HasCreditCardService();
            }
        }

        /// <summary>
        /// Accessibility to Click To Pay.
        /// </summary>
        public static bool ClickToPayAccessible
        {
            get 
            {
                //Scenario: Admin User Archives then open Co, Credit Card Service should be unavailable.
                bool isArchivedCoOrExpired = CompanyContext.Instance.CompanyIsOpen &&
                                             Company.Instance.IsArchivedCoOrExpired;

                // Both the Click2Pay and Credit Cards features must be enabled and not retired;
                // losing either turns Click To Pay off.
                return FlavorManager.FeatureEnabled(ClickToPayFeatureName) &&
                       !ObsoleteService.IsFeatureRetired(ClickToPayFeatureName) &&
                       FlavorManager.FeatureEnabled(CreditCardsFeatureName) &&
                       !ObsoleteService.IsFeatureRetired(CreditCardsFeatureName) &&
                       !isArchivedCoOrExpired;
            }
        }

        /// <summary>
        /// The status of Click To Pay being obsolete.
        /// </summary>
        public static bool ClickToPayObsolete
        {
            get
            {
                // Either feature being obsolete makes Click To Pay obsolete.
                return ObsoleteService.IsFeatureObsolete(ClickToPayFeatureName) ||
                       ObsoleteService.IsFeatureObsolete(CreditCardsFeatureName);
            }
        }

        /// <summary>
        /// Availability of Click To Pay.
        /// </summary>
        public static bool ClickToPayAvailable
        {
            get
            {
                return ClickToPayAccessible && !ClickToPayObsolete;
            }
        }

        /// <summary>
        /// Payment Cloud is available and enabled.
        /// </summary>
        public bool PaymentCloudEnabled
        {
            get
            {
                return (GetPaymentProvider() == PaymentProvider.PaymentCloud) && PaymentCloudOnboarded;
            }
        }

        public static bool PaymentCloudEntitled
        {
            get { return SoftwareSubscriptionService.Instance.HasCurrentPlan(); }
        }

        /// <summary>
        /// Accessibility to Payment Cloud.
        /// </summary>
        public static bool PaymentCloudAccessible
        {
            get
            {
                //Scenario: Admin User Archives then open Co, Credit Card Service should be unavailable.
                bool isArchivedCoOrExpired = CompanyContext.Instance.CompanyIsOpen &&
                                             Company.Instance.IsArchivedCoOrExpired;
                // Archived or expired status only counts while a company is open; with no company
                // open it does not block access.
                return (FlavorManager.FeatureEnabled(PaymentCloudFeatureName) && 
                        !ObsoleteService.IsFeatureRetired(PaymentCloudFeatureName) && 
                        !isArchivedCoOrExpired);
            }
        }

        /// <summary>
        /// The status of Payment Cloud being obsolete.
        /// </summary>
        public static bool PaymentCloudObsolete
        {
            get
            {
                return ObsoleteService.IsFeatureObsolete(PaymentCloudFeatureName);
            }
        }

        /// <summary>
        /// Availability of Payment Cloud.
        /// </summary>
        public static bool PaymentCloudAvailable
        {
            get
            {
                // Unlike Click To Pay, availability also needs a current software subscription
                // plan.
                return PaymentCloudAccessible && !PaymentCloudObsolete && PaymentCloudEntitled;
            }
        }

        /// <summary>
        /// Returns if FeesAccountRecordNumber exists for the current company in COACCT table.
        /// </summary>
        /// <returns>If FeesAccountRecordNumber exists for the current company.</returns>
        public bool FeesAccountRecordNumberExists
        {
            get
            {
                // A fees account number that no longer resolves to an existing record (for example
                // a deleted account) blocks onboarding.
                return RecordNumberIDConverter.GetIDStatus(PaymentSysPref.FeesAccountRecordNumber) == IDStatus.Exists;
            }
        }

        /// <summary>
        /// Payment Cloud is onboarded when the company has the organization and company IDs,
        /// an available account and an existing fees account.
        /// </summary>
        public bool PaymentCloudOnboarded
        {
            get
            {
                bool cloudOnboarded = false;
                // Any error reading preferences is logged and treated as not onboarded, so the
                // getter never throws to callers.
                try
                {
                    if (!string.IsNullOrEmpty(this.PaymentSysPref.OrganizationId) &&    // If these are blank then we are not onboarded
                        !string.IsNullOrEmpty(this.PaymentSysPref.CompanyId) &&
                        PaymentSysPref.HasAvailableAccount &&
                        FeesAccountRecordNumberExists)
                    {
                        cloudOnboarded = true;
                    }
                }
                catch (Exception ex)
                {
                    ZenvatoLogFile.Instance.ErrorFormat(APILogCategories.PAYMENTCLOUD,
                        string.Format("PaymentCloud - Unexpected error reading Cloud Service information from the DB:\n{0}", ex.ToString()));
                }

                return cloudOnboarded;
            }
        }

        /// <summary>
        /// Initializes Click To Pay and Payment Cloud company access cached value.
        /// </summary>
        public static void InitializeCompany()
        {
            // Cleared first so a failure or a company not open externally leaves an empty string
            // rather than stale data from an earlier company.
            CompanyAccess = string.Empty;

            try
            {
                if (CompanyContext.Instance.ExternalOpen)
                {

                    StringBuilder sb = new StringBuilder();
                    DataList apisaccess = new APIApplicationAccessList();
                    apisaccess.LoadAll();

                    // Each record adds five fields, each followed by a comma, so the result has a
                    // trailing comma; with no records it stays empty.
                    foreach (APIApplicationAccess apisa in apisaccess)
                    {
                        // Comma delimited apisaccess data
                        sb.Append(String.Format("{0},{1},{2},{3},{4},",
                            apisa.Name, apisa.ChecksumKey, apisa.ValidationCheck, apisa.Access, apisa.ApplicationChecksum));
                    }

                    CompanyAccess = sb.ToString();
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(APILogCategories.PAYMENTCLOUD,
                    "PAYMENTCLOUD - PaymentModel.InitializeCompany Error:\n" + ex.ToString());
            }
        }

        #endregion

        #region Methods

        internal string GenerateLink(string reference)
        {
            string link = string.Empty;

            // Click To Pay takes precedence; Payment Cloud is used only when Click To Pay is not
            // both available and enabled. With neither, an empty link is returned.
            if (ClickToPayAvailable && ClickToPayEnabled)
            {
                // The reference must be a GUID string here; any other format makes the Guid
                // constructor throw.
                link = Click2PayModel.Load(new Guid(reference)).GenerateLink();
            }
            else if (PaymentCloudAvailable && PaymentCloudEnabled)
            {
                link = GeneralInterop.GeneratePCPayNowUrl(reference);
            }

            return link;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Flag to determine if any cloud service is available and enabled.
        /// </summary>
        public bool AnyCloudInvAvailableAndEnabled
        {
            get
            {
                return (ClickToPayAvailable && ClickToPayEnabled) || (PaymentCloudAvailable && PaymentCloudEnabled);
            }
        }

        /// <summary>
        /// Flag to determine if any cloud service is accessible based on feature bit and retirement ordinal.
        /// </summary>
        protected static bool AnyCloudInvAccessible
        {
            get
            {
                return (ClickToPayAccessible || PaymentCloudAccessible);
            }
        }

        /// <summary>
        /// Flag to determine if all cloud service is obsolete.
        /// </summary>
        protected static bool AllCloudInvObsolete
        {
            get
            {
                return (ClickToPayObsolete && PaymentCloudObsolete);
            }
        }

        public PaymentSystemPreferences PaymentSysPref
        {
            get
            {
                // Lazily created once per model, so repeated reads share one set of loaded
                // preferences.
                if (m_syspref == null)
                {
                    m_syspref = new PaymentSystemPreferences();
                }

                return m_syspref;
            }
        }

        public static string CompanyAccess{ get; set; }

        #endregion
        
        #region Fields

        private const string ClickToPayFeatureName = "Click2Pay";
        private const string CreditCardsFeatureName = "Credit Cards";
        private const string PaymentCloudFeatureName = "Payment Cloud Integration";

        private PaymentSystemPreferences m_syspref;
        #endregion
    }
}
