/*
 * Describes a named UI state and the entity and property names that trigger it; ToString shows the
 * name.
 */
using System.Collections.Generic;

namespace VelriNix
{
    public class UiState
    {
        public string StateName { get; set; }
        public string TriggerEntity { get; set; }
        public List<string> TriggerProperties { get; set; }

        public override string ToString()
        {
            return StateName;
        }
    }
}
