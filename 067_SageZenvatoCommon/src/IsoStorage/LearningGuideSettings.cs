using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Sage.Zenvato.Common.IsoStorage
{
	/// <summary>
    /// This class inherits dictionary to act as a collection to keep all
	/// LearningGuideWindow entries.  It has a XmlReader/XmlWriter to
	/// read and write itself into the Isolated Storage space for saving.  The 
	/// class itself is a singleton and a general cache for us.
  	/// </summary>
    public class LearningGuideSettings : 
		Dictionary<string, LearningGuideWindowSetting>, IXmlSerializableRecord, IXmlSerializable
	{

        #region STATIC MEMBERS
		 
     	/// <summary>
		/// Gets the singleton class instance for the global settings for all
		/// of the LearningGuide Settings for general use.
		/// </summary>
		static public LearningGuideSettings Instance { get { return st_ipaSettings;} }

        #endregion


        #region DATA MEMBERS
        
		/// <summary>
		/// Written on save. On load, whatever text is found is put into VersionInfo without being
		/// checked.
		/// </summary>
		const string _STR_VERSION_VAL = "Version: 1";
        const string _STR_VERSION_TAG = "VersionInformation";
        const string _STR_BASESETTING_TAG = "LearningGuideSettings";

		
		/// <summary>
		/// Created at type load. Deserialization fills this instance, not the object the serializer
		/// creates.
		/// </summary>
		static LearningGuideSettings st_ipaSettings = new LearningGuideSettings();

		InProductAdvisorSettingsFile _settingsFile;
        #endregion

        #region PUB METHODS

        // Constructor
		public LearningGuideSettings() : base(8)
		{
		    // Capacity of 8 is only an initial size hint.
		    VersionInfo = string.Empty;
		}

		private InProductAdvisorSettingsFile SettingsFile
		{
			get
			{
				// Created on first use so that merely constructing settings does not touch
				// storage.
				if(_settingsFile == null)
				{
					_settingsFile = new InProductAdvisorSettingsFile( this.GetType() );
				}
				return _settingsFile;
			}
		}
		
        /// <summary>
		/// Loads the specific file into the base class, which is the dictionary.
		/// </summary>
		public void Load()
        {
            // Set before reading, so it is true even when the file is missing or fails to parse.
            Loaded = true;
			// The returned object is discarded. The entries arrive in Instance through ReadXml.
			SettingsFile.Read();
		}
		
		/// <summary>
		/// Writes the dictionary into a file using an implementation of IXmlSerialize.
		/// </summary>
		public void Save()
        {
   			SettingsFile.Write(this);
        }

		/// <summary>
		/// Indicates whether Load has been called.
		/// </summary>
		public bool Loaded { get; set; }

		/// <summary>
		/// Version information read from the settings file.
		/// </summary>
		public string VersionInfo { get; set; }

        #region !!! IXmlSerializable MEMBERS


        /// <summary>
        /// This is required to be the case by serialization contracts.
        /// NO VALIDATION OYT!
        /// </summary>
		XmlSchema IXmlSerializable.GetSchema()
		{
			return(null); // no explicit schema
		}
        
		/// <summary>
		/// Deserializes a single LearningGuideWindowSetting at a time until the 
		/// input file is done.
		/// </summary>
		/// <param name="reader"></param>
        void IXmlSerializable.ReadXml(XmlReader reader)
		{
			try
			{
				// Expects the root element first and then the version element. Any other layout
				// throws and is swallowed below, leaving whatever entries were already added.
				reader.ReadStartElement (_STR_BASESETTING_TAG); // get little info
				VersionInfo = reader.ReadElementString (_STR_VERSION_TAG); // next tag
				
				// Reads settings until the end of input. Nodes that do not deserialize are stepped
				// over one at a time.
				while (!(reader.EOF))
				{
					XmlSerializer ser = new XmlSerializer(typeof(LearningGuideWindowSetting));
					LearningGuideWindowSetting setting = ser.Deserialize(reader) as LearningGuideWindowSetting;
					
					if (setting != null)
					{
						// If the same window identifier appears twice, the first entry wins. A
						// null identifier throws and ends the load.
						if (!Instance.ContainsKey (setting.WindowIdentifier))
							Instance.Add (setting.WindowIdentifier, setting);
					}
					else
                        reader.Read();
				}
			}
			catch(System.Exception )
			{
				// eat it
			}
		}

		/// <summary>
		/// Serialize the data in memory into the given XmlWriter
		/// </summary>
		/// <param name="writer"></param>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// The version element comes before the entries because ReadXml reads it first.
			XmlSerializer ser = new XmlSerializer(typeof(LearningGuideWindowSetting));
			
		    // externally identifier
            writer.WriteElementString(_STR_VERSION_TAG, _STR_VERSION_VAL);

			foreach(KeyValuePair<string, LearningGuideWindowSetting> item in this)
				ser.Serialize(writer, item.Value);
		}
 
        #endregion

        #endregion
	}
}
