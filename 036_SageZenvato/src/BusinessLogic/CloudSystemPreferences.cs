using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's link to one cloud system (banking, payments...): the cloud organisation and
    /// company it is registered as, the administrator's e-mail and the access signing key, kept as
    /// system preferences under the names and category the system gives. Each preference is read
    /// on first use; Save writes those read or set.
    /// </summary>
    public abstract class CloudSystemPreferences
    {
        private SystemPreference m_organizationPref;
        private SystemPreference m_companyPref;
        private SystemPreference m_adminEmailPref;
        private SystemPreference m_accessSigningKeyPref;

        protected CloudSystemPreferences()
        {
        }

        protected abstract string OrganizationKey { get; }

        protected abstract string CompanyKey { get; }

        protected abstract string AdminEmailKey { get; }

        protected abstract string AccessSigningKey { get; }

        protected abstract LogFile.LogCategory LogFileCategory { get; }

        /// <summary>The cloud system's name, for the log.</summary>
        protected abstract string CloudSystem { get; }

        protected abstract SystemPreferenceCategoryType CategoryType { get; }

        public string OrganizationId
        {
            get { return Pref(ref m_organizationPref, OrganizationKey).Text; }
            set { Pref(ref m_organizationPref, OrganizationKey).Text = value; }
        }

        public string CompanyId
        {
            get { return Pref(ref m_companyPref, CompanyKey).Text; }
            set { Pref(ref m_companyPref, CompanyKey).Text = value; }
        }

        public string AdminEmail
        {
            get { return Pref(ref m_adminEmailPref, AdminEmailKey).Text; }
            set { Pref(ref m_adminEmailPref, AdminEmailKey).Text = value; }
        }

        /// <summary>The access signing key the cloud system gave the company.</summary>
        public string ReadKey()
        {
            return Pref(ref m_accessSigningKeyPref, AccessSigningKey).Text;
        }

        /// <summary>Keeps a new access signing key (stored at once).</summary>
        public void WriteKey(string key)
        {
            SystemPreference pref = Pref(ref m_accessSigningKeyPref, AccessSigningKey);
            pref.Text = key;
            pref.Save();
        }

        public virtual void Save()
        {
            SaveLoadedPref(m_organizationPref);
            SaveLoadedPref(m_companyPref);
            SaveLoadedPref(m_adminEmailPref);
            SaveLoadedPref(m_accessSigningKeyPref);
            ZenvatoLogFile.Instance.InfoFormat(LogFileCategory, "{0} settings saved (organization {1}, company {2}).", CloudSystem, OrganizationId, CompanyId);
        }

        /// <summary>Forgets the values read, so that the next read loads them again.</summary>
        public virtual void Clear()
        {
            m_organizationPref = null;
            m_companyPref = null;
            m_adminEmailPref = null;
            m_accessSigningKeyPref = null;
        }

        /// <summary>Removes the link: the stored organisation, company, e-mail and key.</summary>
        public void DeleteAll()
        {
            foreach (string name in new[] { OrganizationKey, CompanyKey, AdminEmailKey, AccessSigningKey })
            {
                SystemPreference.DeletePreferenceIfExists(name);
            }
            Clear();
            ZenvatoLogFile.Instance.InfoFormat(LogFileCategory, "{0} settings removed.", CloudSystem);
        }

        /// <summary>Saves a preference that was read or set (one never touched is null and not written).</summary>
        protected void SaveLoadedPref(SystemPreference pref)
        {
            SystemPreference.SaveLoadedPref(pref);
        }

        private SystemPreference Pref(ref SystemPreference pref, string name)
        {
            if (pref == null)
            {
                pref = SystemPreference.LoadTextPreference(name, CategoryType, string.Empty);
            }
            return pref;
        }
    }
}
