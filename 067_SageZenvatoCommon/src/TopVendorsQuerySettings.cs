using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Settings for the top-vendors query, the vendor counterpart of TopCustomersQuerySettings.
    /// Unset dates stay DateTime.MinValue and VendorRecordNumber stays -1.
    /// </summary>
    public class TopVendorsQuerySettings : QuerySettings
    {
        private DateTime m_FromDate = DateTime.MinValue;
        private DateTime m_ToDate = DateTime.MinValue;
        private int m_VendorRecordNumber = -1;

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

        public bool IncludeSpecificVendor { get; set; }

        public int VendorRecordNumber
        {
            get { return m_VendorRecordNumber; }
            set { m_VendorRecordNumber = value; }
        }
    }
}
