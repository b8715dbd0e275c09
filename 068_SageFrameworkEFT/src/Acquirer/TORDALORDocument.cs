/*
 * Base class that holds the XmlDocument of a TORDALOR message, and only derived classes can assign
 * it through the protected setter. ToFormattedXml renders the document's content as XML indented
 * four spaces per level. MaskRight hides all but the leading characters of a value.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Sage.Framework.EFT.Acquirer
{

    public class TORDALORDocument
    {
        public XmlDocument Document
        {
            get;
            protected set;
        }
        
        public virtual string ToFormattedXml()
        {
            string message = string.Empty;
            using (StringWriter sw = new StringWriter())
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(sw))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.Indentation = 4;
                    
                    Document.WriteContentTo(xmlWriter);
                    xmlWriter.Flush();
                    sw.Flush();
                    message = sw.ToString();
                }
            }
            return message;
        }

        /// <summary>
        /// Keeps the first len characters and replaces each later one with X, so the length is
        /// unchanged. For example, MaskRight("4111222233334444", 6) gives "411122" followed by ten
        /// X characters. When len is at least the string length, the string comes back unchanged.
        /// </summary>
        public static string MaskRight(string unmasked,  int len)
        {
            StringBuilder masked = new StringBuilder(unmasked.Substring(0, Math.Min(len, unmasked.Length)));
            for (int i = len; i < unmasked.Length; i++)
            {
                masked.Append("X");
            }
            return masked.ToString();
        }
    }
}
