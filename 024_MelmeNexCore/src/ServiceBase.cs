using System;
using System.Xml.Serialization;
using System.IO;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    /// <summary>
    /// Abstract base class for implementing an Advisor service. Services are used 
    /// to perform work on behalf of Agents and are composed into larger work-flows
    /// by chaining. A service is identified via the Service.Classification string. 
    /// </summary>
    public abstract class ServiceBase : AdvisorExtensibility, IDataSerializable, IAdvisorService
    {

        #region IDataSerializableMembers
        /// <summary>
        /// The serializer is built from the runtime type, so derived data objects are written with
        /// all their members.
        /// </summary>
        public virtual void SerializeActionData(System.Xml.XmlWriter writer, object actionData)
        {
            if (actionData == null)
            {
                throw new ArgumentNullException("The actionData parameter must not be null.");
            }

            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(actionData.GetType());
                serializer.Serialize(writer, actionData);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// DTDs are prohibited and no resolver is set, so the input cannot pull in external
        /// entities. A null xmlObject makes the StringReader throw.
        /// </summary>
        public virtual object DeserializeActionData(string xmlObject, Type targetType)
        {
            if (targetType == null)
            {
                throw new ArgumentNullException("The targetType parameter must not be null");
            }
            object targetDataObject = null;

            using (System.Xml.XmlReader reader = new System.Xml.XmlTextReader(new StringReader(xmlObject)) { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null })
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(targetType);
                targetDataObject = serializer.Deserialize(reader);
            }

            return targetDataObject;
        }
        #endregion

        #region IAdvisorServiceMembers
        /// <summary>
        /// Retrieves the Classification handled by this rule instance.
        /// </summary>
        public virtual String Classification { get; protected set; }

        /// <summary>
        /// Determines whether the component handles the name represented by the VerifyName parameter.
        /// </summary>
        public virtual Boolean HandlesThisClassification(String verifyClassification)
        {
            // The comparison is ordinal-culture and case-sensitive. Two null classifications count
            // as a match.
            return (string.Compare(this.Classification, verifyClassification) == 0);
        }

        /// <summary>
        /// Main method to perform the work of component.
        /// </summary>
        /// <param name="sender">An AdvisorContext object.</param>
        public virtual void Execute(Object sender)
        {
            // The base Execute only logs. Derived services must override it to do work.
            AdvisorTraceSource.Instance.TraceDebug("Excute not implemented. This message is found in ServiceBase.");
        }
        #endregion
    }
}
