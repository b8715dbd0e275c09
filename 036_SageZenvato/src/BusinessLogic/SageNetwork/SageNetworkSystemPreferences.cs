/*
 * Keeps the Sage Network integration's settings as SystemPreference records in one category. These
 * cover tenant, subscription and licence ids, a refresh token, a re-authentication flag, form
 * templates, onboarding directory and host, and sync markers and dates. Each record sits behind a
 * Lazy holder whose factory loads it from the store with a default, so nothing is read until a
 * property is used. Save hands all holders to SystemPreference.SaveLoadedPref inside
 * TransactionHelper.RunInTransaction. Clear replaces the holders so later reads reload from the
 * store, and the static Delete removes every key in one transaction without touching any instance.
 */
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;

namespace Sage.Zenvato.BusinessLogic.SageNetwork
{
    public class SageNetworkSystemPreferences
    {
        /// <summary>
        /// Store keys; Save and Delete each list all thirteen of them. A new preference needs a
        /// key, a holder, a loader line, a Save line and a delete method so that these lists stay
        /// in step.
        /// </summary>
        private const string TENANT_ID = "SageNetworkTenantID";
        private const string SAGENETWORK_PRODUCT_SUBSCRIPTION_ID = "SageNetworkProductSubscriptionID";
        private const string SAGENETWORK_START = "SageNetworkOnboardingDate";
        private const string PRODUCT_LICENSE_ID = "SageNetworkProductLicenseId";
        private const string REFRESH_TOKEN = "SageNetworkRefreshToken";
        private const string NEEDS_REAUTH = "SageNetworkNeedsReAuth";
        private const string SALES_INVOICE_TEMPLATE = "SageNetworkSITemplate";
        private const string CUSTOMER_CREDIT_MEMO_TEMPLATE = "SageNetworkCCMTemplate";
        private const string ONBOARDING_DIRECTORY = "SageNetworkOnboardingDirectory";
        private const string ONBOARDING_HOST = "SageNetworkOnboardingHost";
        private const string LAST_TIME_SYNC = "SageNetworkLastTimeSync";
        private const string LAST_STATE_SYNC = "SageNetworkLastStateSync";
        private const string SUBSCRIPTION_EXPIRATION_DATE = "SageNetworkExpiryDate";

        /// <summary>
        /// Lazy holders set by InitializeSystemPreferenceLoaders are never null after construction,
        /// so Save passes the holders themselves rather than their values.
        /// </summary>
        private System.Lazy<SystemPreference> m_tenantID;
        private System.Lazy<SystemPreference> m_sageNetworkProductSubscriptionId;
        private System.Lazy<SystemPreference> m_onboardingDate;
        private System.Lazy<SystemPreference> m_sageNetworkProductLicenseId;
        private System.Lazy<SystemPreference> m_refreshToken;
        private System.Lazy<SystemPreference> m_needsReAuth;
        private System.Lazy<SystemPreference> m_salesInvoiceFormTemplate;
        private System.Lazy<SystemPreference> m_customerCreditMemoFormTemplate;
        private System.Lazy<SystemPreference> m_onboardingDirectory;
        private System.Lazy<SystemPreference> m_onboardingHost;
        private System.Lazy<SystemPreference> m_lastTimeSync;
        private System.Lazy<SystemPreference> m_lastStateSync;
        private System.Lazy<SystemPreference> m_subscriptionExpirationDate;

        public SageNetworkSystemPreferences()
        {
            // The holders must exist before any property is used, since every protected Pref
            // getter dereferences them.
            InitializeSystemPreferenceLoaders();
        }

        /// <summary>
        /// TransactionHelper opens a transaction only when none is open and commits only one it
        /// opened. On an exception it rolls back the open transaction and rethrows. Called inside
        /// an outer transaction, the commit is left to that caller.
        /// </summary>
        public void Save()
        {
            TransactionHelper.RunInTransaction(() =>
            {
                SystemPreference.SaveLoadedPref(m_tenantID);
                SystemPreference.SaveLoadedPref(m_sageNetworkProductSubscriptionId);
                SystemPreference.SaveLoadedPref(m_onboardingDate);
                SystemPreference.SaveLoadedPref(m_sageNetworkProductLicenseId);
                SystemPreference.SaveLoadedPref(m_refreshToken);
                SystemPreference.SaveLoadedPref(m_needsReAuth);
                SystemPreference.SaveLoadedPref(m_salesInvoiceFormTemplate);
                SystemPreference.SaveLoadedPref(m_customerCreditMemoFormTemplate);
                SystemPreference.SaveLoadedPref(m_onboardingDirectory);
                SystemPreference.SaveLoadedPref(m_onboardingHost);
                SystemPreference.SaveLoadedPref(m_lastTimeSync);
                SystemPreference.SaveLoadedPref(m_lastStateSync);
                SystemPreference.SaveLoadedPref(m_subscriptionExpirationDate);
            });
        }

        /// <summary>
        /// Builds fresh holders, discarding loaded records and any unsaved changes; the old holders
        /// are no longer referenced, so a following Save passes only the new ones.
        /// </summary>
        public void Clear()
        {
            InitializeSystemPreferenceLoaders();
        }

        public static void Delete()
        {
            // Deletes by key only, all in one transaction, so an exception from any deletion rolls
            // back the open transaction; instances that already loaded records keep their cached
            // values.
            TransactionHelper.RunInTransaction(() =>
            {
                DeleteTenantID();
                DeleteSageNetworkProductSubscriptionID();
                DeleteSageNetworkOnboardingDate();
                DeleteSageNetworkProductLicenseId();
                DeleteRefreshToken();
                DeleteNeedsReAuth();
                DeleteSalesInvoiceTemplate();
                DeleteCreditMemoTemplate();
                DeleteSageNetworkOnboardingDirectory();
                DeleteSageNetworkOnboardingHost();
                DeleteLastTimeSync();
                DeleteLastStateSync();
                DeleteSubscriptionExpirationDate();
            });

        }

        private static void DeleteTenantID()
        {
            SystemPreference.DeletePreferenceIfExists(TENANT_ID);
        }

        private static void DeleteSageNetworkProductSubscriptionID()
        {
            SystemPreference.DeletePreferenceIfExists(SAGENETWORK_PRODUCT_SUBSCRIPTION_ID);
        }

        private static void DeleteSageNetworkOnboardingDate()
        {
            SystemPreference.DeletePreferenceIfExists(SAGENETWORK_START);
        }

        private static void DeleteSageNetworkProductLicenseId()
        {
            SystemPreference.DeletePreferenceIfExists(PRODUCT_LICENSE_ID);
        }

        private static void DeleteRefreshToken()
        {
            SystemPreference.DeletePreferenceIfExists(REFRESH_TOKEN);
        }

        private static void DeleteNeedsReAuth()
        {
            SystemPreference.DeletePreferenceIfExists(NEEDS_REAUTH);
        }

        private static void DeleteSalesInvoiceTemplate()
        {
            SystemPreference.DeletePreferenceIfExists(SALES_INVOICE_TEMPLATE);
        }

        private static void DeleteCreditMemoTemplate()
        {
            SystemPreference.DeletePreferenceIfExists(CUSTOMER_CREDIT_MEMO_TEMPLATE);
        }

        private static void DeleteSageNetworkOnboardingDirectory()
        {
            SystemPreference.DeletePreferenceIfExists(ONBOARDING_DIRECTORY);
        }

        private static void DeleteSageNetworkOnboardingHost()
        {
            SystemPreference.DeletePreferenceIfExists(ONBOARDING_HOST);
        }

        private static void DeleteLastTimeSync()
        {
            SystemPreference.DeletePreferenceIfExists(LAST_TIME_SYNC);
        }

        private static void DeleteLastStateSync()
        {
            SystemPreference.DeletePreferenceIfExists(LAST_STATE_SYNC);
        }

        private static void DeleteSubscriptionExpirationDate()
        {
            SystemPreference.DeletePreferenceIfExists(SUBSCRIPTION_EXPIRATION_DATE);
        }

        /// <summary>
        /// Each factory runs on the first .Value access and captures this, so CategoryType and each
        /// default are evaluated then. The onboarding default is therefore the date from
        /// CompanyContext.Instance.ServerLocalDateTimeExtrapolated on the first read, not at
        /// construction. These Lazy instances use the default ExecutionAndPublication mode, which
        /// caches an exception thrown by a factory and rethrows it on every later access until
        /// Clear replaces the holder.
        /// </summary>
        private void InitializeSystemPreferenceLoaders()
        {
            m_tenantID = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(TENANT_ID, this.CategoryType, string.Empty));
            m_sageNetworkProductSubscriptionId = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(SAGENETWORK_PRODUCT_SUBSCRIPTION_ID, this.CategoryType, string.Empty));
            m_onboardingDate = new System.Lazy<SystemPreference>(() => SystemPreference.LoadDatePreference(SAGENETWORK_START, this.CategoryType, CompanyContext.Instance.ServerLocalDateTimeExtrapolated.Date));
            m_sageNetworkProductLicenseId = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(PRODUCT_LICENSE_ID, this.CategoryType, string.Empty));
            m_refreshToken = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(REFRESH_TOKEN, this.CategoryType, string.Empty));
            // The re-auth flag goes through the bool loader with false as its default, and the
            // property below reads and writes it as a number.
            m_needsReAuth = new System.Lazy<SystemPreference>(() => SystemPreference.LoadBoolPreference(NEEDS_REAUTH, this.CategoryType, false));
            m_salesInvoiceFormTemplate = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(SALES_INVOICE_TEMPLATE, this.CategoryType, string.Empty));
            m_customerCreditMemoFormTemplate = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(CUSTOMER_CREDIT_MEMO_TEMPLATE, this.CategoryType, string.Empty));
            m_onboardingDirectory = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(ONBOARDING_DIRECTORY, this.CategoryType, string.Empty)); 
            m_onboardingHost = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(ONBOARDING_HOST, this.CategoryType, string.Empty));
            // Unlike the onboarding date, which uses LoadDatePreference with a date-only default,
            // the last-sync and expiry dates use LoadDateTimePreference with DateTime.MinValue as
            // their default.
            m_lastTimeSync = new System.Lazy<SystemPreference>(() => SystemPreference.LoadDateTimePreference(LAST_TIME_SYNC, this.CategoryType, DateTime.MinValue));
            m_lastStateSync = new System.Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(LAST_STATE_SYNC, this.CategoryType, string.Empty));
            m_subscriptionExpirationDate = new System.Lazy<SystemPreference>(() => SystemPreference.LoadDateTimePreference(SUBSCRIPTION_EXPIRATION_DATE, this.CategoryType, DateTime.MinValue)); 
        }

        /// <summary>
        /// Each property forces its holder's load on the first get or set; text values are written
        /// through TextWithTrim and read from Text.
        /// </summary>
        public string TenantID
        {
            get { return TenantIDPref.Text; }
            set { TenantIDPref.TextWithTrim = value; }
        }

        public string SageNetworkProductSubscriptionId
        {
            get { return SageNetworkProductSubscriptionIdPref.Text; }
            set { SageNetworkProductSubscriptionIdPref.TextWithTrim = value; }
        }

        /// <summary>
        /// The getter takes .Value of the record's nullable DateTime, so it depends on the loader
        /// having set a value, such as the default given in InitializeSystemPreferenceLoaders.
        /// </summary>
        public DateTime OnboardingDate
        {
            get { return OnboardingDatePref.DateTime.Value; }
            set { OnboardingDatePref.DateTime = value; }
        }

        public string SageNetworkProductLicenseId
        {
            get { return SageNetworkProductLicenseIdPref.Text; }
            set { SageNetworkProductLicenseIdPref.TextWithTrim = value; }
        }

        public string SageNetworkRefreshToken
        {
            get { return SageNetworkRefreshTokenPref.Text; }
            set { SageNetworkRefreshTokenPref.TextWithTrim = value; }
        }

        /// <summary>
        /// Stored as a number through SetBoolAsNumber and read back through GetNumberAsBool.
        /// </summary>
        public bool SageNetworkNeedsReAuth
        {
            get { return SageNetworkNeedsReAuthPref.GetNumberAsBool(); }
            set { SageNetworkNeedsReAuthPref.SetBoolAsNumber(value); }
        }

        public string SalesInvoiceFormTemplate
        {
            get { return SageNetworkSIFormPref.Text; }
            set { SageNetworkSIFormPref.TextWithTrim = value; }
        }

        public string CustomerCreditMemoFormTemplate
        {
            get { return SageNetworkCCMFormPref.Text; }
            set { SageNetworkCCMFormPref.TextWithTrim = value; }
        }

        public string OnboardingDirectory
        {
            get { return OnboardingDirectoryPref.Text; }
            set { OnboardingDirectoryPref.TextWithTrim = value; }
        }

        public string OnboardingHost
        {
            get { return OnboardingHostPref.Text; }
            set { OnboardingHostPref.TextWithTrim = value; }
        }

        public DateTime LastTimeSync
        {
            get { return LastTimeSyncPref.DateTime.Value; }
            set { LastTimeSyncPref.DateTime = value; }
        }

        public string LastStateSync
        {
            get { return LastStateSyncPref.Text; }
            set { LastStateSyncPref.TextWithTrim = value; }
        }

        public DateTime SubscriptionExpirationDate
        {
            get { return SubscriptionExpirationDatePref.DateTime.Value; }
            set { SubscriptionExpirationDatePref.DateTime = value; }
        }

        /// <summary>
        /// These accessors return the holder's value and load the record on their first call, so a
        /// subclass reading one of them triggers that preference's load just as the public
        /// properties do.
        /// </summary>
        protected SystemPreference TenantIDPref
        {
            get { return m_tenantID.Value; }
        }

        protected SystemPreference SageNetworkProductSubscriptionIdPref
        {
            get { return m_sageNetworkProductSubscriptionId.Value; }
        }

        protected SystemPreference OnboardingDatePref
        {
            get { return m_onboardingDate.Value; }
        }

        protected SystemPreference SageNetworkProductLicenseIdPref
        {
            get { return m_sageNetworkProductLicenseId.Value; }
        }

        protected SystemPreference SageNetworkRefreshTokenPref
        {
            get { return m_refreshToken.Value; }
        }

        protected SystemPreference SageNetworkNeedsReAuthPref
        {
            get { return m_needsReAuth.Value; }
        }

        protected SystemPreference SageNetworkSIFormPref
        {
            get { return m_salesInvoiceFormTemplate.Value; }
        }

        protected SystemPreference SageNetworkCCMFormPref
        {
            get { return m_customerCreditMemoFormTemplate.Value; }
        }

        protected SystemPreference OnboardingDirectoryPref
        { 
            get { return m_onboardingDirectory.Value; } 
        }

        protected SystemPreference OnboardingHostPref
        {
            get { return m_onboardingHost.Value; }
        }

        protected SystemPreference LastTimeSyncPref
        {
            get { return m_lastTimeSync.Value; }
        }

        protected SystemPreference LastStateSyncPref
        {
            get { return m_lastStateSync.Value; }
        }

        protected SystemPreference SubscriptionExpirationDatePref
        {
            get { return m_subscriptionExpirationDate.Value; }
        }

        /// <summary>
        /// This category is passed to every loader, while Delete and its helpers work by key alone.
        /// </summary>
        protected SystemPreferenceCategoryType CategoryType
        {
            get { return SystemPreferenceCategoryType.SageNetworkProductTypePreference; }
        }
    }
}
