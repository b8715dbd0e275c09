using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace MelmeNex.Security.XML
{
    /// <summary>
    /// XML signatures of advisor rules. What is signed is the rule's Criteria, GUID, Actions and
    /// MetaDataFields (the properties RuleSignature names), gathered under one
    /// "SignableProperties" element; the rule's XMLSignature element holds an enveloping-free
    /// XML-DSig Signature over that element (Reference URI "").
    /// </summary>
    public static class XMLSigningHelper
    {
        private static readonly string[] s_signedProperties = { "Criteria", "GUID", "Actions", "MetaDataFields" };

        /// <summary>
        /// The signed properties of a rule node as a document element of their own, or null when
        /// the node holds none of them.
        /// </summary>
        public static XmlElement GetSignableProperties(XmlNode ruleNode)
        {
            if (ruleNode == null)
                return null;
            XmlNode rule = ruleNode is XmlDocument ? ((XmlDocument)ruleNode).DocumentElement : ruleNode;
            StringBuilder xml = new StringBuilder("<SignableProperties>");
            bool found = false;
            foreach (string name in s_signedProperties)
            {
                XmlNode property = rule.SelectSingleNode(name);
                if (property != null)
                {
                    xml.Append(property.OuterXml);
                    found = true;
                }
            }
            if (!found)
                return null;
            xml.Append("</SignableProperties>");

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml.ToString());
            return doc.DocumentElement;
        }

        /// <summary>
        /// True when signature (an XML-DSig Signature element) is a valid signature of content
        /// made with the private half of key.
        /// </summary>
        public static bool VerifyXmlSignature(XmlElement content, XmlElement signature, DSAParameters key)
        {
            if (content == null || signature == null)
                return false;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.AppendChild(doc.ImportNode(content, true));

            SignedXml signedXml = new SignedXml(doc);
            signedXml.LoadXml(signature);
            using (DSA dsa = new DSACryptoServiceProvider())
            {
                dsa.ImportParameters(key);
                return signedXml.CheckSignature(dsa);
            }
        }
    }
}
