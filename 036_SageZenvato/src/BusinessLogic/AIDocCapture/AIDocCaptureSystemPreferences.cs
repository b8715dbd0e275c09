/*
 * Keeps the AI document capture customer id, parent id and email as text system preferences in the
 * AIDC category. Each value is loaded lazily on its first read or write and defaults to an empty
 * string. Save writes all three in one transaction, while Clear throws away the loaded or changed
 * values by rebuilding the loaders. The static Delete removes the stored preferences without
 * needing an instance.
 */
using System;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.AIDocCapture
{
    public class AIDocCaptureSystemPreferences
    {
        private const string CUSTOMER_ID = "AIDocCaptureCustomerId";
        private const string PARENT_ID = "AIDocCaptureParentId";
        private const string EMAIL = "AIDocCaptureEmail";

        /// <summary>
        /// Each Lazy holds a loaded preference, and InitializeSystemPreferenceLoaders replaces it
        /// with a new unloaded one.
        /// </summary>
        private Lazy<SystemPreference> m_customerId;
        private Lazy<SystemPreference> m_parentId;
        private Lazy<SystemPreference> m_email;

        public AIDocCaptureSystemPreferences()
        {
            InitializeSystemPreferenceLoaders();
        }

        #region Methods

        public void Save()
        {
            // The three saves are grouped in one transaction, so they commit together.
            TransactionHelper.RunInTransaction(
                   () =>
                   {
                       // SaveLoadedPref takes the Lazy wrapper itself, not its Value.
                       SystemPreference.SaveLoadedPref(m_customerId);
                       SystemPreference.SaveLoadedPref(m_parentId);
                       SystemPreference.SaveLoadedPref(m_email);
                   });
        }

        public void Clear()
        {
            // Rebuilding the loaders drops changes that were not saved, and the next access
            // reloads from storage. Stored values stay unchanged, which is what Delete is for.
            InitializeSystemPreferenceLoaders();
        }

        #endregion

        #region Static Methods

        public static void Delete()
        {
            // Runs in its own transaction and affects only storage, so an existing instance that
            // already loaded its values keeps the old ones until Clear is called.
            TransactionHelper.RunInTransaction(
               () =>
               {
                   DeleteCustomerId();
                   DeleteParentId();
                   DeleteEmail();
               });
        }

        private static void DeleteCustomerId()
        {
            SystemPreference.DeletePreferenceIfExists(CUSTOMER_ID);
        }

        private static void DeleteParentId()
        {
            SystemPreference.DeletePreferenceIfExists(PARENT_ID);
        }

        private static void DeleteEmail()
        {
            SystemPreference.DeletePreferenceIfExists(EMAIL);
        }
        #endregion

        #region Private Methods

        private void InitializeSystemPreferenceLoaders()
        {
            // The factory runs only on the first Value access, so building an instance does not
            // touch the store.
            m_customerId = new Lazy<SystemPreference>(() =>
            {
                return SystemPreference.LoadTextPreference(CUSTOMER_ID, CategoryType, string.Empty);
            });

            m_parentId = new Lazy<SystemPreference>(() =>
            {
                return SystemPreference.LoadTextPreference(PARENT_ID, CategoryType, string.Empty);
            });

            m_email = new Lazy<SystemPreference>(() =>
            {
                return SystemPreference.LoadTextPreference(EMAIL, CategoryType, string.Empty);
            });
        }
        #endregion

        #region Properties

        public string CustomerId
        {
            get { return CustomerIdPref.Text; }
            // The setter writes through TextWithTrim while the getter reads Text.
            set { CustomerIdPref.TextWithTrim = value; }
        }

        public string ParentId
        {
            get { return ParentIdPref.Text; }
            set { ParentIdPref.TextWithTrim = value; }
        }

        public string Email
        {
            get { return m_email.Value.Text; }
            set { m_email.Value.TextWithTrim = value; }
        }
        #endregion

        #region Protected Properties

        protected SystemPreference CustomerIdPref { get { return m_customerId.Value; } }
        protected SystemPreference ParentIdPref { get { return m_parentId.Value; } }
        protected SystemPreference EmailPref { get { return m_email.Value; } }

        /// <summary>
        /// Fixed for this class, so all three preferences share the AIDC category.
        /// </summary>
        protected SystemPreferenceCategoryType CategoryType
        {
            get { return SystemPreferenceCategoryType.enSPC_AIDC; }
        }
        #endregion

    }
}
