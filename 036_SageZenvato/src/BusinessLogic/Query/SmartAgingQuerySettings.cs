using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Query.AgingQueryManager
{
    /// <summary>
    /// Aging query settings taken from the company: the aging periods (days and labels) and the
    /// date aged by (due date or invoice date) of the receivables defaults, or of the payables
    /// defaults when aging payables.
    /// </summary>
    public class SmartAgingQuerySettings : AgingDataQuerySettings
    {
        /// <summary>The as-of date's accounting period ends the aging; a date outside every period keeps the date itself.</summary>
        protected override void OnAsOfDateChanged()
        {
            m_asOfDatePeriodEnd = AsOfDate;
            GLPeriods periods = GLPeriods.Instance;
            uint period = periods.GetPeriodForDate(AsOfDate);
            if (period != 0)
            {
                m_asOfDatePeriodEnd = periods.GetToDateForPeriod(period);
            }
        }

        /// <summary>Reads the aging periods and the date to age by from the defaults.</summary>
        public void LoadSettings()
        {
            AgeDefinitionData[] ages;
            if (AsAgedReceivables)
            {
                UseInvoiceDate = !ARDefaults.Instance.AgeByDueDate;
                ages = ARDefaults.Instance.AgeDefinitions;
            }
            else
            {
                UseInvoiceDate = !APDefaults.Instance.AgeByDueDate;
                ages = APDefaults.Instance.AgeCols;
            }
            if (ages == null || ages.Length < 4)
            {
                return;
            }
            Period0Days = ages[0].NumberOfDays;
            Period1Days = ages[1].NumberOfDays;
            Period2Days = ages[2].NumberOfDays;
            Period3Days = ages[3].NumberOfDays;
            Period0Label = ages[0].Label;
            Period1Label = ages[1].Label;
            Period2Label = ages[2].Label;
            Period3Label = ages[3].Label;
        }
    }
}
