/*
 * Declares the load, export and clear operations on UsageRecord sequences that RuleStore calls on
 * each of its rules.
 */
using System.Collections.Generic;

namespace MelmeNex.Rules
{
    public interface IUsageDataPersistence
    {
        void LoadUsageData(IEnumerable<UsageRecord> usageRecords);
        IEnumerable<UsageRecord> GetUsageData();
        void ClearUsageData();
    }
}
