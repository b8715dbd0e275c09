namespace Sage.Zenvato.Licensing
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Cryptography.X509Certificates;
    using System.Xml;
    using Sage.Zenvato.Common;

    /// <summary>
    /// Licensing specific conversion tools.
    /// </summary>
    public sealed class ConversionTools
    {
        /// <summary>
        /// Converts text from Base64 to regular string
        /// </summary>
        public static string ConvertFromBase64(string source)
        {
            return ConversionTools.ConvertToString(Convert.FromBase64String(source));
        }

        public static string ConvertToString(byte[] data)
        {
            string returnValue = string.Empty;
            // StreamReader detects a byte order mark and otherwise assumes UTF-8.
            using (StreamReader streamReader = new StreamReader(new MemoryStream(data)))
            {
                returnValue = streamReader.ReadToEnd();
            }
            return returnValue;
        }

        /// <summary>
        /// Formats an unformatted XML string.  Applies indenting to the structure.
        /// </summary>
        /// <param name="unformattedXml">The unformatted XML string.</param>
        public static string ToFormattedXml(string unformattedXml)
        {
            string formattedXml = string.Empty;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter))
                {
                    // Format the XML
                    xmlTextWriter.Formatting = Formatting.Indented;
                    xmlTextWriter.Indentation = 4;

                    // The incoming XML is not formatted, so we need create an XML document and allow that 
                    // document to write the document with proper indents.
                    XmlDocument xmlDoc = new XmlDocument();
                    // Throws XmlException when the input is not well-formed XML; nothing here
                    // catches it.
                    xmlDoc.LoadXml(unformattedXml);
                    // WriteContentTo writes the declaration and root through the indenting writer,
                    // which applies four-space indentation.
                    xmlDoc.WriteContentTo(xmlTextWriter);

                    xmlTextWriter.Flush();
                    stringWriter.Flush();

                    // Return the string writer representation
                    formattedXml = stringWriter.ToString();
                }
            }

            return formattedXml;
        }
    }
}
