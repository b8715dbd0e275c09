// Stands in for the UI Automation types assembly (UIAutomationTypes) of Windows, which Mono lacks.
// Only what 084 (Sage.DALRONO.RALNONO.Framework.UI.Controls) uses: the identifiers of the
// AutomationId and Name properties its automation element provider answers for.
namespace System.Windows.Automation
{
    /// <summary>A UI Automation property: its numeric identifier and programmatic name.</summary>
    public class AutomationProperty
    {
        internal AutomationProperty(int id, string programmaticName)
        {
            Id = id;
            ProgrammaticName = programmaticName;
        }

        public int Id { get; private set; }
        public string ProgrammaticName { get; private set; }
    }

    public static class AutomationElementIdentifiers
    {
        // The identifiers Windows gives these properties (UIA_AutomationIdPropertyId, UIA_NamePropertyId).
        public static readonly AutomationProperty AutomationIdProperty = new AutomationProperty(30011, "AutomationElementIdentifiers.AutomationIdProperty");
        public static readonly AutomationProperty NameProperty = new AutomationProperty(30005, "AutomationElementIdentifiers.NameProperty");
    }
}
