/*
 * Stores integrated-payment settings as system preferences under the IntegratedPaymentsService
 * category. These cover the payment provider, the fees account record number, the last download
 * and last payment timestamps, and an available-account flag. They sit on top of the organization,
 * company, admin email and signing key values kept by CloudSystemPreferences through the key
 * overrides. Each setting is backed by a SystemPreference created on first access, loaded from
 * storage when its key exists and otherwise given a default. Save passes each of these to
 * SaveLoadedPref after the base save. Clear drops them so the next read loads fresh values, and
 * InitializeProviderPreference writes a starting provider only when none has been stored.
 */
using System;
using Sage.CloudServices.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    /// <summary>
    /// This class handles the reading and writing of credit card processing system preferences.
    /// It contains the ability to manipulate the cloud organization and company ID.
    /// </summary>
    public partial class PaymentSystemPreferences : CloudSystemPreferences
    {
        #region Construction
        
        /// <summary>
        /// Holds no state of its own at construction; every preference is fetched lazily through
        /// the accessors further down.
        /// </summary>
        public PaymentSystemPreferences() : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Organization key for CloudSystemPreferences legacy support
        /// </summary>
        protected override string OrganizationKey
        {
            // The key constants returned by these four overrides let the base class read and write
            // the legacy organization, company, admin email and signing key values.
            get { return ORGANIZATION_KEY; }
        }

        /// <summary>
        /// Company key for CloudSystemPreferences legacy support
        /// </summary>
        protected override string CompanyKey
        {
            get { return COMPANY_KEY; }
        }

        /// <summary>
        /// AdminEmail key for CloudSystemPreferences legacy support
        /// </summary>
        protected override string AdminEmailKey
        {
            get { return ADMIN_EMAIL_KEY; }
        }

        /// <summary>
        /// AccessProviderKey for CloudSystemPreferences legacy support
        /// </summary>
        protected override string AccessSigningKey
        {
            get { return ACCESS_SIGNING_KEY; }
        }

        /// <summary>
        /// Logfile category for CloudSystemPreferences
        /// </summary>
        protected override LogFile.LogCategory LogFileCategory
        {
            // Routes log entries written by the base class to the payment cloud category.
            get { return APILogCategories.PAYMENTCLOUD; }
        }

        /// <summary>
        /// For error tracking for CloudSystemPreferences
        /// </summary>
        protected override string CloudSystem
        {
            get { return CLOUD_SYSTEM; }
        }

        /// <summary>
        /// Used by the base class and by every accessor below when a SystemPreference is created,
        /// so all of this class's settings share one category.
        /// </summary>
        protected override SystemPreferenceCategoryType CategoryType
        {
            get { return SystemPreferenceCategoryType.IntegratedPaymentsService;  }
        }

        /// <summary>
        /// Base values are saved first, then each preference field in turn; a field whose accessor
        /// was never read is still null when it is passed to SaveLoadedPref.
        /// </summary>
        public override void Save()
        {
            base.Save();

            this.SaveLoadedPref(m_paymentProviderPref);
            this.SaveLoadedPref(m_feesAcctPref);
            this.SaveLoadedPref(m_lastDownloadCompletedPref);
            this.SaveLoadedPref(m_lastPaymentDatePref);
            this.SaveLoadedPref(m_hasAvailableAcctPref);
        }

        /// <summary>
        /// Nulling the fields discards any unsaved changes held in them; the next property read
        /// creates a new SystemPreference and loads it from storage again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            m_paymentProviderPref = null;
            m_feesAcctPref = null;
            m_lastDownloadCompletedPref = null;
            m_lastPaymentDatePref = null;
            m_hasAvailableAcctPref = null;
        }

        /// <summary>
        /// Kept as the preference's Number; when the key is missing the accessor sets Number to 0,
        /// so the getter returns the enum value whose number is 0.
        /// </summary>
        public PaymentProvider PaymentProvider
        {
            get { return (PaymentProvider)this.PaymentProviderPref.Number; }
            set { this.PaymentProviderPref.Number = (int)value; }
        }
        /// <summary>
        /// Null when nothing was stored, because the accessor sets DateTime to null for a missing
        /// key.
        /// </summary>
        public DateTime? LastDownloadCompleted
        {
            get { return this.LastDownloadCompletedPref.DateTime; }
            set { this.LastDownloadCompletedPref.DateTime = value; }
        }
        public DateTime? LastPaymentDate
        {
            get { return this.LastPaymentDatePref.DateTime; }
            set { this.LastPaymentDatePref.DateTime = value; }
        }
        /// <summary>
        /// Record number of the fees account; PaymentModel checks it against the account records
        /// when deciding whether onboarding is complete.
        /// </summary>
        public int FeesAccountRecordNumber
        {
            get { return this.FeesAccountPref.Number; }
            set { this.FeesAccountPref.Number = value; }
        }
        /// <summary>
        /// Stored as a number through SetBoolAsNumber and read back with GetNumberAsBool; a missing
        /// key reads as false.
        /// </summary>
        public bool HasAvailableAccount
        {
            get { return this.HasAvailableAccountPref.GetNumberAsBool(); }
            set { this.HasAvailableAccountPref.SetBoolAsNumber(value); }
        }

        /// <summary>
        /// Does anything only when no provider key exists yet, so a provider already stored is
        /// never overwritten here.
        /// </summary>
        public void InitializeProviderPreference()
        {
            if (!SystemPreference.DoesSystemPreferenceExist(PAYMENT_PROVIDER_KEY))
            {
                // Existing companies with valid TORDALOR keys default to TORDALOR so Click To Pay keeps
                // working; others start with no provider.
                if (Click2PayModel.HasValidTORDALORKeys())
                {
                    this.PaymentProvider = CreditCard.PaymentProvider.TORDALOR;
                }
                else
                {
                    this.PaymentProvider = CreditCard.PaymentProvider.None;
                }
                // Writes the new provider together with any other preference already loaded on
                // this instance.
                this.Save();
            }
        }
        #endregion

        #region Fields

        // Preferences keys
        private const string PAYMENT_PROVIDER_KEY = "PaymentProvider";

        // Click to Pay and Payment Cloud Cloud legacy Preferences keys
        private const string ORGANIZATION_KEY = "PaymentCloudOrganizationId";
        private const string COMPANY_KEY = "PaymentCloudCompanyId";
        private const string ADMIN_EMAIL_KEY = "PaymentCloudAdminEmail";
        private const string ACCESS_SIGNING_KEY = "PaymentCloudAccessProviderKey";

        private const string CLOUD_SYSTEM = "Payment Cloud";
        /// <summary>
        /// Keys of the preferences loaded lazily below; each accessor checks that its key exists
        /// before loading it.
        /// </summary>
        private const string LAST_DOWNLOAD_COMPLETED = "LastDownloadCompleted";
        private const string LAST_PAYMENT_DATE = "LastPaymentDate";
        private const string FEES_ACCOUNT_KEY = "FeesAccount";
        private const string HAS_AVAILABLE_ACCOUNT_KEY = "HasAvailableAccount";

        // Software Pref Completion variables
        private SystemPreference m_paymentProviderPref;
        /// <summary>
        /// Each field stays null until its accessor is first read and is set back to null by Clear.
        /// </summary>
        private SystemPreference m_lastDownloadCompletedPref;
        private SystemPreference m_lastPaymentDatePref;
        private SystemPreference m_feesAcctPref;
        private SystemPreference m_hasAvailableAcctPref;
        #endregion

        #region SystemPreference Instances
        /// <summary>
        /// Created once per instance; when PAYMENT_PROVIDER_KEY exists its stored value is loaded,
        /// otherwise Number starts at 0.
        /// </summary>
        protected SystemPreference PaymentProviderPref
        {
            get
            {
                if (m_paymentProviderPref == null)
                {
                    m_paymentProviderPref = new SystemPreference(PAYMENT_PROVIDER_KEY, this.CategoryType);
                    //Load up preference if it exists.
                    if (SystemPreference.DoesSystemPreferenceExist(PAYMENT_PROVIDER_KEY))
                    {
                        m_paymentProviderPref.Load(PAYMENT_PROVIDER_KEY);
                    }
                    else
                    {
                        m_paymentProviderPref.Number = 0;
                    }
                }

                return m_paymentProviderPref;
            }
        }
        /// <summary>
        /// When the key is missing, DateTime starts as null, and LastDownloadCompleted passes that
        /// null on unchanged.
        /// </summary>
        protected SystemPreference LastDownloadCompletedPref
        {
            get
            {
                if (m_lastDownloadCompletedPref == null)
                {
                    m_lastDownloadCompletedPref = new SystemPreference(LAST_DOWNLOAD_COMPLETED, this.CategoryType);
                    //Load up preference if it exists.
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_DOWNLOAD_COMPLETED))
                    {
                        m_lastDownloadCompletedPref.Load(LAST_DOWNLOAD_COMPLETED);
                    }
                    else
                    {
                        m_lastDownloadCompletedPref.DateTime = null;
                    }
                }

                return m_lastDownloadCompletedPref;
            }
        }
        /// <summary>
        /// Same pattern as LastDownloadCompletedPref: a missing key leaves DateTime null for
        /// LastPaymentDate.
        /// </summary>
        protected SystemPreference LastPaymentDatePref
        {
            get
            {
                if (m_lastPaymentDatePref == null)
                {
                    m_lastPaymentDatePref = new SystemPreference(LAST_PAYMENT_DATE, this.CategoryType);
                    //Load up preference if it exists.
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_PAYMENT_DATE))
                    {
                        m_lastPaymentDatePref.Load(LAST_PAYMENT_DATE);
                    }
                    else
                    {
                        m_lastPaymentDatePref.DateTime = null;
                    }
                }

                return m_lastPaymentDatePref;
            }
        }
        /// <summary>
        /// A missing key starts the preference with Text set to an empty string.
        /// </summary>
        protected SystemPreference FeesAccountPref
        {
            get
            {
                if (m_feesAcctPref == null)
                {
                    m_feesAcctPref = new SystemPreference(FEES_ACCOUNT_KEY, this.CategoryType);
                    //Load up preference if it exists.
                    if (SystemPreference.DoesSystemPreferenceExist(FEES_ACCOUNT_KEY))
                    {
                        m_feesAcctPref.Load(FEES_ACCOUNT_KEY);
                    }
                    else
                    {
                        m_feesAcctPref.Text = string.Empty;
                    }
                }

                return m_feesAcctPref;
            }
        }
        /// <summary>
        /// A missing key starts the flag as false through SetBoolAsNumber, so HasAvailableAccount
        /// reads false until it is set.
        /// </summary>
        protected SystemPreference HasAvailableAccountPref
        {
            get
            {
                if (m_hasAvailableAcctPref == null)
                {
                    m_hasAvailableAcctPref = new SystemPreference(HAS_AVAILABLE_ACCOUNT_KEY, this.CategoryType);
                    //Load up preference if it exists.
                    if (SystemPreference.DoesSystemPreferenceExist(HAS_AVAILABLE_ACCOUNT_KEY))
                    {
                        m_hasAvailableAcctPref.Load(HAS_AVAILABLE_ACCOUNT_KEY);
                    }
                    else
                    {
                        m_hasAvailableAcctPref.SetBoolAsNumber(false);
                    }
                }

                return m_hasAvailableAcctPref;
            }
        }

        #endregion
    }
}
