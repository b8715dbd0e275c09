using System;
using System.Collections;

using Sage.Zenvato.Import.QuickBooks.BusinessLogic;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.Zenvato.Common;


namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// This class controls the process of converting one QuickBooks file.
    /// </summary>
    public class QuickBooksConversionController
    {
        private QuickBooksConversionModel m_conversionModel;

        #region Constructor/Destructor

        /// <summary>
        /// Object constructor
        /// </summary>
        public QuickBooksConversionController()
        {
            //Create new ConversionModel
            m_conversionModel = new QuickBooksConversionModel();
            m_conversionModel.LoadingProgress += new CachingProgressHandler(m_conversionModel_LoadingProgress);

            m_conversionModel.MappingProgress += new ImportProgressHandler(m_conversionModel_MappingProgress);
            m_conversionModel.PostJournals += new PostJournalHandler(m_conversionModel_PostJournals);
            m_conversionModel.CachingProgress += new CachingStatusHandler(m_conversionModel_CachingProgress);
        }
        #endregion

        #region Public Delegates

        /// <summary>
        /// Notifies controller of a caching status update
        /// </summary>
        public event CachingStatusHandler CachingProgress;
        /// <summary>
        /// Notifies controller of a mapping progress update
        /// </summary>
        public event ImportProgressHandler MappingProgress;
        /// <summary>
        /// Notifies controller of a caching progress update
        /// </summary>
        public event CachingProgressHandler LoadingProgress;
        /// <summary>
        /// Notifies controller of post journals
        /// </summary>
        public event PostJournalHandler PostJournals;

        #endregion

        #region Private Constants
        /// <summary>
        /// QuickBooks files should have a '.qbw' extension
        /// </summary>
        private const string m_searchFilter = "*.qbw";
        #endregion Private Constants

        #region Properties

        /// <summary>
        /// Returns the conversion model, creating it if none exists yet.
        /// </summary>
        public QuickBooksConversionModel ConversionModel
        {
            get
            {
                if (m_conversionModel == null)
                    m_conversionModel = new QuickBooksConversionModel();
                return m_conversionModel;
            }
        }

        /// <summary>
        /// Returns the company short name.
        /// </summary>
        public string CompanyShortName
        {
            get
            {
                return ConversionModel.CompanyShortName;
            }
        }

        /// <summary>
        /// Returns the full company name.
        /// </summary>
        public string CompanyLongName
        {
            get
            {
                return ConversionModel.CompanyLongName;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Closes the company connection.
        /// </summary>
        public void CloseCompany()
        {
            m_conversionModel.CloseCompany();
        }

        /// <summary>
        /// CreateZenvatoCompany method creates a new Zenvato company using the 
        /// connection parameters provided within the CreateConnection method. This method
        /// requires a Zenvato license for the current system.
        /// </summary>
        public void CreateZenvatoCompany(IntPtr handle, Guid theCompanyGuid)
        {
            // This does nothing if/until we support multi-flavors
            // lets the dll know what dll to use...
            if (FlavorManager.FeatureEnabled("Multiple Flavors"))
                FlavorManager.SwitchFlavorInterop(m_conversionModel.Parameters.PAWFlavorToCreate);
                    
            m_conversionModel.CreateZenvatoCompany(handle, theCompanyGuid);
        }

        /// <summary>
        /// Clears all objects in the static object queue ... use this if you fail zenvato datavalidation. 
        /// </summary>
        public void ResetStaticObject()
        {
            m_conversionModel.ResetStaticObjects();
        }

        /// <summary>
        /// LoadEntities loads all the entities into memory for the job of mapping.
        /// </summary>
        public void LoadAllEntitiesAsync()
        {
            m_conversionModel.LoadAllEntitiesAsync();
        }

        private void m_conversionModel_LoadingProgress(object sender, DataCachingProgressEventArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(LoadingProgress, new object[] { sender, e });
        }

        /// <summary>
        /// Generates and returns SortedList of chart GUIDs.
        /// </summary>
        /// <returns>SortedList with Chart Ids</returns>
        public SortedList GenerateChartIDs()
        {
            return m_conversionModel.GenerateChartIDs();
        }

        /// <summary>
        /// MapAllEntities whose partner we apply the Zenvato ID (key).  This 
        /// is how we can keep track and apply new IDs to entities we've already
        /// committed to Zenvato twice, once for the header and then later for the line
        /// items.  Doing this allows us to eit early in situations like journal transactions
        /// and assemblies where the gap between commit of the header and detail information
        /// involves no intervention from the user.
        /// </summary>
        public void MapAllEntities()
        {
            m_conversionModel.MapAllEntities();
        }

        private void m_conversionModel_PostJournals(object sender, PostJournalsArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(PostJournals, new object[] { sender, e });
        }

        private void m_conversionModel_MappingProgress(object sender, ImportProgressEventArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(MappingProgress, new object[] { sender, e });
        }

        /// <summary>
        /// Gets a count of all the entity objects that exist in
        /// the external Accounting System. 
        /// </summary>
        public int GetTotalRecordCount()
        {
            return m_conversionModel.GetTotalRecordCount();
        }

        /// <summary>
        /// Gets a count of entity objects for the specifed entity type. 
        /// </summary>
        /// <returns>Returns -1 if not QB is not applicable for that entity</returns>
        public int GetEntityRecordCount(string entity)
        {
            return m_conversionModel.GetEntityRecordCount(entity);
        }

        /// <summary>
        /// Generates and returns SortedList of the key QBGuid and Zenvato Ids
        /// </summary>
        /// <returns>SortedList of the key QBGuid and Zenvato Ids</returns>
        public SortedList GenerateListIDs(string key)
        {
            return m_conversionModel.GenerateListIDs(key);
        }

        /// <summary>
        /// Connects to the QBD file (company).
        /// </summary>
        public void ConnectToCompanyAsync()
        {
            m_conversionModel.ConnectToCompanyAsync();

        }

        private void m_conversionModel_CachingProgress(object sender, CachingStatusEventArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(CachingProgress, new object[] { sender, e });
        }

        /// <summary>
        /// Compares the version of communcations library to make sure they are not distributing an older version of the library. 
        /// </summary>
        /// <param name="message">Out variable that returns an error message.</param>
        /// <returns>result of the validation. True if valid, false if not.</returns>
        public bool ValidateCommunicationLibraryVersion(out string message)
        {
            return m_conversionModel.ValidateCommunicationLibraryVersion(out message);
        }
        #endregion
    }
}
