/*
 * Keeps the PriteBex integration's settings as SystemPreference records under one category:
 * tenant, instance, subscription and licence ids, payslip delivery and employee sync modes, and
 * three dates. Each record loads on first access and is then cached in a field. The public
 * properties read and write through protected getters. These getters create the record, load it if
 * its key exists in the store, and otherwise seed a default. Save writes back only the records
 * touched since construction or the last Clear, and Clear drops the cache so the next access
 * reloads from the store. The two static methods delete stored keys directly, without going
 * through any instance.
 */
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using System;
namespace Sage.Zenvato.BusinessLogic.PriteBex
{
    /// <summary>
    /// This class provides ability to load and save PriteBex system preferences.
    /// </summary>
    public class PriteBexSystemPreferences
    {
        /// <summary>
        /// Store keys for each preference; the key string, not the field name, ties a field to its
        /// stored record, so changing a constant's value makes the getter look up a different
        /// record than before.
        /// </summary>
        private const String TENANT_ID = "PriteBexTenantID";
        private const String PRODUCT_INSTANCE_ID = "PriteBexProductInstanceID";
        private const String HR_PRODUCT_SUBSCRIPTION_ID = "PriteBexProductSubscriptionID";
        private const String PY_PRODUCT_SUBSCRIPTION_ID = "PriteBexPyrlProdSubscriptionID";
        
        private const String PAYSLIP_DELIVERY = "PriteBexPayslipDelivery";
        private const String EMPLOYEE_SYNC = "PriteBexEmployeeSync";
        /// <summary>
        /// PAYSLIP_LASTTIME is the key behind the general last-sync date (m_lastTimeSync and
        /// LastSync), not a payslip-only value.
        /// </summary>
        private const String PAYSLIP_LASTTIME = "PriteBexLastTimeSync";
        private const String PRITEBEX_START = "PriteBexOnboardingDate";
        private const String PRITEBEX_EXPIRES = "PriteBexSubscriptionExpiresDate";
        /// <summary>
        /// PRODUCT_LICENSE_ID backs the HR licence record and PAYROLL_LICENSE_ID the payroll one,
        /// as paired in HRProductLicenseIdPref and PYProductLicenseIdPref below.
        /// </summary>
        private const String PRODUCT_LICENSE_ID = "PriteBexProductLicenseId";
        private const String PAYROLL_LICENSE_ID = "PriteBexPyrlProductLicenseId";

        /// <summary>
        /// Cached records stay null until their getter first runs, and Clear resets them to null; a
        /// null field is what makes Save skip that preference.
        /// </summary>
        private SystemPreference m_tenantID;
        private SystemPreference m_productInstanceId;
        private SystemPreference m_hrProductSubscriptionId;
        private SystemPreference m_pyProductSubscriptionId;
        
        private SystemPreference m_payslipDelivery;
        private SystemPreference m_employeeSync;
        private SystemPreference m_lastTimeSync;
        private SystemPreference m_onboardingDate;
        private SystemPreference m_subscriptionExpiresDate;
        private SystemPreference m_pyProductLicenseId;
        private SystemPreference m_hrProductLicenseId;

        public PriteBexSystemPreferences()
        {
        }

        /// <summary>
        /// Passes every record loaded or created since construction or the last Clear to its Save,
        /// one after another, with no transaction opened here. A preference never read or set
        /// through this instance stays null and is not written, so its stored value is left alone.
        /// Reading a property counts as touching it, so a missing key read once gets its default
        /// written on Save. If one Save throws, the records after it in this list are not saved.
        /// </summary>
        public void Save()
        {           
            SaveLoadedPref(m_tenantID);
            SaveLoadedPref(m_productInstanceId);
            SaveLoadedPref(m_hrProductSubscriptionId);
            SaveLoadedPref(m_pyProductSubscriptionId);
            
            SaveLoadedPref(m_payslipDelivery);
            SaveLoadedPref(m_employeeSync);
            SaveLoadedPref(m_lastTimeSync);
            SaveLoadedPref(m_onboardingDate);
            SaveLoadedPref(m_subscriptionExpiresDate);
            SaveLoadedPref(m_pyProductLicenseId);
            SaveLoadedPref(m_hrProductLicenseId);
        }

        /// <summary>
        /// Drops all cached records without saving, so changes made through the setters since the
        /// last Save are lost and the next access reloads each record from the store.
        /// </summary>
        public void Clear()
        {
            m_tenantID = null;
            m_productInstanceId = null;
            m_hrProductSubscriptionId = null;
            m_pyProductSubscriptionId = null;
            
            m_payslipDelivery = null;
            m_employeeSync = null;
            m_lastTimeSync = null;
            m_onboardingDate = null;
            m_subscriptionExpiresDate = null;
            m_pyProductLicenseId = null;
            m_hrProductLicenseId = null;
        }

        /// <summary>
        /// The null check is how untouched preferences are left out of Save.
        /// </summary>
        protected void SaveLoadedPref(SystemPreference pref)
        {
            if (pref != null)
            {
                pref.Save();
            }
        }

        /// <summary>
        /// The first get or set on an instance triggers the load for this key; set writes through
        /// TextWithTrim and get reads Text, and the other text properties work the same way.
        /// </summary>
        public String TenantID
        {
            get { return TenantIDPref.Text; }
            set { TenantIDPref.TextWithTrim = value; }
        }

        public String ProductInstanceId
        {
            get { return ProductInstanceIdPref.Text; }
            set { ProductInstanceIdPref.TextWithTrim = value; }
        }

        public String HRProductSubscriptionId
        {
            get { return HRProductSubscriptionIdPref.Text; }
            set { HRProductSubscriptionIdPref.TextWithTrim = value; }
        }

        public String PYProductSubscriptionId
        {
            get { return PYProductSubscriptionIdPref.Text; }
            set { PYProductSubscriptionIdPref.TextWithTrim = value; }
        }

        /// <summary>
        /// The enum is stored as its integer value; when the key is absent the getter seeds Number
        /// 0, so reading before anything is stored returns the enum value cast from 0.
        /// </summary>
        public PriteBexModel.PayslipDeliverySettings PayslipDelivery
        {
            get { return (PriteBexModel.PayslipDeliverySettings)PayslipDeliveryPref.Number; }
            set { PayslipDeliveryPref.Number = (int)value; }
        }

        public PriteBexModel.EmployeeSyncSettings EmployeeSync
        {
            get { return (PriteBexModel.EmployeeSyncSettings)EmployeeSyncPref.Number; }
            set { EmployeeSyncPref.Number = (int)value; }
        }

        /// <summary>
        /// The .Value calls in the date properties rely on each date getter below always assigning
        /// DateTime after loading. The setters store the value as passed, including any time of
        /// day. Only values that go through a getter's initial load are cut to the date.
        /// </summary>
        public DateTime LastSync
        {
            get { return LastSyncPref.DateTime.Value; }
            set { LastSyncPref.DateTime = value; }
        }

        public DateTime OnboardingDate
        {
            get { return OnboardingDatePref.DateTime.Value; }
            set { OnboardingDatePref.DateTime = value; }
        }

        public DateTime SubscriptionExpiresDate
        {
            get { return SubscriptionExpiresDatePref.DateTime.Value; }
            set { SubscriptionExpiresDatePref.DateTime = value; }
        }

        /// <summary>
        /// Removes the stored record by key only; an instance that has already cached its tenant
        /// record keeps it, and a later Save on that instance still passes it to
        /// SystemPreference.Save.
        /// </summary>
        public static void DeleteTenantID()
        {
            if (SystemPreference.DoesSystemPreferenceExist(TENANT_ID))
            {
                SystemPreference.DeleteSystemPreference(TENANT_ID);
            }
        }

        public static void DeleteProductInstanceID()
        {
            if (SystemPreference.DoesSystemPreferenceExist(PRODUCT_INSTANCE_ID))
            {
                SystemPreference.DeleteSystemPreference(PRODUCT_INSTANCE_ID);
            }
        }

        public String PYProductLicenseId
        {
            get {
                return PYProductLicenseIdPref.Text; 
            }
            set {
                PYProductLicenseIdPref.TextWithTrim = value;
            }
        }

        public String HRProductLicenseId
        {
            get
            {
                return HRProductLicenseIdPref.Text;
            }
            set {
                HRProductLicenseIdPref.TextWithTrim = value;
            }
        }

        /// <summary>
        /// Creates the tenant record on first use with this class's category. It loads the record
        /// when the key exists and otherwise seeds empty text so Text has a defined value; the
        /// other text getters follow the same pattern with their own keys.
        /// </summary>
        protected SystemPreference TenantIDPref
        {
            get
            {
                if (m_tenantID == null)
                {
                    m_tenantID = new SystemPreference(TENANT_ID, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(TENANT_ID))
                    {
                        m_tenantID.Load(TENANT_ID);
                    }
                    else
                    {
                        m_tenantID.TextWithTrim = String.Empty;
                    }
                }

                return m_tenantID;
            }
        }

        protected SystemPreference ProductInstanceIdPref
        {
            get
            {
                if (m_productInstanceId == null)
                {
                    m_productInstanceId = new SystemPreference(PRODUCT_INSTANCE_ID, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PRODUCT_INSTANCE_ID))
                    {
                        m_productInstanceId.Load(PRODUCT_INSTANCE_ID);
                    }
                    else
                    {
                        m_productInstanceId.TextWithTrim = String.Empty;
                    }
                }

                return m_productInstanceId;
            }
        }

        protected SystemPreference HRProductSubscriptionIdPref
        {
            get
            {
                if (m_hrProductSubscriptionId == null)
                {
                    m_hrProductSubscriptionId = new SystemPreference(HR_PRODUCT_SUBSCRIPTION_ID, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(HR_PRODUCT_SUBSCRIPTION_ID))
                    {
                        m_hrProductSubscriptionId.Load(HR_PRODUCT_SUBSCRIPTION_ID);
                    }
                    else
                    {
                        m_hrProductSubscriptionId.TextWithTrim = String.Empty;
                    }
                }

                return m_hrProductSubscriptionId;
            }
        }

        protected SystemPreference PYProductSubscriptionIdPref
        {
            get
            {
                if (m_pyProductSubscriptionId == null)
                {
                    m_pyProductSubscriptionId = new SystemPreference(PY_PRODUCT_SUBSCRIPTION_ID, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PY_PRODUCT_SUBSCRIPTION_ID))
                    {
                        m_pyProductSubscriptionId.Load(PY_PRODUCT_SUBSCRIPTION_ID);
                    }
                    else
                    {
                        m_pyProductSubscriptionId.TextWithTrim = String.Empty;
                    }
                }

                return m_pyProductSubscriptionId;
            }
        }

        /// <summary>
        /// Numeric settings seed 0 when the key is absent, which the enum properties above cast
        /// directly.
        /// </summary>
        protected SystemPreference PayslipDeliveryPref
        {
            get
            {
                if (m_payslipDelivery == null)
                {
                    m_payslipDelivery = new SystemPreference(PAYSLIP_DELIVERY, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PAYSLIP_DELIVERY))
                    {
                        m_payslipDelivery.Load(PAYSLIP_DELIVERY);
                    }
                    else
                    {
                        m_payslipDelivery.Number = 0;
                    }
                }

                return m_payslipDelivery;
            }
        }

        protected SystemPreference EmployeeSyncPref
        {
            get
            {
                if (m_employeeSync == null)
                {
                    m_employeeSync = new SystemPreference(EMPLOYEE_SYNC, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(EMPLOYEE_SYNC))
                    {
                        m_employeeSync.Load(EMPLOYEE_SYNC);
                    }
                    else
                    {
                        m_employeeSync.Number = 0;
                    }
                }

                return m_employeeSync;
            }
        }

        /// <summary>
        /// Loads the last-sync date, or copies the onboarding date when nothing is stored. Reaching
        /// that fallback forces OnboardingDatePref to load or default as well. Example: with
        /// neither key stored, the first LastSync read sets both onboarding and last sync to the
        /// date from CompanyContext at midnight, and a following Save writes both records.
        /// </summary>
        protected SystemPreference LastSyncPref
        {
            get
            {
                if (m_lastTimeSync == null)
                {
                    m_lastTimeSync = new SystemPreference(PAYSLIP_LASTTIME, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PAYSLIP_LASTTIME))
                    {
                        m_lastTimeSync.Load(PAYSLIP_LASTTIME);
                    }

                    // This check runs after both the loaded and the freshly created branch, so a
                    // stored value with a time of day, say 14:30, comes back as midnight of the
                    // same date.
                    if (m_lastTimeSync.DateTime.HasValue)
                    {
                        m_lastTimeSync.DateTime = m_lastTimeSync.DateTime.Value.Date;
                    }
                    else
                    {
                        m_lastTimeSync.DateTime = OnboardingDatePref.DateTime;
                    }
                }

                return m_lastTimeSync;
            }
        }

        protected SystemPreference OnboardingDatePref
        {
            get
            {
                if (m_onboardingDate == null)
                {
                    m_onboardingDate = new SystemPreference(PRITEBEX_START, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PRITEBEX_START))
                    {
                        m_onboardingDate.Load(PRITEBEX_START);
                    }

                    if (m_onboardingDate.DateTime.HasValue)
                    {
                        m_onboardingDate.DateTime = m_onboardingDate.DateTime.Value.Date;
                    }
                    else
                    {
                        // The default is taken from
                        // CompanyContext.Instance.ServerLocalDateTimeExtrapolated at the moment of
                        // first access, not when the instance was constructed.
                        m_onboardingDate.DateTime = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.ServerLocalDateTimeExtrapolated.Date;
                    }
                }

                return m_onboardingDate;
            }
        }

        protected SystemPreference SubscriptionExpiresDatePref
        {
            get
            {
                if (m_subscriptionExpiresDate == null)
                {
                    m_subscriptionExpiresDate = new SystemPreference(PRITEBEX_EXPIRES, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PRITEBEX_EXPIRES))
                    {
                        m_subscriptionExpiresDate.Load(PRITEBEX_EXPIRES);
                    }

                    if (m_subscriptionExpiresDate.DateTime.HasValue)
                    {
                        m_subscriptionExpiresDate.DateTime = m_subscriptionExpiresDate.DateTime.Value.Date;
                    }
                    else
                    {
                        // DateTime.MinValue is seeded when no expiry date is stored, so
                        // SubscriptionExpiresDate returns that value instead of failing on .Value.
                        m_subscriptionExpiresDate.DateTime = System.DateTime.MinValue;
                    }
                }

                return m_subscriptionExpiresDate;
            }
        }

        protected SystemPreference PYProductLicenseIdPref
        {
            get {

                if (m_pyProductLicenseId == null)
                {
                    m_pyProductLicenseId = new SystemPreference(PAYROLL_LICENSE_ID, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PAYROLL_LICENSE_ID))
                    {
                        m_pyProductLicenseId.Load(PAYROLL_LICENSE_ID);
                    }
                    else
                    {
                        m_pyProductLicenseId.TextWithTrim = String.Empty;
                    }
                }

                return m_pyProductLicenseId;
            }
        }

        protected SystemPreference HRProductLicenseIdPref
        {
            get
            {
                if (m_hrProductLicenseId == null)
                {
                    m_hrProductLicenseId = new SystemPreference(PRODUCT_LICENSE_ID, this.CategoryType);

                    if (SystemPreference.DoesSystemPreferenceExist(PRODUCT_LICENSE_ID))
                    {
                        m_hrProductLicenseId.Load(PRODUCT_LICENSE_ID);
                    }
                    else
                    {
                        m_hrProductLicenseId.TextWithTrim = String.Empty;
                    }
                }

                return m_hrProductLicenseId;
            }
        }

        /// <summary>
        /// Every record created by the getters uses this category, while the static delete methods
        /// work by key alone.
        /// </summary>
        protected SystemPreferenceCategoryType CategoryType
        {
            get { return SystemPreferenceCategoryType.PriteBexProductTypePreference; }
        }
    }
}
