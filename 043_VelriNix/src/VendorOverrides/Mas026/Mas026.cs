/*
 * Holds two vendor-specific clean-up steps. One blanks PlanStartMonth on every employee. The other
 * edits a parsed file held as a list of lines, each a list of fields whose first field names the
 * record type. It removes in place every employee block (an EMP line plus all lines up to the next
 * EMP or the end) that has no ECV or ECI line. Lines before the first EMP are never touched.
 */
using System.Collections.Generic;
using VelriNix.Prototypes;
using System.Collections.ObjectModel;
using System;

namespace VelriNix.VendorOverrides.Mas026
{
    public static class RemovePlanStartMonths
    {
        public static void Run(ObservableCollection<Employee> employees)
        {
            foreach (var emp in employees)
            {
                emp.Set("PlanStartMonth", "");
            }
        }
    }

    public static class RemoveEMPsWithNoECVsOrECIs
    {
        /// <summary>
        /// Walks the blocks with currentEmpLineIndex on an EMP line. After a removal the index
        /// stays put, because the next EMP line has shifted into that position. E.g. with [EMP,
        /// ECV, EMP, X, EMP, ECI], the middle block is removed and the last block then starts at
        /// index 2.
        /// </summary>
        public static void Run(List<List<string>> lineFields)
        {
            int currentEmpLineIndex = -1;
            while (true)
            {
                int nextEmpLineIndex = getNextEmpLineIndex(lineFields, currentEmpLineIndex);
                if (currentEmpLineIndex == -1 && nextEmpLineIndex == -1)
                {
                    Logger.Log("No Employees in AUF. Skipping MAS026 employee remove");
                    break;
                }
                if (currentEmpLineIndex == -1)
                {
                    currentEmpLineIndex = nextEmpLineIndex;
                    continue;
                }
                // Captured before the index is moved to Count, so the final block is still checked
                // and the loop then stops.
                bool quit = nextEmpLineIndex == -1;
                if (nextEmpLineIndex == -1)
                {
                    // move it out of bounds so the math works
                    nextEmpLineIndex = lineFields.Count;
                }
                if (!doesEcvExistForEmp(lineFields, currentEmpLineIndex, nextEmpLineIndex) && !doesEciExistForEmp(lineFields, currentEmpLineIndex, nextEmpLineIndex))
                {
                    Logger.Log("Removing MAS026 employee with no ECV or ECI lines...");
                    lineFields.RemoveRange(currentEmpLineIndex, nextEmpLineIndex - currentEmpLineIndex);
                }
                else
                {
                    currentEmpLineIndex = nextEmpLineIndex;
                }

                if (quit)
                {
                    break;
                }
            }
        }

        private static bool doesEciExistForEmp(List<List<string>> lineFields, int currentEmpLineIndex, int nextEmpLineIndex)
        {
            for (int index = currentEmpLineIndex; index < nextEmpLineIndex; ++index)
            {
                if (lineFields[index][0] == "ECI")
                {
                    return true;
                }
            }
            return false;
        }

        private static bool doesEcvExistForEmp(List<List<string>> lineFields, int currentEmpLineIndex, int nextEmpLineIndex)
        {
            for (int index = currentEmpLineIndex; index < nextEmpLineIndex; ++index)
            {
                if (lineFields[index][0] == "ECV")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans forward from the line after currentEmpLineIndex (so -1 starts at 0) and returns -1
        /// when no EMP remains. Every scanned line needs at least one field.
        /// </summary>
        private static int getNextEmpLineIndex(List<List<string>> lineFields, int currentEmpLineIndex)
        {
            int index = currentEmpLineIndex;
            do
            {
                ++index;
                if (index >= lineFields.Count)
                {
                    return -1;
                }
            } while (lineFields[index][0] != "EMP");
            return index;
        }
    }
}
