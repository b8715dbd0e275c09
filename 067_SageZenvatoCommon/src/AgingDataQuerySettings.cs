/*
 * Abstract base for aging query settings: it holds an as-of date, four day-count buckets with
 * labels, a list of JournalEx values and customer or vendor filter flags. Each bucket's date range
 * is derived on read from AsOfDate and the day counts, so changing either moves every range.
 * Setting AsOfDate calls the subclass's OnAsOfDateChanged, and m_asOfDatePeriodEnd is left for a
 * subclass to fill in, since this class never assigns it.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    public abstract class AgingDataQuerySettings : QuerySettings
    {
        #region Variables

        private DateTime m_asOfDate = DateTime.MinValue;
        protected DateTime m_asOfDatePeriodEnd = DateTime.MinValue;
        private List<int> m_journalEx = new List<int>();
        private bool m_bUseInvoiceDate;

        /// <summary>
        /// Runs after m_asOfDate is stored, so an override that reads AsOfDate sees the new value.
        /// </summary>
        protected abstract void OnAsOfDateChanged();

        /// <summary>
        /// Day counts measured back from TargetDate; each bucket starts that many days before it,
        /// so the counts must grow from period 0 to 3 for the ranges to stay in order.
        /// </summary>
        private int
            m_nPer0Days = 30,
            m_nPer1Days = 60,
            m_nPer2Days = 90,
            m_nPer3Days = 999;

        private string
            m_per0Label = "0 - 30",
            m_per1Label = "31 - 60",
            m_per2Label = "61 - 90",
            m_per3Label = "Over 90 days";

        private bool m_FilterByCustVendRecordNumber;	// filter aging data by customer or vendor recordNumber
        private int m_CustVendRecordNumber = -1;		// valid values for customer or vendor recordNumber

        private bool m_ReturnCustVendAgingList;		// Generate an aging list for customer and vendors 
        #endregion

        #region Constructors

        public AgingDataQuerySettings()
        {

        }
        #endregion

        #region Properties

        /// <summary>
        /// True when 8 or 9 is in JournalEx; a list holding only 10, or one edited through
        /// JournalEx without 8 or 9, gives false.
        /// </summary>
        public bool AsAgedReceivables {
            get
            {
                return m_journalEx.Contains(8) || m_journalEx.Contains(9);
            }
            set
            {
                // The setter replaces the whole list: true stores 8, 9 and 10, false stores 11 and
                // 12.
                m_journalEx.Clear();

                if (value)
                {
                    m_journalEx.Add(8);
                    m_journalEx.Add(9);
                    m_journalEx.Add(10);
                }
                else
                {
                    m_journalEx.Add(11);
                    m_journalEx.Add(12);
                }
            }
        }

        public List<int> JournalEx { get { return this.m_journalEx; } }

        public bool UseInvoiceDate { get { return this.m_bUseInvoiceDate; } set { this.m_bUseInvoiceDate = value; } }

        public int Period0Days { get { return this.m_nPer0Days; } set { this.m_nPer0Days = value; } }
        public int Period1Days { get { return this.m_nPer1Days; } set { this.m_nPer1Days = value; } }
        public int Period2Days { get { return this.m_nPer2Days; } set { this.m_nPer2Days = value; } }
        public int Period3Days { get { return this.m_nPer3Days; } set { this.m_nPer3Days = value; } }

        public string Period0Label { get { return this.m_per0Label; } set { this.m_per0Label = value; } }
        public string Period1Label { get { return this.m_per1Label; } set { this.m_per1Label = value; } }
        public string Period2Label { get { return this.m_per2Label; } set { this.m_per2Label = value; } }
        public string Period3Label { get { return this.m_per3Label; } set { this.m_per3Label = value; } }

        /// <summary>
        /// While AsOfDate is still DateTime.MinValue, every FromDate and every ToDate except
        /// Period0ToDate throws ArgumentOutOfRangeException, because each subtracts days from it.
        /// </summary>
        public DateTime TargetDate { get { return this.AsOfDate; } }

        /// <summary>
        /// With the default counts and target day T, the buckets are T-30 to T, T-60 to T-31, T-90
        /// to T-61 and T-999 to T-91, so adjacent ranges neither overlap nor leave a gap.
        /// </summary>
        public DateTime Period0FromDate { get { return this.TargetDate.AddDays(-this.Period0Days); } }
        public DateTime Period0ToDate { get { return this.TargetDate; } }

        public DateTime Period1FromDate { get { return this.TargetDate.AddDays(-this.Period1Days); } }
        /// <summary>
        /// Each later bucket ends one day before the previous bucket starts, rather than at its own
        /// day count.
        /// </summary>
        public DateTime Period1ToDate { get { return this.Period0FromDate.AddDays(-1); } }

        public DateTime Period2FromDate { get { return this.TargetDate.AddDays(-this.Period2Days); } }
        public DateTime Period2ToDate { get { return this.Period1FromDate.AddDays(-1); } }

        public DateTime Period3FromDate { get { return this.TargetDate.AddDays(-this.Period3Days); } }
        public DateTime Period3ToDate { get { return this.Period2FromDate.AddDays(-1); } }

        public int CustVendRecordNumber
        {
            get { return this.m_CustVendRecordNumber; }
            set { this.m_CustVendRecordNumber = value; }
        }

        public bool FilterByCustVendRecordNumber
        {
            get { return this.m_FilterByCustVendRecordNumber; }
            set { this.m_FilterByCustVendRecordNumber = value; }
        }

        public bool ReturnCustVendAgingList
        {
            get { return this.m_ReturnCustVendAgingList; }
            set { this.m_ReturnCustVendAgingList = value; }
        }

        /// <summary>
        /// Always true; no field, not even AsOfDate, is checked.
        /// </summary>
        public bool HasRequiredFields
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// The date the information is "as of" (i.e. the ending date of the period the report should cover)
        /// </summary>
        /// <remarks>
        /// When this date is set, <see cref="AsOfDatePeriodEnd"/> will be set to the end of the period that contains the specified date.
        /// 
        /// Child classes should override the OnAsOfDateChanged method to set any additional information needed.
        /// </remarks>
        public DateTime AsOfDate {
            get
            {
                return m_asOfDate; 
            }
            set
            {
                m_asOfDate = value;
                OnAsOfDateChanged();
            }
        }
        /// <summary>
        /// Stays DateTime.MinValue until a subclass assigns m_asOfDatePeriodEnd.
        /// </summary>
        public DateTime AsOfDatePeriodEnd { get { return m_asOfDatePeriodEnd; } }
        #endregion
    } // class AgingDataQuerySettings
} // namespace Sage.Zenvato.Common
