// The new advisor family's copy of MelmeNex.Old.Interfaces.SerializableDictionary (063), with the
// capacity constructor that SyncDictionary uses.
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MelmeNex.Shared
{
    //
    // The persistence mechanism for the Usage Engine is designed for ease of reading and writing the file collection, but
    // the the old tree structure is useless
    //
    [System.Serializable()]
    [XmlRoot("Dictionary")] 
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey,TValue>, IXmlSerializable
    {
        public SerializableDictionary() : base() { }

        public SerializableDictionary(int capacity) : base(capacity) { }

        #region Schema version code

        /// <summary>
        /// This version must match on read: setting Version to anything else throws, so data
        /// written under another schema is rejected.
        /// </summary>
        private const uint SCHEMA_VERSION = 2;

        /// <summary>
        /// Schema version, kept up to date automatically
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        #endregion
        
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // The empty flag has to be captured before Read() moves past the element; a
            // self-closing element leaves the dictionary unchanged.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Each item is expected as an item element holding a key element and then a value
            // element, in exactly that order.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws if the same key appears twice in the XML. Entries read here are added
                // to whatever the dictionary already holds.
                this.Add(key, value);

                reader.ReadEndElement();
                // MoveToContent skips whitespace between items so that the EndElement check in the
                // loop sees the closing tag.
                reader.MoveToContent();
            }
            // This consumes the wrapper's end tag so the reader is left after this dictionary.
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Only the item elements are written; the caller writes the enclosing root element,
            // which ReadXml expects to find.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
