/*
 * Loads an AUF definition XML resource at construction and answers lookups of LINE entries by
 * their Code attribute, each returned as an AufLineDef carrying its FIELD children. The
 * constructor wires lookupItem into a DocumentValueCache before parsing, and Get goes through that
 * cache, so the XML must have loaded successfully before any Get call can produce a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VelriNix
{
    public class AufDefDocument
    {
        public class AufLineDef
        {
            public string Code { get; set; }
            public List<AufFieldDef> FieldDefs { get; set; }
        }

        public class AufFieldDef
        {
            public string FieldName { get; set; }
            public string ShortName { get; set; }
            public string FieldType { get; set; }
            public int FieldIndex { get; set; }
        }

        private XDocument m_aufDefDoc;

        private DocumentValueCache<string, AufLineDef> m_valueCache;

        public AufDefDocument(ResourceOrigin resourceOrigin)
        {
            m_valueCache = new DocumentValueCache<string, AufLineDef>(lookupItem);
            load(resourceOrigin);
        }

        private void load(ResourceOrigin resourceOrigin)
        {
            Logger.Log("Loading {0}...", resourceOrigin.ToString());

            try
            {
                var str = ResourceLoader.ReadToString(resourceOrigin);
                Logger.Log("Loading AUF definition...");
                m_aufDefDoc = XDocument.Parse(str);
            }
            catch (Exception ex)
            {
                var resouceUri = resourceOrigin.ToString();
                Logger.Log("Could not load resource file at {0}", resouceUri);
                // If the resource string does not name an existing file, the error is wrapped with
                // a clearer message; otherwise the original exception is rethrown with its stack
                // intact.
                if (!System.IO.File.Exists(resouceUri))
                    throw new Exception($"Could not load resource file at {resouceUri}: the file does not exist.", ex);
                throw;
            }

            Logger.Log("AUF definition loaded.");
            Logger.Log("File load complete.");
        }

        /// <summary>
        /// Retrieves the last items associated with param.
        /// </summary>
        /// <param name="param"></param>
        public AufLineDef Get(string param) => m_valueCache.Get(param);

        private AufLineDef lookupItem(string param)
        {
            // SingleOrDefault returns null when no LINE has that Code and throws when several do;
            // a LINE or FIELD missing any attribute read here throws NullReferenceException.
            return (from ld in m_aufDefDoc.Descendants("LINE")
                    where ld.Attribute("Code").Value == param
                    select new AufLineDef
                    {
                        Code = ld.Attribute("Code").Value,
                        FieldDefs = ld.Elements("FIELD").Select(fd => new AufFieldDef
                        {
                            FieldName = fd.Attribute("Name").Value,
                            FieldIndex = Convert.ToInt32(fd.Attribute("FieldID").Value),
                            FieldType = fd.Attribute("FieldType").Value,
                            ShortName = fd.Attribute("ShortName").Value
                        }).ToList()
                    }).SingleOrDefault();
        }
    }
}
