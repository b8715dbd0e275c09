using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// The in-product advisor's window list (the file the registry's WindowList value names): for
    /// each program window, the messages shown on it, per field and product flavour. The file is
    /// XML: &lt;WindowList&gt; holding &lt;Message TopWindow=".." Window=".." Field=".." Flavor=".."
    /// File=".."/&gt; elements (Window, Field, Flavor may be empty: any).
    /// </summary>
    public class WindowInfoDataS
    {
        /// <summary>A message file and the window (and field and flavour) it is for.</summary>
        public class FieldMessage
        {
            public string TopWindowIdentifier { get; set; }
            public string WindowIdentifier { get; set; }
            public string FieldIdentifier { get; set; }
            public string Flavor { get; set; }
            public string MessagePathfname { get; set; }
        }

        /// <summary>The messages by the top window they are shown on.</summary>
        public Dictionary<string, List<FieldMessage>> WindowListLookup { get; } = new Dictionary<string, List<FieldMessage>>(StringComparer.OrdinalIgnoreCase);

        public bool WindowListLookupAvailable => WindowListLookup.Count > 0;

        public void LoadFromFile(string fileName)
        {
            WindowListLookup.Clear();
            foreach (XElement element in XDocument.Load(fileName).Root.Elements("Message"))
            {
                var message = new FieldMessage
                {
                    TopWindowIdentifier = (string)element.Attribute("TopWindow") ?? string.Empty,
                    WindowIdentifier = (string)element.Attribute("Window") ?? string.Empty,
                    FieldIdentifier = (string)element.Attribute("Field") ?? string.Empty,
                    Flavor = (string)element.Attribute("Flavor") ?? string.Empty,
                    MessagePathfname = (string)element.Attribute("File") ?? string.Empty,
                };
                if (!WindowListLookup.TryGetValue(message.TopWindowIdentifier, out List<FieldMessage> messages))
                {
                    WindowListLookup[message.TopWindowIdentifier] = messages = new List<FieldMessage>();
                }
                messages.Add(message);
            }
        }

        /// <summary>
        /// The message for a window (or field) of a top window in a flavour: the entry naming them
        /// exactly first, then one that leaves the window, field or flavour open; null when none.
        /// </summary>
        public FieldMessage GetFieldMessageRelationship(string topWindowIdentifier, MelmeNex.Old.Interfaces.ITopLevelWindowIdentification topWindow,
            string windowIdentifier, string fieldIdentifier, string flavor)
        {
            if (topWindowIdentifier == null || !WindowListLookup.TryGetValue(topWindowIdentifier, out List<FieldMessage> messages))
                return null;
            bool Fits(string wanted, string given) => wanted.Length == 0 || string.Equals(wanted, given ?? string.Empty, StringComparison.OrdinalIgnoreCase);
            return messages
                .Where(m => Fits(m.WindowIdentifier, windowIdentifier) && Fits(m.FieldIdentifier, fieldIdentifier) && Fits(m.Flavor, flavor))
                .OrderByDescending(m => (m.WindowIdentifier.Length > 0 ? 4 : 0) + (m.FieldIdentifier.Length > 0 ? 2 : 0) + (m.Flavor.Length > 0 ? 1 : 0))
                .FirstOrDefault();
        }
    }
}
