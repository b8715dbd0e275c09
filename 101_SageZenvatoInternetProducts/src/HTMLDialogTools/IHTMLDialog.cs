using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts.HTMLDialogTools
{

    [Guid("FD2359A2-29E6-4A0F-9084-0F6FAE62D08B")]
    public interface IHTMLDialog
    {
        /// <summary>
        /// Scripts call by DispId. Numbers 4, 5 and 8 are unused, and the existing numbers must stay
        /// as they are.
        /// </summary>
        [DispId(1)]
        void Refresh();

        [DispId(2)]
        void CloseActiveBrowser();

        [DispId(3)]
        void setSize(int nWidth, int nHeight);


        [DispId(6)]
        void NavigateToLocalErrorPage();

        /// <summary>
        /// The getter and setter share DispId 7.
        /// </summary>
        [DispId(7)]
        string ErrorPage { get; set; }

        [DispId(9)]
        int MyMsgBox(string sPrompt, int nButtons, string sTitle);

        [DispId(10)]
        void AllowWindowToClose(bool bAllowWindowClose);

        [DispId(11)]
        void ShowDialogHTML(IWin32Window owner, string sUrl);
    }

    /// <summary>
    /// Kept out of COM, since scripts receive the event through IHTMLDialog_Events.
    /// </summary>
    [ComVisible(false)]
    public delegate void CloseRequestDelegate();
    /// <summary>
    /// Dispatch-only event interface, so scripts receive CloseRequest by DispId 12.
    /// </summary>
    [Guid("11A1BFC9-C443-4D6A-A9F7-3771A1A2CEF4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDialog_Events
    {
        [DispId(12)]
        void CloseRequest();
    }

}
