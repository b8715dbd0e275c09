using System;
using System.Linq;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Handles the serialization to xml
    /// </summary>
    public interface IDataSerializable
    {
        #region methods

        /// <summary>
        /// All implemented types need to implement the serialization to xml method, as MultipleSelectionXXValue
        /// structures can contain other MultipleSelectionXXValue items within it.
        /// </summary>
        /// <param name="writer">Writer the xml nodes are written to.</param>
        /// <param name="actionData">The data to serialize.</param>
        void SerializeActionData(System.Xml.XmlWriter writer, object actionData);

        /// <summary>
        /// Deserializes the engine object from xml formatted data.
        /// </summary>
        /// <param name="xmlObject">The xml formatted data.</param>
        /// <param name="targetType">The type to deserialize to.</param>
        object DeserializeActionData(string xmlObject, Type targetType);

        #endregion
    }
}
