/*
 * Carries a selected file to event handlers as an EventArgs subclass. The property reads and
 * writes one field, which stays null until a caller assigns it.
 */
using System;
using System.IO;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    public class CompanySelectedEventArgs : EventArgs
    {
        //****************************************************************
        //                         Public Properties
        //****************************************************************
        private FileInfo m_selectedFileInfo;
        public FileInfo SelectedFileInfo
        {
            get
            {
                return m_selectedFileInfo;
            }
            set
            {
                m_selectedFileInfo = value;                
            }
        }
    }
}
