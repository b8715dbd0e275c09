using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// Implementation of IptCommonDialog
    /// </summary>
    [ProgId("InternetProducts33.ptCommonDialog")]
    [Guid("6E9AFF6B-F8F0-4B37-9BAD-34FBE7DF3E83")]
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
