/*
 * COM entry point that hands scripts the dialog wrapper, whose constructor is internal. The first
 * read of CommonDialogCtl creates one CommonDialogCtlClass, and every later read returns that same
 * instance. Settings made through one read therefore persist into the next.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// Implementation of IptCommonDialog
    /// </summary>
    [ProgId(COMInterfaceDefs.ptCommonDialogProgID)]
    [Guid(COMInterfaceDefs.ptCommonDialogGuid)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IptCommonDialog))]
    public class ptCommonDialog : IptCommonDialog
    {
        private CommonDialogCtlClass m_ctl;

        public ICommonDialogCtlClass CommonDialogCtl
        {
            get
            {
                if (m_ctl == null)
                {
                    m_ctl = new CommonDialogCtlClass();
                }
                return m_ctl;
            }
        }
    }

}
