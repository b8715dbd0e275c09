/*
 * Tracks the employee additions and removals made during a session, and the destination-state
 * additions and removals per state. These live in shared static lists and counters. Each add first
 * checks the matching remove list, so an add after a remove cancels that remove instead of being
 * recorded. Removes work the same way against the add list. Repeating the same add or remove
 * records it only once. Removing an employee also removes each of its destination states.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelriNix
{
    public static class SessionEdits
    {
        public static int NumEmployeesAdded { get; set; } = 0;
        public static int NumEmployeesRemoved { get; set; } = 0;
        /// <summary>
        /// These counters are keyed by state code with the default case-sensitive comparer, while
        /// entry lookups match codes without regard to case.
        /// </summary>
        public static Dictionary<string, int> NumEmployeeDestinationStatesAdded { get; set; } = new Dictionary<string, int>();
        public static Dictionary<string, int> NumEmployeeDestinationStatesRemoved { get; set; } = new Dictionary<string, int>();
        public static List<EmployeeEntry> EmployeeAddEntries { get; set; } = new List<EmployeeEntry>();
        public static List<EmployeeEntry> EmployeeRemoveEntries { get; set; } = new List<EmployeeEntry>();
        public static List<EmployeeDestinationStateEntry> EmployeeDestinationStateAddEntries { get; set; } = new List<EmployeeDestinationStateEntry>();
        public static List<EmployeeDestinationStateEntry> EmployeeDestinationStateRemoveEntries { get; set; } = new List<EmployeeDestinationStateEntry>();

        public static bool GetHasEmployeeAddEntry(Entity entity, bool removeIfFound = false) { return _getHasEmployeeEntry(EmployeeAddEntries, entity, removeIfFound); }
        public static bool GetHasEmployeeRemoveEntry(Entity entity, bool removeIfFound = false) { return _getHasEmployeeEntry(EmployeeRemoveEntries, entity, removeIfFound); }

        /// <summary>
        /// Entries match by == on the entity, and a null entity never matches. With removeIfFound
        /// set, the first matching entry is also taken off the list.
        /// </summary>
        private static bool _getHasEmployeeEntry(List<EmployeeEntry> list, Entity entity, bool removeIfFound)
        {
            if (entity == null)
                return false;

            var result = list.Find(e => e.Entity == entity);
            if (result != null)
            {
                if (removeIfFound)
                    list.Remove(result);

                return true;
            }

            return false;
        }

        public static void AddEmployee(Entity entity)
        {
            // Example: a Remove followed by an Add of the same entity takes its entry off
            // EmployeeRemoveEntries and lowers NumEmployeesRemoved by one, leaving no net change.
            if (GetHasEmployeeRemoveEntry(entity, true))
            {
                NumEmployeesRemoved--;
                return;
            }

            if (!GetHasEmployeeAddEntry(entity))
            {
                NumEmployeesAdded++;
                EmployeeAddEntries.Add(new EmployeeEntry(entity));
            }
        }

        public static void RemoveEmployee(Entity entity)
        {
            // An employee added in this session is un-added instead of being recorded as a
            // removal.
            if (GetHasEmployeeAddEntry(entity, true))
            {
                NumEmployeesAdded--;
            }
            else if (!GetHasEmployeeRemoveEntry(entity))
            {
                NumEmployeesRemoved++;
                EmployeeRemoveEntries.Add(new EmployeeEntry(entity));
            }

            // Also remove any destination states
            if (entity.Has("DestinationState"))
            {
                // Codes are split on ',' or ';' and trimmed, so "CA; NY" gives "CA" and "NY". Each
                // is then either cancelled or recorded as a removal.
                var stateCodes = ((string)entity?.Get("DestinationState")).Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim());
                foreach (var stateCode in stateCodes)
                {
                    RemoveEmployeeDestinationState(entity, stateCode);
                }
            }
        }

        public static bool GetHasEmployeeDestinationStateAddEntry(Entity entity, string stateCode, bool removeIfFound = false) { return _getHasEmployeeDestinationStateEntry(EmployeeDestinationStateAddEntries, entity, stateCode, removeIfFound); }
        public static bool GetHasEmployeeDestinationStateRemoveEntry(Entity entity, string stateCode, bool removeIfFound = false) { return _getHasEmployeeDestinationStateEntry(EmployeeDestinationStateRemoveEntries, entity, stateCode, removeIfFound); }

        private static bool _getHasEmployeeDestinationStateEntry(List<EmployeeDestinationStateEntry> list, Entity entity, string stateCode, bool removeIfFound)
        {
            if (entity == null)
                return false;

            // An entry matches on the same entity by == and a state code equal without regard to
            // case.
            var result = list.Find(e => e.Entity == entity && e.StateCode.Equals(stateCode, System.StringComparison.InvariantCultureIgnoreCase));
            if (result != null)
            {
                if (removeIfFound)
                    list.Remove(result);

                return true;
            }

            return false;
        }

        // If this entry is in the remove list, delete it.  Not sure if we would ever need to add it to both add and remove lists (i.e. 
        // we could add, unadd, then add again) but we handle it here
        public static void AddEmployeeDestinationState(Entity entity, string stateCode)
        {
            if (GetHasEmployeeDestinationStateRemoveEntry(entity, stateCode, true))
            {
                // A missing key is first set to 1, so the decrement leaves 0 and never -1.
                if (!NumEmployeeDestinationStatesRemoved.ContainsKey(stateCode))
                    NumEmployeeDestinationStatesRemoved[stateCode] = 1;

                NumEmployeeDestinationStatesRemoved[stateCode]--;
                return;
            }

            if (!GetHasEmployeeDestinationStateAddEntry(entity, stateCode))
            {
                // A missing key starts at 0 before it is incremented.
                if (!NumEmployeeDestinationStatesAdded.ContainsKey(stateCode))
                    NumEmployeeDestinationStatesAdded[stateCode] = 0;

                NumEmployeeDestinationStatesAdded[stateCode]++;
                EmployeeDestinationStateAddEntries.Add(new EmployeeDestinationStateEntry(entity, stateCode));
            }
        }

        // If this entry is in the add list, delete it.  Not sure if we would ever need to add it to both add and remove lists (i.e. 
        // we could add, unadd, then add again) but we handle it here
        public static void RemoveEmployeeDestinationState(Entity entity, string stateCode)
        {
            if (GetHasEmployeeDestinationStateAddEntry(entity, stateCode, true)) 
            {
                if (!NumEmployeeDestinationStatesAdded.ContainsKey(stateCode))
                    NumEmployeeDestinationStatesAdded[stateCode] = 1;

                NumEmployeeDestinationStatesAdded[stateCode]--;
                return;
            }

            if (!GetHasEmployeeDestinationStateRemoveEntry(entity, stateCode))
            {
                if (!NumEmployeeDestinationStatesRemoved.ContainsKey(stateCode))
                    NumEmployeeDestinationStatesRemoved[stateCode] = 0;

                NumEmployeeDestinationStatesRemoved[stateCode]++;
                EmployeeDestinationStateRemoveEntries.Add(new EmployeeDestinationStateEntry(entity, stateCode));
            }
        }
    }

    /// <summary>
    /// Holds one entity for the session lists; EntityId reads through to that entity on every
    /// access.
    /// </summary>
    public class EmployeeEntry
    {
        public Entity Entity { get; }
        public string EntityId => Entity.EntityId;

        public EmployeeEntry(Entity entity)
        {
            Entity = entity;
        }
    }

    public class EmployeeDestinationStateEntry
    {
        public Entity Entity { get; }
        public string EntityId => Entity.EntityId;
        public string StateCode { get; }

        public EmployeeDestinationStateEntry(Entity entity, string stateCode)
        {
            Entity = entity;
            StateCode = stateCode;
        }
    }
}
