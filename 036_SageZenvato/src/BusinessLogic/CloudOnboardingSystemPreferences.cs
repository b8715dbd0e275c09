/*
 * Wraps six cloud onboarding system preferences, each behind a Lazy loader that reads its value
 * from the preference store only when its property is first read or written. The public properties
 * go through the protected *Pref accessors, which force the load and return the SystemPreference
 * object that then holds any assigned value in memory. Save hands every Lazy to
 * SystemPreference.SaveLoadedPref, and Clear replaces all six loaders so the next access reads the
 * store again. DoesProductLicenseIDExist queries the store directly and needs no instance.
 */
using System;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// System preference entity object for Cloud Onboarding system preferences.
    /// </summary>
    public class CloudOnboardingSystemPreferences
    {
        /// <summary>
        /// These strings are the keys the preferences are stored under; they are passed to the
        /// loaders and to DoesSystemPreferenceExist.
        /// </summary>
        public const string USE_SAGE_ACCOUNT_LOGIN = "UseSageAccountLogin";
        private const string PRODUCT_LICENSE_ID = "50USProductLicenseID";
        private const string ACCOUNT_OWNER_CLOUDID = "AccountOwnerCloudID";
        private const string ACCOUNT_OWNER_EMAIL = "AccountOwnerEmail";
        private const string ACCOUNT_OWNER_SUBSCRIPTIONID = "AccountOwnerSubscription";
        private const string CLOUD_TENANT_ID = "CloudTenantID";

        /// <summary>
        /// Each field is replaced, never mutated, by InitializeSystemPreferenceLoaders, so holding
        /// a reference across Clear keeps the old, discarded preference.
        /// </summary>
        private Lazy<SystemPreference> m_productLicenseID;
        private Lazy<SystemPreference> m_accountOwnerCloudID;
        private Lazy<SystemPreference> m_accountOwnerEmail;
        private Lazy<SystemPreference> m_accountOwnerSubscription;
        private Lazy<SystemPreference> m_useSageAccountLogin;
        private Lazy<SystemPreference> m_cloudTenantID;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CloudOnboardingSystemPreferences()
        {
            InitializeSystemPreferenceLoaders();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Saves all the system preferences that have been loaded through the property accessors.
        /// </summary>
        public void Save()
        {
            // The Lazy wrapper itself is passed rather than its Value, so this method does not
            // itself trigger a load of any preference.
            SystemPreference.SaveLoadedPref(m_productLicenseID);
            SystemPreference.SaveLoadedPref(m_accountOwnerCloudID);
            SystemPreference.SaveLoadedPref(m_accountOwnerEmail);
            SystemPreference.SaveLoadedPref(m_accountOwnerSubscription);
            SystemPreference.SaveLoadedPref(m_useSageAccountLogin);
            SystemPreference.SaveLoadedPref(m_cloudTenantID);
        }

        /// <summary>
        /// Clear old preference object data
        /// </summary>
        public void Clear()
        {
            // Any values assigned but not yet saved live in the old Lazy objects and are dropped
            // here; the next read returns what the store holds.
            InitializeSystemPreferenceLoaders();
        }

        /// <summary>
        /// Checks the store by key directly, bypassing the loaders, so it reflects stored data and
        /// not unsaved assignments on any instance.
        /// </summary>
        public static bool DoesProductLicenseIDExist()
        {
            return SystemPreference.DoesSystemPreferenceExist(PRODUCT_LICENSE_ID);
        }

        /// <summary>
        /// Cloud Product License Id
        /// </summary>
        public string ProductLicenseID
        {
            get { return ProductLicenseIDPref.Text; }
            // Writing also forces the lazy load first, so the preference object exists to carry
            // the new value until Save is called.
            set { ProductLicenseIDPref.TextWithTrim = value; }
        }

        /// <summary>
        /// Cloud Account Owner's CloudId
        /// </summary>
        public string AccountOwnerCloudID
        {
            get { return AccountOwnerCloudIDPref.Text; }
            set { AccountOwnerCloudIDPref.TextWithTrim = value; }
        }

        /// <summary>
        /// Cloud Account Owner's Email address
        /// </summary>
        public string AccountOwnerEmail
        {
            get { return AccountOwnerEmailPref.Text; }
            set { AccountOwnerEmailPref.TextWithTrim = value; }
        }

        /// <summary>
        /// Cloud Account Owner's subscription Id  
        /// </summary>
        public string AccountOwnerSubscription
        {
            get { return AccountOwnerSubscriptionPref.Text; }
            set { AccountOwnerSubscriptionPref.TextWithTrim = value; }
        }

        /// <summary>
        /// Sage Account Login preference.
        /// </summary>
        public bool UseSageAccountLogin
        {
            // The flag is kept as a number in the store; its loader supplies false as the default.
            get { return UseSageAccountLoginPref.GetNumberAsBool(); }
            set { UseSageAccountLoginPref.SetBoolAsNumber(value); }
        }

        /// <summary>
        /// Cloud Tenant Id preference.
        /// </summary>
        public string CloudTenantID
        {
            get { return CloudTenantIDPref.Text; }
            set { CloudTenantIDPref.TextWithTrim = value; }
        }

        #endregion

        #region Internal/Protected/Private Methods

        protected SystemPreference ProductLicenseIDPref
        {
            get { return m_productLicenseID.Value; }
        }

        protected SystemPreference AccountOwnerCloudIDPref
        {
            get { return m_accountOwnerCloudID.Value; }
        }

        protected SystemPreference AccountOwnerEmailPref
        {
            get { return m_accountOwnerEmail.Value; }
        }

        protected SystemPreference AccountOwnerSubscriptionPref
        {
            get { return m_accountOwnerSubscription.Value; }
        }

        protected SystemPreference UseSageAccountLoginPref
        {
            get { return m_useSageAccountLogin.Value; }
        }

        protected SystemPreference CloudTenantIDPref
        {
            get { return m_cloudTenantID.Value; }
        }

        /// <summary>
        /// Read inside the loader lambdas, so it is evaluated when each preference is first loaded,
        /// not when the loaders are built.
        /// </summary>
        protected SystemPreferenceCategoryType CategoryType
        {
            get { return SystemPreferenceCategoryType.CloudOnboarding; }
        }

        /// <summary>
        /// Runs from the constructor and from Clear; text preferences default to string.Empty and
        /// the login flag to false when the loader runs.
        /// </summary>
        private void InitializeSystemPreferenceLoaders()
        {
            m_productLicenseID = new Lazy<SystemPreference>(() =>
            SystemPreference.LoadTextPreference(PRODUCT_LICENSE_ID, CategoryType, string.Empty));

            m_accountOwnerCloudID = new Lazy<SystemPreference>(() =>
            SystemPreference.LoadTextPreference(ACCOUNT_OWNER_CLOUDID, CategoryType, string.Empty));

            m_accountOwnerEmail = new Lazy<SystemPreference>(() =>
            SystemPreference.LoadTextPreference(ACCOUNT_OWNER_EMAIL, CategoryType, string.Empty));

            m_accountOwnerSubscription = new Lazy<SystemPreference>(() =>
            SystemPreference.LoadTextPreference(ACCOUNT_OWNER_SUBSCRIPTIONID, CategoryType, string.Empty));

            m_useSageAccountLogin = new Lazy<SystemPreference>(() =>
            SystemPreference.LoadBoolPreference(USE_SAGE_ACCOUNT_LOGIN, CategoryType, false));

            m_cloudTenantID = new Lazy<SystemPreference>(() =>
             SystemPreference.LoadTextPreference(CLOUD_TENANT_ID, CategoryType, string.Empty));
        }

        #endregion
    }
}
