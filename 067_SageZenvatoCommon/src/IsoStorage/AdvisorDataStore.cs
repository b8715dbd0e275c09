namespace Sage.Zenvato.Common.IsoStorage
{
    /// <summary>
    /// Holds the one store instance shared by every advisor settings file.
    /// </summary>
    public static class AdvisorDataStore
    {
        /// <summary>
        /// Gets the data store instance which handles the Isolated storage area for the dll/data in general.
        /// </summary>
        static internal IsoDataStore SettingsDataStore
        {
            get { return st_dataStore;}
        }

        // Static members...
        static private IsoDataStore st_dataStore = new IsoDataStore();
  
    }
}
