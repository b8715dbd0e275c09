using System.Collections.Generic;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Loads, returns and clears usage data
    /// </summary>
    internal interface IUsageDataPersistence
    {
        /// <summary>
        /// Implementations take in a sequence of usage records, hand back the current set, and can
        /// clear it.
        /// </summary>
        void LoadUsageData(IEnumerable<UsageRecord> usageRecords);

        IEnumerable<UsageRecord> GetUsageData();

        void ClearUsageData();
    }
}
