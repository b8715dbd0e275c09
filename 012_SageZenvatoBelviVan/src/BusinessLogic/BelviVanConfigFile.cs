/*
 * Reads upload and login settings from the s1config.ini file in the open company's data folder and
 * caches each one on first read. Instance builds the object lazily and subscribes to
 * CompanyContext.CompanyClosed. The handler drops the instance and unsubscribes, so the first
 * access after a company change builds a new object with the new data path and rereads every
 * setting. Each property keeps a nullable field that stays null until its first get, after which
 * that instance does not consult the file again for it.
 */
using System;
using System.Globalization;
using System.IO;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.Zenvato.BelviVan.BusinessLogic
{

    public class BelviVanConfigFile : ConfigFile
    {
        #region Private Constants
        /// <summary>
        /// Combined with the company data path in the constructor to name the file the settings are
        /// read from.
        /// </summary>
        private const string CONFIG_FILENAME        = "s1config.ini";

        // S1 Upload related settings
        private const string UPLOAD_SECTION         = "UPLOAD";
        /// <summary>
        /// Both count keys are read as strings and parsed with Convert.ToInt32; when a key is
        /// absent, MOST_RECENT_COUNT is used instead.
        /// </summary>
        private const string NUM_UPLOADCUSTS_KEY    = "NumberCustomersToUpload";
        private const string NUM_UPLOADITEMS_KEY    = "NumberItemsToUpload";
        private const string ASYNC_UPLOADS_KEY      = "MultiTaskUploads"; // Indicates whether to perform TPL
        private const string UPLOAD_TRACKING_KEY    = "TrackResultsForUploads"; // Indicates whether to track TPL results

        // General settings
        private const string GENERAL_SECTION        = "GENERAL";
        private const string RESET_LOGIN_KEY        = "ResetLogin";

        /// <summary>
        /// Default for both upload counts, passed to the lookup as the string "100".
        /// </summary>
        private const int    MOST_RECENT_COUNT      = 100;
        #endregion Private Constants

        #region Private Member Vars

        /// <summary>
        /// Null means not read yet; once set, the value holds until the instance is dropped.
        /// </summary>
        private int?   m_numCustomers;
        private int?   m_numItems;
        private bool?  m_asyncUploads;
        private bool?  m_trackUploads;
        private bool?  m_resetLogin;
        
        #endregion Private Member Vars
               
        #region Singleton Instance

        // Implemented as singleton; the instance is released when the company closes.
        private  static BelviVanConfigFile ms_instance = null;
        public static BelviVanConfigFile Instance
        {
            get
            {
                // The CompanyClosed subscription is made only when an instance is created, so
                // there is one per instance, and the handler removes it.
                if (null == ms_instance)
                {
                    ms_instance = new BelviVanConfigFile();
                    CompanyContext.Instance.CompanyClosed += BelviVanConfigFile_CompanyClosed;
                }

                return ms_instance;
            }
        }

        /// <summary>
        /// Clearing the field makes the next Instance get build a fresh object for whichever
        /// company is opened next.
        /// </summary>
        private static void BelviVanConfigFile_CompanyClosed(object sender, EventArgs e)
        {
            ms_instance = null;
            CompanyContext.Instance.CompanyClosed -= BelviVanConfigFile_CompanyClosed;
        }
                
        #endregion Singleton Instance
        
        #region Public Properties
        public int NumRecentUploadItems
        {
            get
            {
                if (!m_numItems.HasValue)
                {
                    // An entry that is not an integer makes Convert.ToInt32 throw FormatException;
                    // the field then stays null, so each later get tries the parse again.
                    m_numItems = Convert.ToInt32(GetStringValue(UPLOAD_SECTION, NUM_UPLOADITEMS_KEY, 
                                                                     MOST_RECENT_COUNT.ToString(CultureInfo.CurrentCulture)));
                }

                return m_numItems.Value;
            }
        }

        public int NumRecentUploadCustomers
        {
            get
            {
                if (!m_numCustomers.HasValue)
                {
                    m_numCustomers= Convert.ToInt32(GetStringValue(UPLOAD_SECTION, NUM_UPLOADCUSTS_KEY,
                                                                   MOST_RECENT_COUNT.ToString(CultureInfo.CurrentCulture)));
                }

                return m_numCustomers.Value;
            }
        }

        public bool PerformAsyncUploads
        {
            get
            {
                if (!m_asyncUploads.HasValue)
                {
                    m_asyncUploads = GetBoolValue(UPLOAD_SECTION, ASYNC_UPLOADS_KEY, true);
                }
                return m_asyncUploads.Value;
            }
        }

        public bool TrackAsyncUploadResults
        {
            get
            {
                if (!m_trackUploads.HasValue)
                {
                    m_trackUploads = GetBoolValue(UPLOAD_SECTION, UPLOAD_TRACKING_KEY, true);    // default perform upload tracking
                }
                return m_trackUploads.Value;
            }
        }

        public bool ResetLogin
        {
            get
            {
                if (!m_resetLogin.HasValue)
                {
                    // Defaults to false; BelviVanOAuth reads this in its constructor to decide
                    // whether to drop the stored refresh token.
                    m_resetLogin = GetBoolValue(GENERAL_SECTION, RESET_LOGIN_KEY, false);
                }
                return m_resetLogin.Value;
            }
        }
        #endregion Public Properties

        #region Private Ctors
        /// <summary>
        /// Singleton class
        /// </summary>
        private BelviVanConfigFile()
        {
            // The data path is converted to its long form before the file name is appended, and it
            // is fixed at construction, so the file belongs to the company open at that moment.
            m_sConfigIniFile = Path.Combine(Win32.GetLongPathName(CompanyContext.Instance.CompanyDataPath), CONFIG_FILENAME);
        }
        #endregion Private Ctors
    }
}
