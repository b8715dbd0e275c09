/*
 * Records which company data a pairing was made against and reports whether it has since changed.
 * A snapshot is built from the pairing interface: the server name, the company GUID, and the data
 * path normalized to a UNC form. That snapshot is serialized to XML so it can be stored at pairing
 * time. Later the stored XML is read back and compared with a fresh snapshot. The snapshot is
 * cached on first use, so every later call on the same instance compares against that same cached
 * value.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Sage.BusinessMonitor.Shared;
using Sage.BusinessMonitor.Shared.Logging;

namespace Sage.BusinessMonitor.Shared
{
    public class CompanyUniquenessValidator
    {
        /// <summary>
        /// Supplies the server name, data path, company GUID and the stored XML from pairing time.
        /// When it is null, the snapshot carries only its Version.
        /// </summary>
        private IBusinessMonitorPairing m_businessMonitorPairing;
        /// <summary>
        /// Built lazily by getUniquenessMetadata and never rebuilt, so changes made after the first
        /// call are not seen by this instance.
        /// </summary>
        private UniqueCompanyMetaData m_currentCompanyMetadata;

        public CompanyUniquenessValidator(IBusinessMonitorPairing PairingController)
        {
            m_businessMonitorPairing = PairingController;
        }

        /// <summary>
        /// XmlSerializer works from the runtime type. The returned text is what
        /// getUniquenessSerialization hands out for storage and what deserializeMetaData later
        /// reads back.
        /// </summary>
        private static string serializeMetaData(UniqueCompanyMetaData metadata)
        {
            string serializedData = string.Empty;

            XmlSerializer serializer = new XmlSerializer(metadata.GetType());
            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, metadata);
                serializedData = textWriter.ToString();
            }

            BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("Serializing metadata: {0}{0}{1}{0}", Environment.NewLine, serializedData));

            return serializedData;
        }

        private static UniqueCompanyMetaData deserializeMetaData(string serializedMetadata)
        {
            BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("De-serializing meta data: {0}{0}{1}{0}", Environment.NewLine, serializedMetadata));

            UniqueCompanyMetaData returnValue = null;
            XmlSerializer serializer = new XmlSerializer(typeof(UniqueCompanyMetaData));
            // DTD processing is prohibited and no resolver is set, so input that contains a DTD
            // makes the reader throw. Any such exception, or a deserialization failure, reaches
            // the caller of hasUniquenessChanged.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (TextReader reader = new StringReader(serializedMetadata))
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                returnValue = (UniqueCompanyMetaData)serializer.Deserialize(xmlReader);
            }

            return returnValue;
        }

        /// <summary>
        /// The path is normalized in three tries. A UNC path is kept as it is. A mapped drive such
        /// as "S:\ProCompany" on "\\srv\share" becomes "\\srv\share\ProCompany". Otherwise local
        /// shares are searched, so "C:\Data\Co" with C:\Data shared as "Data" becomes
        /// "\\MACHINE\Data\Co".
        /// </summary>
        private UniqueCompanyMetaData getUniquenessMetadata()
        {
            if (null == m_currentCompanyMetadata)
            {
                m_currentCompanyMetadata = new UniqueCompanyMetaData();

                if (m_businessMonitorPairing != null)
                {
                    m_currentCompanyMetadata.ServerMachineName = m_businessMonitorPairing.GetCompanyDataServerName();

                    string companyDataPath = m_businessMonitorPairing.GetCompanyDataPath();
                    string uniqueCompanyDataPath = string.Empty;

                    if (UNCHelper.IsUncPath(companyDataPath))
                    {
                        uniqueCompanyDataPath = companyDataPath;
                    }

                    // GetUniversalNamePath returns a local path unchanged, or an empty string on a
                    // lookup error. Its result is only kept if it is UNC.
                    if (string.IsNullOrEmpty(uniqueCompanyDataPath))
                    {
                        string uniqueCompanyDataPathCheck = UNCHelper.GetUniversalNamePath(companyDataPath);
                        if (UNCHelper.IsUncPath(uniqueCompanyDataPathCheck))
                        {
                            uniqueCompanyDataPath = uniqueCompanyDataPathCheck;
                        }
                    }

                    if (string.IsNullOrEmpty(uniqueCompanyDataPath))
                    {
                        uniqueCompanyDataPath = UNCHelper.ConvertLocalFolderPathToUNCPathViaSharedFolders(companyDataPath);
                    }

                    // Trailing slashes are removed so that "\\srv\share\" and "\\srv\share"
                    // compare as equal later.
                    m_currentCompanyMetadata.CompanyDataPath = uniqueCompanyDataPath.TrimEnd(new char[]{'\\', '/'});
                    m_currentCompanyMetadata.CompanyGUID = m_businessMonitorPairing.GetCompanyGUID();
                }
            }

            return m_currentCompanyMetadata;
        }

        /// <summary>
        /// Produces the XML of the current snapshot, meant to be stored with the pairing.
        /// </summary>
        public string getUniquenessSerialization()
        {
            string returnValue = string.Empty;

            UniqueCompanyMetaData currentValue = getUniquenessMetadata();
            BusinessMonitorTraceSource.Instance.TraceDebug("Serializing current metadata");
            returnValue = serializeMetaData(currentValue);

            return returnValue;
        }

        public bool hasUniquenessChanged()
        {
            UniqueCompanyMetaData atPairingValue = null;
            string atPairingSerialization = m_businessMonitorPairing.GetUniquenessData();

            if (!string.IsNullOrEmpty(atPairingSerialization))
            {
                atPairingValue = deserializeMetaData(atPairingSerialization);
            }

            // Stored data that is absent or empty counts as unchanged, so pairings with no stored
            // snapshot pass validation.
            if (atPairingValue == null)
            {
                BusinessMonitorTraceSource.Instance.TraceWarning("Existing company uniqueness data does not exist.");
                return false;
            }

            UniqueCompanyMetaData currentValue = getUniquenessMetadata();

            // The GUID must match exactly. The path and the server name are compared
            // case-insensitively through ToLower.
            if (atPairingValue.CompanyGUID == currentValue.CompanyGUID
                && atPairingValue.CompanyDataPath.ToLower() == currentValue.CompanyDataPath.ToLower()
                && atPairingValue.ServerMachineName.ToLower() == currentValue.ServerMachineName.ToLower())
            {
                return false;
            }

            BusinessMonitorTraceSource.Instance.TraceInfo("The company uniqueness metadata changed.");
            BusinessMonitorTraceSource.Instance.TraceInfo(string.Format("{0}{0}CompanyGUID:       [AtPairing]: {1}{0}CompanyGUID:             [Now]: {2}",
                Environment.NewLine, atPairingValue.CompanyGUID, currentValue.CompanyGUID));

            BusinessMonitorTraceSource.Instance.TraceInfo(string.Format("{0}CompanyDataPath:   [AtPairing]: {1}{0}CompanyDataPath:         [Now]: {2}",
                Environment.NewLine, atPairingValue.CompanyDataPath, currentValue.CompanyDataPath));

            BusinessMonitorTraceSource.Instance.TraceInfo(string.Format("{0}ServerMachineName: [AtPairing]: {1}{0}ServerMachineName:       [Now]: {2}{0}",
                Environment.NewLine, atPairingValue.ServerMachineName, currentValue.ServerMachineName));
            return true;

        }

        /// <summary>
        /// Returns the inverse of hasUniquenessChanged: true means the company still matches the
        /// pairing.
        /// </summary>
        public bool validateCompanyUniqueness()
        {
            bool returnValue = true;

            bool changed = hasUniquenessChanged();

            if (changed)
            {
                returnValue = false;
            }

            return returnValue;
        }
    }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor and public read/write properties, and
    /// this class provides both.
    /// </summary>
    public class UniqueCompanyMetaData
    {
        /// <summary>
        /// Stamped onto each new instance. Deserialized data overwrites it with the stored value.
        /// </summary>
        private static readonly int current_serialization_version = 1;

        public UniqueCompanyMetaData()
        {
            Version = current_serialization_version;
        }

        public string ServerMachineName { get; set; }
        public string CompanyDataPath { get; set; }
        public string CompanyGUID { get; set; }
        public int Version { get; set; }
    }
}
