/*
 * Holds an application version string, role flags and an optional UTC start time for applying
 * roles.
 */
using System;

namespace Sage.Data.Exchange.GraphExcelAPI
{
    public class SageApplicationMetadata
    {
        public SageApplicationMetadata()
        {

        }

        public SageApplicationMetadata(Version version)
        {
            // Stores the text form, so a Version of 1.2.3 becomes "1.2.3"; a null version throws.
            Version = version.ToString();
        }

        public string Version { get; set; }

        public bool IsRolesEnabled {get;set;}

        public bool AreRolesApplied { get; set; }

        public DateTime? RoleApplyStartedUtc { get; set; }
    }
}
