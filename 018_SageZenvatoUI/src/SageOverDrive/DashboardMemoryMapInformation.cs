/*
 * Holds the data shapes that DashboardsMemoryMapHelper serializes to JSON and reads back: five
 * lists of account records, each with a Guid, an ID and a Description.
 */
using Sage.Zenvato.UI.SageOverDrive;
using System.Collections.Generic;

namespace Sage.Zenvato.UI.SageOverDrive
{
    /// <summary>
    /// Each list is created empty by GetDashboardInfo before it is filled, so a serialized object
    /// never has null lists.
    /// </summary>
    public class DashboardObject
    {
        public List<AccountInformation> Expenses { get; set; }
        public List<AccountInformation> Incomes { get; set; }
        public List<AccountInformation> Budgets { get; set; }

        /// <summary>
        /// Each Top3 list holds at most three entries, picked from the matching full list.
        /// </summary>
        public List<AccountInformation> Top3Expenses { get; set; }
        public List<AccountInformation> Top3Incomes { get; set; }        
    }

    public class AccountInformation
    {
        public System.Guid Guid { get; set; }
        public string ID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Combine ID and Description into one string
        /// </summary>
        public string GetDescriptionId()
        {
            // For example, an ID of 1000 and a Description of Cash give "1000 - Cash".
            return ID + " - " + Description;
        }
    }
}
