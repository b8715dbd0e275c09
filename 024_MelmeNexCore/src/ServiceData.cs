/*
 * Defines the serializable header for action data, with an XML round-trip Clone, and the abstract
 * ActionDataBase, which adds a window identification kept out of serialization.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    /// <summary>
    /// This structure defines the header for the content to be cloned.
    /// </summary>
    [Serializable]
    public class ActionDataHeader
    {
        public ActionDataHeader()
        {
            // Only Classification gets a non-null default; Version stays null and both Guids stay
            // Guid.Empty until set.
            Classification = string.Empty;
        }

        /// <summary>
        /// Used to identify a serialized data object. 
        /// </summary>
        public string Classification { get; set; }

        public string Version { get; set; }

        public System.Guid Id { get; set; }
        public bool IsExecutionVoter { get; set; }
        public System.Guid DependentUponId { get; set; }
        public bool DependentUponIdFailure { get; set; }

        /// <summary>
        /// Excluded from XML, so a Clone copy always has it false.
        /// </summary>
        [XmlIgnore]
        public bool InvalidClassification { get; set; }

        public override string ToString()
        {
            // The Id and dependency fields are not included in this text.
            return String.Format("ActionDataHeader> Classification: {0} Version: {1}", Classification, Version);
        }

        /// <summary>
        /// Copies the object by serializing it to an XML string and deserializing that string with
        /// the same serializer for the runtime type. Any failure is traced, and null is returned
        /// instead of an exception being thrown.
        /// </summary>
        public object Clone()
        {
            Object targetDataObject = null;
            try
            {
                string xmlString = null;
                XmlSerializer serializer = new XmlSerializer(this.GetType());

                using (StringWriter writer = new StringWriter())
                {
                    serializer.Serialize(writer, this);
                    xmlString = writer.ToString();
                }
                using (XmlReader reader = new XmlTextReader(new StringReader(xmlString)))
                {
                    targetDataObject = serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                string errMsg = string.Format("Could not clone {0} due to {1}", this.GetType().Name, ex.Message);
                AdvisorTraceSource.Instance.TraceException(errMsg);
            }
            // Callers must handle a null result.
            return targetDataObject;
        }
    }

    /// <summary>
    /// Base class for action data.
    /// </summary>
    public abstract class ActionDataBase : ServiceData_Base
    {
        
        /// <summary>
        /// Gets or sets the Window Id Object
        /// {Window id,TopWindowIdString}
        /// </summary>
        [XmlIgnore]
        public MelmeNex.Core.MsgMonitorTypes.IWindowIdKeyDescription WindowIdentification { get; set; }        

        
    }
}
