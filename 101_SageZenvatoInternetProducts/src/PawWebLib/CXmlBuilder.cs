/*
 * Builds an XML document step by step through a movable current-node cursor. Each AddChild appends
 * under the cursor and then moves the cursor into the new element, so repeated calls nest deeper.
 * SelectParentNode, SelectRootNode and SelectDOM move the cursor back. For example, AddChild("a"),
 * AddChild("b", "x"), SelectParentNode(), AddChild("c") gives an a element that holds b, with text
 * x, followed by c. XML returns the whole document.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    class CXmlBuilder
    {
        private XmlNode m_oCurrentElement;
        private XmlDocument m_oDom = new XmlDocument();

        public XmlNode CurrentElement
        {
            get { return m_oCurrentElement; }
            set { m_oCurrentElement = value; }
        }

        public String XML
        {
            get { return m_oDom.OuterXml; }
        }

        public XmlNode AddChild(string sTagName)
        {
            return AddChild(sTagName, String.Empty);
        }

        public XmlNode AddChild(string sTagName, string sText)
        {
            XmlNode oElement = m_oDom.CreateElement(sTagName);
            oElement.InnerText = sText;

            // When no cursor is set yet, the first element goes directly under the document and so
            // becomes its root. A second element added at document level is rejected, because
            // XmlDocument allows only one root.
            if (null == m_oCurrentElement)
                m_oCurrentElement = m_oDom;

            m_oCurrentElement.AppendChild(oElement);

            // The child element becomes the current element
            m_oCurrentElement = oElement;

            return oElement;
        }

        public void AddAttribute(string sName, string sValue)
        {
            // When the cursor is the document or null, the cast fails and the attribute is
            // silently dropped.
            XmlElement oElement = m_oCurrentElement as XmlElement;
            if (null != oElement)
                oElement.SetAttribute(sName, sValue);
        }

        public void SelectDOM()
        {
            m_oCurrentElement = m_oDom;
        }

        public void SelectRootNode()
        {
            m_oCurrentElement = m_oDom.DocumentElement;
        }

        public void SelectParentNode()
        {
            // For a root element the parent is the document; called on the document itself, the
            // cursor becomes null, so the next AddChild starts again at the document.
            m_oCurrentElement = m_oCurrentElement.ParentNode;
        }
    }
}
