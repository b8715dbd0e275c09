/*
 * Holds the parameters of a top-customers query as plain get/set properties on top of
 * QuerySettings, with no checks between them.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.Common
{
    public class TopCustomersQuerySettings : QuerySettings
    {
        #region Members
        /// <summary>
        /// Unset values keep these defaults: DateTime.MinValue for both dates, -1 for the record
        /// number and false for both flags.
        /// </summary>
        private DateTime m_FromDate = DateTime.MinValue;
        private DateTime m_ToDate = DateTime.MinValue;
        private int m_CustomerRecortNumber = -1;
        private bool m_hasCustomerToInclude = false;
        private bool m_isCashBasisCompany = false;
        #endregion
        #region Public Interface

        public DateTime FromDate
        {
            get { return m_FromDate; }
            set { m_FromDate = value; }
        }

        public DateTime ToDate
        {
            get { return m_ToDate; }
            set { m_ToDate = value; }
        }

        /// <summary>
        /// Stored separately from CustomerRecordNumber; setting one does not change the other.
        /// </summary>
        public bool IncludeSpecificCustomer
        {
            get { return m_hasCustomerToInclude; }
            set { m_hasCustomerToInclude = value; }
        }

        public int CustomerRecordNumber
        {
            get { return m_CustomerRecortNumber; }
            set { m_CustomerRecortNumber = value; }
        }

        public bool IsCashBasisCompany
        {
            get { return m_isCashBasisCompany; }
            set { m_isCashBasisCompany = value;
            }
        }
        #endregion

    }
}
