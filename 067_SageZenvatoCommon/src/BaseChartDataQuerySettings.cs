using System;
using System.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    public abstract class BaseChartDataQuerySettings: QuerySettings
    {
        #region Variables

        private bool m_isAsOfDateInRange=true;
        private DateTime m_asOfDate = DateTime.MinValue;
        protected DateTime m_asOfDatePeriodBegin = DateTime.MinValue;
        protected DateTime m_asOfDatePeriodEnd = DateTime.MinValue;
        protected uint m_asOfDatePeriod;
        protected uint m_asOfPeriodBegin;
        private ArrayList m_accountIDs;
        private bool m_accountIDsAssigned;
        private ArrayList m_accountTypes;
        private ActiveFlagFilterType m_ActiveFlagFilter;
        private bool m_includeZeroBalanceAccounts;

        // Typed flags for the values of the active filter.
        public enum ActiveFlagFilterType
        {
            All,
            OnlyActive,
            OnlyInactive
        }

        private bool m_includeBuckets = true;

        protected abstract void OnAsOfDateChanged();

        #endregion

        #region Constructors

        public BaseChartDataQuerySettings()
        {}
        #endregion

        #region Properties

        public bool AsOfDateInRange
        {
            get
            {
                return m_isAsOfDateInRange;
            }
            set
            {
                m_isAsOfDateInRange=value;
            }
        }

        public virtual ArrayList AccountIDs
        {
            get
            {
                if (m_accountIDs == null)
                {
                    m_accountIDs = new ArrayList();
                    m_accountIDsAssigned = false;
                }
                return m_accountIDs;
            }
            set
            {
                m_accountIDs = value;
                m_accountIDsAssigned = true;
            }
        }

        public virtual ArrayList AccountGLAcntNumbers
        {
            // The base class stores no GL numbers; the setter discards the value.
            get { return null; }
            set { }
        }

        public virtual ArrayList AccountTypes
        {
            get
            {
                if (m_accountTypes == null)
                {
                    m_accountTypes = new ArrayList();
                }
                return m_accountTypes;
            }
            set
            {
                m_accountTypes = value;
            }
        }

        public virtual ActiveFlagFilterType ActiveFlagFilter
        {
            get
            {
                return m_ActiveFlagFilter;
            }
            set
            {
                m_ActiveFlagFilter = value;
            }
        }

        public virtual bool IncludeBuckets
        {
            get
            {
                return m_includeBuckets;
            }
            set
            {
                m_includeBuckets = value;
            }
        }

        public virtual bool IncludeZeroBalanceAccounts
        {
            get
            {
                return m_includeZeroBalanceAccounts;
            }
            set
            {
                m_includeZeroBalanceAccounts = value;
            }
        }

        public bool HasRequiredFields
        {
            // Both the as-of date and the period begin must be set; the period end is not checked.
            get
            {
                return (
                    m_asOfDate != DateTime.MinValue &&
                    m_asOfDatePeriodBegin != DateTime.MinValue );
            }
        }

        /// <summary>
        /// The date the information is "as of" (i.e. the ending date of the period the report should cover)
        /// </summary>
        /// <remarks>
        /// When this date is set, <see cref="AsOfDatePeriodEnd"/> will be set to the end of the period that contains the specified date.
        /// 
        /// The child class should override OnAsOfDateChanged to set additional info as needed.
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
        public DateTime AsOfDatePeriodBegin { get { return m_asOfDatePeriodBegin; } }
        public DateTime AsOfDatePeriodEnd { get { return m_asOfDatePeriodEnd; } }
        /// <summary>
        /// The ending date (inclusive) to which the chart data query should pull data.
        /// </summary>
        public virtual DateTime QueryEndDate { get { return m_asOfDatePeriodEnd; } } 
        public uint AsOfPeriodBegin { get { return m_asOfPeriodBegin; } }
        public uint AsOfDatePeriod { get { return m_asOfDatePeriod; } }
        #endregion

        #region Methods

        /// <summary>
        /// Clears the AsOfDate, its period and the AsOfDatePeriodBegin date.
        /// </summary>
        public void ClearAsOfDate()
        {
            // m_asOfDatePeriodEnd is left unchanged.
            m_asOfDate = DateTime.MinValue;
            m_asOfDatePeriod = 0;
            m_asOfDatePeriodBegin = DateTime.MinValue;
        }

        public void ClearActiveFlagFilter()
        {
            m_ActiveFlagFilter = ActiveFlagFilterType.All;
        }

        public bool IsAccountIDIncluded(string id)
        {
            // A null list means no filter, so every ID is included. An assigned empty list excludes every
            // ID. An empty list created by the AccountIDs getter is treated like a null list, so every ID
            // is included.
            return (m_accountIDs == null || (m_accountIDs.Count == 0 && !m_accountIDsAssigned) || m_accountIDs.Contains(id));
        }
        #endregion
    }
}
