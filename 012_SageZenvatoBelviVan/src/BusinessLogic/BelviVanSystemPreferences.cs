/*
 * Keeps eight stored settings, each backed by its own SystemPreference under a fixed key: the
 * company, five LastCompleted* timestamps, whether the wizard is complete, and the last wizard
 * page number. The constructor reads nothing. Each protected *Pref getter builds and loads its
 * object on first use and caches it in a field, and the public properties read and write through
 * those getters. Save persists only the objects built so far, and Clear drops the cache so that
 * later reads load again.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    public class BelviVanSystemPreferences
    {
        /// <summary>
        /// Each key is both the name given to the SystemPreference constructor and the key checked
        /// with DoesSystemPreferenceExist and passed to Load. Renaming one means a value saved
        /// under the old key is no longer found.
        /// </summary>
        private const string COMPANY_KEY = "BelviVanCompany";
        private const string LAST_DOWNLOAD_KEY = "LastCompletedDownload";
        private const string LAST_UPLOAD_KEY = "LastCompletedCustomerUpload";
        private const string LAST_CUSTOMER_DOWNLOAD_KEY = "LastCompletedCustomerDownload";
        private const string WIZARD_COMPLETE_KEY = "BelviVanWizardComplete";
        private const string LAST_WIZARD_PAGE_KEY = "LastBelviVanWizardPage";
        private const string LAST_PRODUCT_DOWNLOAD_KEY = "LastCompletedProductDownload";
        private const string LAST_SERVICE_DOWNLOAD_KEY = "LastCompletedServiceDownload";

        #region Private Data Members
        /// <summary>
        /// Cached preference objects stay null until the matching *Pref getter first runs, and
        /// become null again after Clear. A null field is what tells Save to skip that setting.
        /// </summary>
        private SystemPreference m_companyPref;
        private SystemPreference m_lastDownloadPref;
        private SystemPreference m_lastUploadPref;
        private SystemPreference m_lastCustomerDownloadPref;
        private SystemPreference m_wizardCompletedPref;
        private SystemPreference m_lastWizardPagePref;
        private SystemPreference m_lastProductDownloadPref;
        private SystemPreference m_lastServiceDownloadPref;
        #endregion

        /// <summary>
        /// Does nothing, so no SystemPreference is built and no key is checked until a property is
        /// first used.
        /// </summary>
        public BelviVanSystemPreferences()
        {
        }

        #region Public Properties
        /// <summary>
        /// Setting Company goes through CompanyPref first, so the stored value is loaded (or
        /// defaulted to an empty string) before it is overwritten. The setter writes through
        /// TextWithTrim while the getter reads Text.
        /// </summary>
        public string Company
        {
            get { return this.CompanyPref.Text; }
            set { this.CompanyPref.TextWithTrim = value; }
        }

        /// <summary>
        /// Reads null when nothing was ever stored under LAST_DOWNLOAD_KEY, because the getter's
        /// default for a missing key is a null DateTime. The same holds for the other four
        /// LastCompleted* properties.
        /// </summary>
        public DateTime? LastCompletedDownload
        {
            get { return this.LastCompletedDownloadPref.DateTime; }
            set { this.LastCompletedDownloadPref.DateTime = value; }
        }

        public DateTime? LastCompletedUpload
        {
            get { return this.LastCompletedUploadPref.DateTime; }
            set { this.LastCompletedUploadPref.DateTime = value; }
        }

        public DateTime? LastCompletedCustomerDownload
        {
            get { return this.LastCompletedCustomerDownloadPref.DateTime; }
            set { this.LastCompletedCustomerDownloadPref.DateTime = value; }
        }

        public DateTime? LastCompletedProductDownload
        {
            get { return this.LastCompletedProductDownloadPref.DateTime; }
            set { this.LastCompletedProductDownloadPref.DateTime = value; }
        }

        public DateTime? LastCompletedServiceDownload
        {
            get { return this.LastCompletedServiceDownloadPref.DateTime; }
            set { this.LastCompletedServiceDownloadPref.DateTime = value; }
        }

        /// <summary>
        /// Stored as a number: SetBoolAsNumber on write and GetNumberAsBool on read. A missing key
        /// reads as false.
        /// </summary>
        public bool WizardCompleted
        {
            get { return this.WizardCompletedPref.GetNumberAsBool(); }
            set { this.WizardCompletedPref.SetBoolAsNumber(value); }
        }

        /// <summary>
        /// Reads 0 when nothing is stored. No range is checked here, so any int written is kept.
        /// </summary>
        public int LastWizardPage
        {
            get { return this.LastWizardPagePref.Number; }
            set { this.LastWizardPagePref.Number = value; }
        }

        #endregion Public Properties

        /// <summary>
        /// All eight *Pref getters share this shape. On the first call the getter builds the object
        /// under the BankPayeeData category. If the key already exists it loads it; otherwise it
        /// sets an in-memory default (false, an empty string, a null date or 0), which reaches
        /// storage only if Save is later called. Later calls return the cached object without
        /// checking the key again.
        /// </summary>
        protected SystemPreference WizardCompletedPref
        {
            get
            {
                if (m_wizardCompletedPref == null)
                {
                    m_wizardCompletedPref = new SystemPreference(WIZARD_COMPLETE_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    // The existence check comes before Load, so Load is only called for keys that
                    // are already present.
                    if (SystemPreference.DoesSystemPreferenceExist(WIZARD_COMPLETE_KEY))
                    {
                        m_wizardCompletedPref.Load(WIZARD_COMPLETE_KEY);
                    }
                    else
                    {
                        m_wizardCompletedPref.SetBoolAsNumber(false);
                    }
                }

                return m_wizardCompletedPref;
            }
        }

        protected SystemPreference CompanyPref
        {
            get
            {
                if (m_companyPref == null)
                {
                    // A company that was never stored reads as an empty string rather than null.
                    m_companyPref = new SystemPreference(COMPANY_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    if (SystemPreference.DoesSystemPreferenceExist(COMPANY_KEY))
                    {
                        m_companyPref.Load(COMPANY_KEY);
                    }
                    else
                    {
                        m_companyPref.Text = string.Empty;
                    }
                }
                return m_companyPref;
            }
        }

        protected SystemPreference LastCompletedDownloadPref
        {
            get
            {
                if (m_lastDownloadPref == null)
                {
                    m_lastDownloadPref = new SystemPreference(LAST_DOWNLOAD_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_DOWNLOAD_KEY))
                    {
                        m_lastDownloadPref.Load(LAST_DOWNLOAD_KEY);
                    }
                    else
                    {
                        m_lastDownloadPref.DateTime = null;
                    }
                }
                return m_lastDownloadPref;
            }
        }

        protected SystemPreference LastCompletedUploadPref
        {
            get
            {
                if (m_lastUploadPref == null)
                {
                    m_lastUploadPref = new SystemPreference(LAST_UPLOAD_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_UPLOAD_KEY))
                    {
                        m_lastUploadPref.Load(LAST_UPLOAD_KEY);
                    }
                    else
                    {
                        m_lastUploadPref.DateTime = null;
                    }
                }
                return m_lastUploadPref;
            }
        }

        protected SystemPreference LastCompletedCustomerDownloadPref
        {
            get
            {
                if (m_lastCustomerDownloadPref == null)
                {
                    m_lastCustomerDownloadPref = new SystemPreference(LAST_CUSTOMER_DOWNLOAD_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_CUSTOMER_DOWNLOAD_KEY))
                    {
                        m_lastCustomerDownloadPref.Load(LAST_CUSTOMER_DOWNLOAD_KEY);
                    }
                    else
                    {
                        m_lastCustomerDownloadPref.DateTime = null;
                    }
                }
                return m_lastCustomerDownloadPref;
            }
        }

        protected SystemPreference LastCompletedProductDownloadPref
        {
            get
            {
                if (m_lastProductDownloadPref == null)
                {
                    m_lastProductDownloadPref = new SystemPreference(LAST_PRODUCT_DOWNLOAD_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_PRODUCT_DOWNLOAD_KEY))
                    {
                        m_lastProductDownloadPref.Load(LAST_PRODUCT_DOWNLOAD_KEY);
                    }
                    else
                    {
                        m_lastProductDownloadPref.DateTime = null;
                    }
                }
                return m_lastProductDownloadPref;
            }
        }
        
        protected SystemPreference LastCompletedServiceDownloadPref
        {
            get
            {
                if (m_lastServiceDownloadPref == null)
                {
                    m_lastServiceDownloadPref = new SystemPreference(LAST_SERVICE_DOWNLOAD_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_SERVICE_DOWNLOAD_KEY))
                    {
                        m_lastServiceDownloadPref.Load(LAST_SERVICE_DOWNLOAD_KEY);
                    }
                    else
                    {
                        m_lastServiceDownloadPref.DateTime = null;
                    }
                }
                return m_lastServiceDownloadPref;
            }
        }

        protected SystemPreference LastWizardPagePref
        {
            get
            {
                if (m_lastWizardPagePref == null)
                {
                    m_lastWizardPagePref = new SystemPreference(LAST_WIZARD_PAGE_KEY, SystemPreferenceCategoryType.BankPayeeData);
                    if (SystemPreference.DoesSystemPreferenceExist(LAST_WIZARD_PAGE_KEY))
                    {
                        m_lastWizardPagePref.Load(LAST_WIZARD_PAGE_KEY);
                    }
                    else
                    {
                        m_lastWizardPagePref.Number = 0;
                    }
                }
                return m_lastWizardPagePref;
            }
        }

        /// <summary>
        /// Persists only the settings whose objects exist, that is, those read or written since
        /// construction or since the last Clear. Untouched settings are not saved, so calling Save
        /// on a fresh instance saves nothing. Example: after only LastWizardPage = 3, Save reaches
        /// pref.Save() just for m_lastWizardPagePref.
        /// </summary>
        public void Save()
        {
            SaveLoadedPref(this.m_companyPref);
            SaveLoadedPref(this.m_lastDownloadPref);
            SaveLoadedPref(this.m_lastUploadPref);
            SaveLoadedPref(this.m_lastCustomerDownloadPref);
            SaveLoadedPref(this.m_lastProductDownloadPref);
            SaveLoadedPref(this.m_lastServiceDownloadPref);
            SaveLoadedPref(this.m_wizardCompletedPref);
            SaveLoadedPref(this.m_lastWizardPagePref);
        }

        /// <summary>
        /// Drops every cached object without calling Save on it, so values set since the last Save
        /// are not passed to Save. The next property access rebuilds the setting and reloads it by
        /// its key.
        /// </summary>
        public void Clear()
        {
            m_companyPref = null;
            m_lastDownloadPref = null;
            m_lastUploadPref = null;
            m_lastCustomerDownloadPref = null;
            m_lastProductDownloadPref = null;
            m_lastServiceDownloadPref = null;
            m_wizardCompletedPref = null;
            m_lastWizardPagePref = null;
        }

        /// <summary>
        /// The null check lets Save skip settings whose getter never ran, instead of throwing on a
        /// null field.
        /// </summary>
        protected void SaveLoadedPref(SystemPreference pref)
        {
            if (pref != null)
            {
                pref.Save();
            }
        }
    }
}
