using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.Zenvato.DataAccess;


namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Front end for the conversion: owns the QuickBooks connection adapter and forwards its
    /// progress events to listeners.
    /// </summary>
    public class QuickBooksConversionModel
    {
        #region Member data

        /// <summary>
        /// Handles all communication with QuickBooks.
        /// </summary>
        QuickBooksToZenvatoAdapter m_qbToPAWAdapter = null;

        /// <summary>
        /// The parameters used for the conversion.
        /// </summary>
        private QuickBooksConversionParameters m_conversionParameters = QuickBooksConversionParameters.Instance;

        #region static member data

        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        static string s_Version;

        #endregion static member data

        #endregion

        #region events
        /// <summary>
        /// Allows the loading operation to report progress to the consumer.
        /// </summary>
        public event CachingStatusHandler CachingProgress;

        /// <summary>
        /// Allows the importing operation to report progress to the consumer.
        /// </summary>
        public event ImportProgressHandler MappingProgress;

        /// <summary>
        /// Allows the loading operation to report progress to the consumer.
        /// </summary>
        public event CachingProgressHandler LoadingProgress;

        /// <summary>
        /// Allows the post journal operation to report success/completion and report any errors to the consumer.
        /// </summary>
        public event PostJournalHandler PostJournals;
        #endregion

        #region Constructors
        public QuickBooksConversionModel()
        {
        }


        #endregion

        #region Properties

        /// <summary>
        /// Exposed to Clients.
        /// </summary>
        public QuickBooksToZenvatoAdapter QBToPAWAdapter
        {
            get { return m_qbToPAWAdapter; }
            set { m_qbToPAWAdapter = value; }
        }




        /// <summary>
        /// Exposes the parameters object - QuickBooksParameters to the clients.
        /// </summary>
        public QuickBooksConversionParameters Parameters
        {
            get { return m_conversionParameters; }
            set { m_conversionParameters = value; }
        }

        public string CompanyShortName
        {
            get
            {
                // Returns empty before ConnectToCompanyAsync has created the adapter.
                if (QBToPAWAdapter == null) return string.Empty;
                return QBToPAWAdapter.CompanyShortName;
            }
        }
        public string CompanyLongName
        {
            get
            {
                if (QBToPAWAdapter == null) return string.Empty;
                return QBToPAWAdapter.CompanyLongName;
            }
        }

        public static string Version
        {
            get { return QuickBooksConversionModel.s_Version; }
            set { QuickBooksConversionModel.s_Version = value; }
        }
        #endregion

        #region public methods


        /// <summary>
        /// Loads all entities asynchronously
        /// </summary>
        public void LoadAllEntitiesAsync()
        {
            // Throws NullReferenceException if called before ConnectToCompanyAsync; the same holds
            // for the other pass-through methods.
            m_qbToPAWAdapter.LoadAllEntitiesAsync();
        }
        /// <summary>
        /// Passes Caching progress onto whomever is listening
        /// </summary>
        private void m_qbToPAWAdapter_LoadingProgress(object sender, DataCachingProgressEventArgs e)
        {

            // Events are raised through the helper so listeners are notified as the helper
            // dispatches them, not directly from the loading code.
            ConversionAsyncHelper.SendConversionEvent(LoadingProgress, sender, e);
        }

        /// <summary>
        /// Resets the static values and objects held by the entity adapters.
        /// </summary>
        public void ResetStaticObjects()
        {            
            // Static caches survive between runs, so they must be reset before converting another
            // company or stale keys and duplicate hash entries remain.
            ChartofAccountsAdapter.InitializeStaticValues();
            CustomerJobAdapter.InitializeStaticValues();
            EmployeeAdapter.InitializeStaticValues();
            InventoryItemAdapter.InitializeStaticValues();            
            VendorAdapter.InitializeStaticValues();
            ZenvatoEntityAdapter.InitializeStaticObjects();

        }
        public SortedList GenerateChartIDs()
        {
            return m_qbToPAWAdapter.GenerateChartIDs();
        }
        /// <summary>
        /// This method closes the QB company after auto import.
        /// </summary>
        public void CloseCompany()
        {
            if (m_qbToPAWAdapter != null)
            {
                // Safe to call before connecting; nothing happens when no adapter exists.
                m_qbToPAWAdapter.CloseQBCompany();
            }
        }

        /// <summary>
        /// Maps all entities
        /// </summary>
        public void MapAllEntities()
        {
            m_qbToPAWAdapter.MapAllEntities();
        }

        /// <summary>
        /// Passes journal posting results onto whomever is listening
        /// </summary>
        private void m_qbToPAWAdapter_PostJournals(object sender, PostJournalsArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(PostJournals, sender, e);
        }

        /// <summary>
        /// Passes Mapping progress onto whomever is listening
        /// </summary>
        private void m_qbToPAWAdapter_MappingProgress(object sender, ImportProgressEventArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(MappingProgress, sender, e);
        }


       
        
        /// <summary>
        /// Returns total number of records in the QuickBooks company
        /// </summary>
        /// <returns>Int - Returns total number of records in the QuickBooks company</returns>
        public int GetTotalRecordCount()
        {
            return m_qbToPAWAdapter.GetTotalRecordCount();
        }

        
        public int GetEntityRecordCount(string entity)
        {
            return m_qbToPAWAdapter.GetEntityRecordCount(entity);
        }
        
        public SortedList GenerateListIDs(string key)
        {
            return m_qbToPAWAdapter.GenerateListIDs(key);
        }

        /// <summary>
        /// Connect to a QuickBooks company - this is an asynchronous operation
        /// </summary>
        public void ConnectToCompanyAsync()
        {
            //Create an instance of the QuickBooksZenvatoAdapter which will connect to the QuickBooks file.
            m_qbToPAWAdapter = new QuickBooksToZenvatoAdapter(this.Parameters.DataPath);

            //attach to interesting events of interest
            m_qbToPAWAdapter.LoadingProgress += new CachingProgressHandler(m_qbToPAWAdapter_LoadingProgress);
            m_qbToPAWAdapter.MappingProgress += new ImportProgressHandler(m_qbToPAWAdapter_MappingProgress);
            m_qbToPAWAdapter.PostJournals += new PostJournalHandler(m_qbToPAWAdapter_PostJournals);
            m_qbToPAWAdapter.CachingProgress += new CachingStatusHandler(m_qbToPAWAdapter_CachingProgress);
            // Returns at once; results come back through the attached events.
            m_qbToPAWAdapter.ConnectToCompanyAsync();

        }
        /// <summary>
        /// this function creates a string of options to pass to the import wizard
        /// options created include silent, notran, or datefirst, depending on if we're mapping transactions or if we're
        /// mapping from a certain date User selection.
        /// </summary>
        /// <returns></returns>
        string GetOptions()
        {
            // Always starts with "silent"; e.g. mapping transactions from a date gives
            // "silent;datefirst=<date>", and no transactions gives "silent;notran".
            StringBuilder stb = new StringBuilder();
            stb.Append("silent");
            if (!QuickBooksConversionParameters.Instance.MapTransactions)
            {
                stb.Append(";").Append("notran");
            }
            else if(QuickBooksConversionParameters.Instance.TransactionsFromDate!=string.Empty)
            {
                //datefirst is transarction date after which we should map the Transarctions
                stb.Append(";").AppendFormat("datefirst={0}", QuickBooksConversionParameters.Instance.TransactionsFromDate);
            }
            return stb.ToString();
        }
       
        #endregion

        #region private methods
        /// <summary>
        /// Passes Caching progress onto whomever is listening
        /// </summary>
        private void m_qbToPAWAdapter_CachingProgress(object sender, CachingStatusEventArgs e)
        {

            ConversionAsyncHelper.SendConversionEvent(CachingProgress, sender, e);
        }

        #endregion

        #region "Work around" methods

        /// <summary>
        /// Creates the Zenvato file. 
        /// 
        /// We pass the window handle along so that the company creation remains visible within the
        /// context of the main window.        
        /// </summary>
        /// <param name="handle">A Win32 handle used to bring forward and activate the wizard.</param>
        /// <param name="theCompanyGuid">The Guid for the company we are creating.</param>
        public void CreateZenvatoCompany(IntPtr handle, Guid theCompanyGuid)
        {
            //set the parent handle - we need this to hold the exchange object open while the Wizard 
            //Add company and open action runs, because we haven't actually closed the QB file.
            QuickBooksToZenvatoAdapter.WizardHandle = handle;
            
            m_qbToPAWAdapter.CreateZenvatoCompany(handle, theCompanyGuid);
        }

        /// <summary>
        /// Detects a mismatch between the communication library version that this release expects
        /// and the library version that is actually loaded.  Older libraries do not support features
        /// such as retrieving a wait handle when the QB company is closed.
        /// </summary>
        public bool ValidateCommunicationLibraryVersion(out string message)
        {
            bool valid = true;
            message = string.Empty;

            //now we need to construct a QB communication object to determine the version being loaded
            string loadedLibraryVersion = string.Empty;
            // A separate adapter is opened just to read the loaded library version, and closed
            // afterwards.
            QuickBooksToZenvatoAdapter tempAdapter = new QuickBooksToZenvatoAdapter(this.Parameters.DataPath);

            if (!tempAdapter.QBAdapter.Connection.ValidateReaderLibraryVersion(out loadedLibraryVersion))
            {
                valid = false;
                message = string.Format("Sage 50 loaded an incompatible version of the OfficeQ6 QuickBooks communication library. This communication library is used to access your QuickBooks company data. Version {0} of this tool was loaded, but Sage 50 requires version {1} or higher to properly convert QuickBooks companies.  Please contact Sage Customer Support for assistance in resolving this issue.",
                            loadedLibraryVersion,
                            QuickBooksConnection.REQUIRED_OFFICEQ6_VERSION);
            }
            // Runs whether or not the check passed, so the check leaves no company open.
            tempAdapter.CloseQBCompany();
            return valid;
        }


        #endregion
    }
}
