/*
 * Header of an action data container. It holds the classification used as the service lookup key,
 * a schema version checked on assignment, identifiers for the action and for the action it depends
 * on, and flags. Clone makes a deep copy by writing the header to an XML string with XmlSerializer
 * and reading it back, so only what that serializer writes is copied.
 */
using MelmeNex.Old.Utilities;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MelmeNex.Old.Interfaces
{
    [Serializable]
    public class ActionDataHeader
    {
        private const UInt32 SCHEMA_VERSION = 2;

        public ActionDataHeader()
        {
            // Starts as an empty string rather than null, so service lookups and ToString always
            // have a string to work with.
            Classification = string.Empty;
        }

        public string Classification { get; set; }
        public string Version
        {
            get { return SCHEMA_VERSION.ToString(); }
            set
            {
                // Null or empty is ignored; any other text must parse to exactly 2, or
                // IncompatibleVersionException is thrown.
                if (!string.IsNullOrEmpty(value))
                {
                    UInt32 versionNumber;
                    if (!UInt32.TryParse(value, out versionNumber) || versionNumber != SCHEMA_VERSION)
                    {
                        throw new IncompatibleVersionException(SCHEMA_VERSION);
                    }
                }
            }
        }
        public Guid Id { get; set; }
        public bool IsExecutionVoter { get; set; }
        public Guid DependentUponId { get; set; }
        public bool DependentUponIdFailure { get; set; }

        public override string ToString()
        {
            return string.Format("ActionDataHeader> Classification: {0} Version: {1}", Classification, Version);
        }

        public object Clone()
        {
            object clone = null;

            try
            {
                string xml = null;

                XmlSerializer xs1 = new XmlSerializer(this.GetType());
                using (StringWriter sw1 = new StringWriter())
                {
                    xs1.Serialize(sw1, this);
                    xml = sw1.ToString();
                }

                XmlSerializer xs2 = new XmlSerializer(this.GetType());
                using (XmlReader xr1 = new XmlTextReader(new StringReader(xml)))
                {
                    clone = xs2.Deserialize(xr1);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and Clone returns null instead of throwing, so callers
                // must check the result.
                String message = String.Format("Could not clone {0} due to {1}", this.GetType().Name, ex.Message);
                IPALogger.Instance.WriteEvent(LogFile.RecordType.ERROR, message);
            }

            return clone;
        }
    }
}
