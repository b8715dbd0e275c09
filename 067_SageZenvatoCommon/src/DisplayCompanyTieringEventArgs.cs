/*
 * Carries company tiering values to DisplayCompanyTiering handlers; every property is settable
 * except the read-only flag.
 */
using System;

namespace Sage.Zenvato.Common
{
    public class DisplayCompanyTieringEventArgs : EventArgs
    {
        public bool CompanyTieringAccessible
        {
            get; set;
        }

        public bool CompanyTieringEnabled
        {
            get; set;
        }

        /// <summary>
        /// Read from CompanyTieringDetails on each access, so it gives the flag at read time.
        /// </summary>
        public bool IsCompanyOpenReadOnly
        {
            get { return CompanyTieringDetails.CompanyOpenReadOnly; }
        }

        public int CompanyTieringLimit
        {
            get; set;
        }

        public int AvailableCompanies
        {
            get; set;
        }

        public string CurrentActiveCompanyDescription { get; set; }

        public string CurrentCompanyStatusDescription { get; set; }
    }
}
