/*
 * Holds one company entry as five public string fields, with the modification date and drive flag
 * kept as text.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public class CompanyListItem
    {
        public System.String m_companyName;
        public System.String m_lastModifiedDate;
        public System.String m_companyPath;
        public System.String m_sageDriveActive;
        public System.String m_sageDriveDatasetID;
    }
}
