/*
 * Holds shared XML helpers and COM cleanup. The XSLT helpers form a chain: a stylesheet string is
 * parsed into an XmlDocument, compiled with the shared settings and applied to the parsed input,
 * with all output written to a string. Other helpers copy a TxSourceElement through its XML text,
 * format the current time, and release COM objects and then force a garbage collection.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

using Interop.PTWeb;

namespace Sage.Zenvato.InternetProducts
{
    [ComVisible(false)]
    static class utils
    {
        private static XsltSettings m_Settings;

        static utils()
        {
            m_Settings = new XsltSettings();
            // One settings object is created in the static constructor and shared by every
            // stylesheet compiled here, so any script blocks in those stylesheets are allowed to
            // run.
            m_Settings.EnableScript = true;
        }

        public static XsltSettings XslSettings
        {
            get { return m_Settings; }
        }

        // Create a copy of the xml element
        public static TxSourceElement CloneElement(TxSourceApplication oTxApp, TxSourceElement srcElement)
        {
            TxSourceElement returnValue = null;

            // Returns null for a null source or a TxSourceCollection; any other element is copied.
            if (srcElement != null && !(srcElement is TxSourceCollection))
            {
                returnValue = oTxApp.CreateTxSourceElement();
                // The copy is a new element from oTxApp loaded from the source's XML text, so
                // later changes to one do not reach the other.
                returnValue.loadXML(srcElement.Xml);
            }

            return returnValue;
        }

        //
        // Return the current time
        // 
        public static string Now
        {
            get
            {
                // "G" is the general date and long time pattern of the current culture, so the
                // text differs between machines.
                return DateTime.Now.ToString("G");
            }
        }

        // Apply a transformation and return
        public static string TransformString(string xml, string xsl)
        {
            try
            {
                XmlDocument style = new XmlDocument();
                style.LoadXml(xsl);
                // Each layer only rethrows, so a parse or transform error reaches the caller
                // unchanged.
                return TransformString(xml, style);
            }
            catch (Exception)
            {
                throw;
            }
        }

        // Apply a transformation and return
        public static string TransformString(string xml, XmlDocument xsl)
        {
            try
            {
                // The stylesheet is compiled on every call, with debugging enabled, so callers
                // that apply the same stylesheet often can compile it once and use the
                // XslCompiledTransform overload instead.
                XslCompiledTransform oCompiledTransform = new XslCompiledTransform(true);
                oCompiledTransform.Load(xsl,m_Settings,null);        

                return TransformString(xml, oCompiledTransform);
            }
            catch (Exception)
            {
                throw;
            }
        }

        // Apply a transformation and return
        public static string TransformString(string xml, XslCompiledTransform transformer)
        {
            try
            {
                string returnValue = String.Empty;

                XmlDocument input = new XmlDocument();
                input.LoadXml(xml);

                using (System.IO.StringWriter oStringWriter = new System.IO.StringWriter())
                {
                    // Transform the data
                    transformer.Transform(input, null, oStringWriter);
                    returnValue = oStringWriter.ToString();
                }

                // Hack to avoid returning XML Declaration if Xsl stylesheet produces only an xml declaration
                if (returnValue.StartsWith("<?") && returnValue.EndsWith("?>"))
                {
                    returnValue = String.Empty;
                }

                return returnValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void SafeComRelease(object ob)
        {
            // The single-argument form always waits for finalizers.
            SafeComRelease(ob, true);
        }

        public static void SafeComRelease(object ob, bool waitforfinalizer)
        {
            if (ob != null)
            {
                try
                {
                    // Objects that are not COM objects are ignored, and so is null.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(ob))
                    {
                        // FinalReleaseComObject drops every reference the runtime holds on the COM
                        // object, not just one. The forced collection, and optionally the wait,
                        // then run any finalizers that are still pending.
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(ob);
                        GC.Collect();

                        if (waitforfinalizer)
                        {
                            GC.WaitForPendingFinalizers();
                        }
                    }
                }
                catch (Exception)
                {
                    //
                    // Sometimes this call to FinalReleaseComObject fails because the object already got released.
                    // There is no point in trying to free it twice.  Ignore any exceptions.
                    //
                }
            }
        }
    }
}
