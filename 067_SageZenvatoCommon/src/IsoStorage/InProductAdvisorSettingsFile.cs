/*
 * Ties one fixed settings file name and the shared advisor data store to an XML file for a given
 * record type.
 */
namespace Sage.Zenvato.Common.IsoStorage
{
    public class InProductAdvisorSettingsFile : IsoXmlFile
    {
        const string _STR_SETTINGS_FILE_NAME_VAL = "LearningGuideSettings.dat";

        /// <summary>
        /// The type goes to the base class, which builds its XmlSerializer from it on every read
        /// and write.
        /// </summary>
        public InProductAdvisorSettingsFile(System.Type Ty) : base(_STR_SETTINGS_FILE_NAME_VAL, Ty, IsoStorage.AdvisorDataStore.SettingsDataStore)
        {}

        public IXmlSerializableRecord Read()
        {
	        // Returns null when the file can't be opened or holds malformed XML.
	        return(ReadAll());
        }

        public void Write(IXmlSerializableRecord record)
        {
	        WriteAll(record);
        }
    }
}
