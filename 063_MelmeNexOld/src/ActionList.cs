/*
 * Holds an ordered list of ActionDataContainer items and reads and writes them as XML through
 * IXmlSerializable. Reading walks the children of the list element. It deserializes each element
 * named ActionDataContainer, steps into any other element, and keeps a depth counter for that
 * nesting. Writing serializes every item in turn. Count and enumeration pass straight through to
 * the inner list, which keeps insertion order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old
{
    public class ActionList : IEnumerable<ActionDataContainer>, IXmlSerializable
    {
        private List<ActionDataContainer> m_list = new List<ActionDataContainer>();

        public ActionList()
        {
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public void Add(ActionDataContainer item)
        {
            m_list.Add(item);
        }

        #region IEnumerable<ActionDataContainer> Members

        public IEnumerator<ActionDataContainer> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the list's own start tag; if it is anywhere else, nothing is read.
        /// Parsed items are appended after any the list already holds.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element)
                return;   // Bail if we aren't positioned where we expect to be.

            // Counts elements entered below the list that are not items; items are recognised only
            // while it is zero.
            int depth = 0;
            XmlSerializer serializer = new XmlSerializer(typeof(ActionDataContainer));

            // An empty list (<Actions />) has no end tag to stop the loop below.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.ReadStartElement();

            while (!reader.EOF)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (depth == 0)
                        {
                            // If we are positioned at "ActionDataContainer", deserialize using our
                            // serializer.
                            if (String.Compare(reader.Name, "ActionDataContainer") == 0)
                            {
                                object obj = null;
                                // GetAttribute here matches the prefixed name, so the type is
                                // found only when the document uses the xsi prefix.
                                string type = reader.GetAttribute("xsi:type");
                                // A value equal to the SignalActionDataContainer class name is
                                // read by that class's own ReadXml. Any other value, or a missing
                                // attribute, goes to the base-type serializer.
                                if (String.Compare(type, typeof(SignalActionDataContainer).Name) == 0)
                                {
                                    obj = new SignalActionDataContainer();
                                    ((SignalActionDataContainer)obj).ReadXml(reader);
                                }
                                else
                                {
                                    obj = serializer.Deserialize(reader);
                                }

                                // Anything deserialized that is not an ActionDataContainer is
                                // dropped without error.
                                if (obj is ActionDataContainer)
                                {
                                    m_list.Add(obj as ActionDataContainer);
                                }
                            }
                            else
                            {
                                // Move onto next element
                                reader.ReadStartElement();
                                ++depth;
                            }
                        }
                        else
                        {
                            // Move onto next element
                            reader.ReadStartElement();
                            ++depth;
                        }
                        break;
                    // Consumes the end tag and lowers depth when it is above zero. The method
                    // returns whenever depth is zero afterwards: at depth 1 an end tag brings it
                    // to 0 and reading stops; at depth 0 it is the list's own end tag.
                    case XmlNodeType.EndElement:
                        reader.ReadEndElement();
                        if (depth > 0)
                            --depth;
                        if (depth == 0)
                            return;
                        break;
                    // Text, whitespace, comments and other node kinds are stepped over one node at
                    // a time.
                    default:
                        reader.Read();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes each item as its own element, in list order, inside the element the caller has
        /// already opened.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.ToString();
            XmlSerializer serializer = new XmlSerializer(typeof(ActionDataContainer));
            foreach (ActionDataContainer actionData in m_list)
            {
                serializer.Serialize(writer, actionData);
            }
        }

        #endregion
    }
}
