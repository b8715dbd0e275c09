using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    /// <summary>
    /// Base class for service data objects, with a name, a description and cloning support.
    /// </summary>
    public abstract class ServiceData_Base : IServiceData, ICloneable
    {
        /// <summary>
        /// By default, we use the Xml Serializer to perform this task.
        /// </summary>
        public virtual object Clone()
        {
            // Returns null instead of throwing when the type cannot be XML serialized.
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
            return targetDataObject;
        }

        #region IServiceData Members

        public String Name
        {
            get;set;
        }

        public String Description
        {
            get;set;
        }

        #endregion
    }


    /// <summary>
    /// A simple type to provide value/parameter type pairing.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// Creation to allow Serialization of Parameter type
        /// </summary>
        public Parameter()
        { }

        /// <summary>
        /// Parameter to handle values
        /// </summary>
        public Object Value { get; set; }

        /// <summary>
        /// Parameter to handle Parameter names
        /// </summary>
        public string Name { get; set; }
    }
}
