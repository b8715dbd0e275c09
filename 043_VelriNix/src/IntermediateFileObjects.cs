/*
 * Plain data holders for one company's and one employee's month-by-month values, with a slot for
 * each month plus AllYear. Each value sits in its own small class. Its IsSet flag tells a value
 * that was never filled from one that holds its default, such as false or 0. Nothing here fills or
 * checks these flags.
 */
namespace VelriNix
{
    public class CompanyAllMonthValues
    {
        public MonthValues AllYear;
        public MonthValues Jan;
        public MonthValues Feb;
        public MonthValues Mar;
        public MonthValues Apr;
        public MonthValues May;
        public MonthValues Jun;
        public MonthValues Jul;
        public MonthValues Aug;
        public MonthValues Sep;
        public MonthValues Oct;
        public MonthValues Nov;
        public MonthValues Dec;

        /// <summary>
        /// IsSet is needed because a bool field on its own cannot show that no value was given.
        /// </summary>
        public class MinCovOffer
        {
            public bool Value;
            public bool IsSet;
        }

        /// <summary>
        /// Counts carry IsValid besides IsSet, so a count can be recorded yet marked not valid;
        /// when that happens is decided by the code that fills them.
        /// </summary>
        public class FullTimeEmpCount
        {
            public int Value;
            public bool IsSet;
            public bool IsValid;
        }

        public class TotalEmpCount
        {
            public int Value;
            public bool IsSet;
            public bool IsValid;
        }

        public class AggregatedGroup
        {
            public bool Value;
            public bool IsSet;
        }

        public class SafeHarbor
        {
            public string Value;
            public bool IsSet;
        }

        /// <summary>
        /// Month holds a label string alongside the values; every value field stays null until it
        /// is assigned.
        /// </summary>
        public class MonthValues
        {
            public string Month;
            public MinCovOffer MinCovOffer;
            public FullTimeEmpCount FullTimeEmpCount;
            public TotalEmpCount TotalEmpCount;
            public AggregatedGroup AggregatedGroup;
            public SafeHarbor SafeHarbor;
        }
    }

    /// <summary>
    /// Mirrors CompanyAllMonthValues for one employee. Its nested SafeHarbor and MonthValues are
    /// separate types from the company ones despite sharing their names.
    /// </summary>
    public class EmployeeAllMonthValues
    {
        public MonthValues AllYear;
        public MonthValues Jan;
        public MonthValues Feb;
        public MonthValues Mar;
        public MonthValues Apr;
        public MonthValues May;
        public MonthValues Jun;
        public MonthValues Jul;
        public MonthValues Aug;
        public MonthValues Sep;
        public MonthValues Oct;
        public MonthValues Nov;
        public MonthValues Dec;

        public class Offer
        {
            public string Value;
            public bool IsSet;
        }

        /// <summary>
        /// The share is a decimal and, like the counts, has an IsValid flag next to IsSet.
        /// </summary>
        public class EmpShare
        {
            public decimal Value;
            public bool IsSet;
            public bool IsValid;
        }

        public class SafeHarbor
        {
            public string Value;
            public bool IsSet;
        }

        public class ZipCode
        {
            public string Value;
            public bool IsSet;
        }

        public class MonthValues
        {
            public string Month;
            public Offer Offer;
            public EmpShare EmpShare;
            public SafeHarbor SafeHarbor;
            public ZipCode ZipCode;
        }
    }
}
