/*
 * Stores the settings for a single-file open dialog and shows that dialog on request. Callers set
 * the title, filter, default extension and starting file name through the properties, then call
 * ShowOpen. ShowOpen copies those values onto an OpenFileDialog and shows it modally. On OK, the
 * chosen path is written back into FileName. On cancel, CancelError decides whether the caller
 * gets a COMException or a quiet return. The internal constructor means only code in this
 * assembly, such as ptCommonDialog, can create instances.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Sage.Zenvato.InternetProducts.PawWebLib.Forms;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    [Guid(COMInterfaceDefs.CommonDialogCtlClassGuid)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ICommonDialogCtlClass))]
    public class CommonDialogCtlClass : ICommonDialogCtlClass
    {
        /// <summary>
        /// When true, a cancelled ShowOpen throws instead of returning; it starts out false.
        /// </summary>
        private bool m_CancelError;
        private string m_DefaultExt = string.Empty;
        private string m_Filter = string.Empty;
        private string m_DialogTitle = string.Empty;
        private Int32 m_Flags = 0x100C;

        // Disallow instances from being created externally.
        internal CommonDialogCtlClass()
        {
        }

        public bool CancelError
        {
            get
            {
                return m_CancelError;
            }
            set
            {
                m_CancelError = value;
            }
        }

        public string DefaultExt
        {
            get
            {
                return m_DefaultExt;
            }
            set
            {
                m_DefaultExt = value;
            }
        }

        public string Filter
        {
            get
            {
                return m_Filter;
            }
            set
            {
                m_Filter = value;
            }
        }

        public string DialogTitle
        {
            get
            {
                return m_DialogTitle;
            }
            set
            {
                m_DialogTitle = value;
            }
        }

        public Int32 Flags
        {
            get
            {
                return m_Flags;
            }
            set
            {
                m_Flags = value;
            }
        }

        string m_FileName = string.Empty;

        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                m_FileName = value;
            }
        }

        /// <summary>
        /// FileName both seeds the dialog's initial name and receives the result. It is overwritten
        /// only on OK, so a cancel leaves the caller's previous value in place.
        /// </summary>
        public void ShowOpen()
        {
            bool fSuccess = false;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Multiselect = false;
                ofd.RestoreDirectory = true;
                ofd.ShowReadOnly = false;
                ofd.DefaultExt = DefaultExt;
                ofd.Filter = Filter;
                ofd.Title = DialogTitle;
                ofd.FileName = FileName;
                fSuccess = ofd.ShowDialog() == DialogResult.OK;
                if (!fSuccess)
                {
                    if (CancelError)
                    {
                        // Script callers see the E_UNEXPECTED HRESULT as a raised error. That lets
                        // them tell a cancel apart from a successful pick when CancelError is set.
                        throw new COMException(string.Empty, (int)HRESULT.E_UNEXPECTED);
                    }
                    return;
                }
                FileName = ofd.FileName;
            }
        }
    }
}
