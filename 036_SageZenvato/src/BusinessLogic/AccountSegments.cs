using System;
using System.Collections.Generic;

using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's account ID segments (up to five, set in the general ledger defaults: a name,
    /// a length and the separator after it) and the segment values the chart of accounts uses.
    /// </summary>
    public static class AccountSegments
    {
        /// <summary>The general ledger defaults record, read for its segment definitions.</summary>
        private class SegmentDefaults : GLPeriods
        {
            public AccountSegmentData[] Segments
            {
                get { return MyDHO.AccountSegments; }
            }
        }

        /// <summary>The defined segments (length above zero), in their order within an account ID.</summary>
        public static List<AccountSegmentData> GetAccountSegmentTypeList()
        {
            List<AccountSegmentData> types = new List<AccountSegmentData>();
            SegmentDefaults defaults = new SegmentDefaults();
            defaults.Load(GLPeriods.Instance.Key);
            foreach (AccountSegmentData segment in defaults.Segments)
            {
                if (segment.Length > 0)
                    types.Add(segment);
            }
            return types;
        }

        /// <summary>
        /// For each segment of <paramref name="typeList"/>, the distinct values that segment takes in
        /// the accounts' IDs, sorted; lists are in the order of <paramref name="typeList"/>.
        /// </summary>
        public static void CreateSegmentLists(out List<List<string>> segmentLists, List<AccountSegmentData> typeList)
        {
            List<SortedSet<string>> values = new List<SortedSet<string>>();
            foreach (AccountSegmentData type in typeList)
                values.Add(new SortedSet<string>(StringComparer.OrdinalIgnoreCase));

            MiniAccountList accounts = new MiniAccountList();
            for (int index = 0; index < accounts.Count; index++)
            {
                string id = accounts[index].ID ?? string.Empty;
                int start = 0;
                for (int segment = 0; segment < typeList.Count && start < id.Length; segment++)
                {
                    int length = Math.Min(typeList[segment].Length, id.Length - start);
                    values[segment].Add(id.Substring(start, length));
                    start += length + (typeList[segment].Separator ?? string.Empty).Length;
                }
            }

            segmentLists = new List<List<string>>();
            foreach (SortedSet<string> set in values)
                segmentLists.Add(new List<string>(set));
        }
    }
}
