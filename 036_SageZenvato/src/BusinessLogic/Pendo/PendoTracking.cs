// Stands in for the product-analytics (Pendo) tracking of the business layer: the analytics
// service can't be had here, so interactions are kept in the process trace only.
using System;
using System.Diagnostics;

namespace Sage.Zenvato.BusinessLogic.Pendo
{
    public static class PendoTracking
    {
        /// <summary>The visitor the interactions are recorded for; set by InitializePendoTracking.</summary>
        public static string VisitorID { get; private set; }

        public static void InitializePendoTracking()
        {
            if (string.IsNullOrEmpty(VisitorID))
            {
                VisitorID = Guid.NewGuid().ToString();
            }
        }

        public static void Interact(string feature)
        {
            Interact(string.Empty, feature);
        }

        public static void Interact(string module, string feature)
        {
            Trace.TraceInformation("Pendo\t{0}\t{1}\t{2}", VisitorID, module, feature);
        }
    }
}
