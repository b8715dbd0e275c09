using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Sage.Zenvato.Common.IsoStorage
{
	/// <summary>
	/// This class contains individual settings fo a specific learning guide
	/// window instance for a customer.
	/// </summary>
	public class LearningGuideWindowSetting : IXmlSerializableRecord, IXmlSerializable
	{

        #region DATA MEMBERS
        /// <summary>
        /// Element names are shared by ReadXml and WriteXml. Renaming one breaks files that were
        /// already saved.
        /// </summary>
        const string _STR_WINDOW_ID_TAG = "WindowIdentifier";
        const string _STR_SHOWASBUTTON_TAG = "ShowAsButtonAtStart";
        const string _STR_WINDOWSETTING_TAG = "LearningGuideWindowSetting";

        #endregion

        #region PUB METHODS

        // Constructor
		public LearningGuideWindowSetting()
		{}
		
		public string WindowIdentifier { get; set; }
		
		public bool ShowAsButtonAtStart { get; set; }

		#region !!! IXmlSerializable MEMBERS

		/// <summary>
        /// This is required to be the case by serialization  contracts. 
		/// If we don't do anything it does the default, but if file validation 
		/// is required these xml files won't pass muster
        /// </summary>
        /// <returns></returns>
		XmlSchema IXmlSerializable.GetSchema()
		{
			return(null); // no explicit schema
		}

		/// <summary>
		/// Read established class members in from a reader instance (a file)
		/// </summary>
		/// <param name="reader"></param>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			try
			{
				// Element order must match WriteXml: identifier, then flag.
				reader.ReadStartElement(_STR_WINDOWSETTING_TAG);
		
				WindowIdentifier = string.Empty;
				// On any failure below, the exception is swallowed. A failure after this point
				// leaves the identifier set and the flag at its earlier value.
				WindowIdentifier = reader.ReadElementString(_STR_WINDOW_ID_TAG);		
				// Convert.ToBoolean accepts the "True" or "False" text that bool.ToString writes.
				ShowAsButtonAtStart = System.Convert.ToBoolean(reader.ReadElementString(_STR_SHOWASBUTTON_TAG));

				reader.ReadEndElement();
			}
			catch(System.Exception )
			{
				// eat it.
			}

		}
		
		/// <summary>
		/// Write the class data out to the file given by the writer.
		/// </summary>
		/// <param name="writer"></param>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			try
			{
				// A null identifier is written as an empty element.
				writer.WriteElementString(_STR_WINDOW_ID_TAG, WindowIdentifier);
				writer.WriteElementString(_STR_SHOWASBUTTON_TAG, ShowAsButtonAtStart.ToString());
			}
			catch(System.Exception )
			{
				// eat it
			}
		}

        #endregion

		#endregion
	}
}
