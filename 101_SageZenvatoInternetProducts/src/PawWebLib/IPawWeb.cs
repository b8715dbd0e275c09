using System;
using System.Runtime.InteropServices;
namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// This interface provides central access to the other Paw Toolkit Web ole automation servers.
    /// </summary>
	[Guid(COMInterfaceDefs.IPawWebGuid)]
	public interface IPawWeb
	{
        /// <summary>
        /// This function creates an object of a given programId and returns it to the caller.
        /// </summary>
        [DispId(1)]
        Object CreateObject(String ProgID);

        /// <summary>
        /// This function decodes an HTML string, and returns the decoded string.
        /// </summary>
        [DispId(2)]
        String HTMLDecode(String value);
        
        /// <summary>
        /// This function encodes a string to be URL safe, and returns the encoded string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [DispId(4)]
        String URLEncode(String value);
        /// <summary>
        /// This function creates a message box of the specified style, buttons, and title and returns relevant information.
        /// </summary>
        [DispId(5)]
        int MsgBox(String Msg, int Buttons, String Title, String HelpFile, int HelpContext);

        /// <summary>
        /// This property returns the IHostApp interface for accessing runtime information from the host flavor.
        /// </summary>
        [DispId(6)]
        IHostApp HostApp { get; }

        /// <summary>
        /// This property returns the AppObj interface for accessing runtime information from the host flavor.
        /// </summary>
        [DispId(7)]
        IAppObj PAWApp { get; }

        /// <summary>
        /// This property returns the IPTToday interface.
        /// </summary>
        [DispId(8)]
        IPTToday PTToday { get; }

        /// <summary>
        /// This function returns the directory path of special folders specified in the CSIDL value.  SHGetFolderPath API function is used.        
        /// </summary>
        [DispId(9)]
        String GetUserDirectory(int CsidlValue);

        /// <summary>
        /// This function encodes an HTML string, and returns the encoded string.
        /// </summary>
        [DispId(10)]
        String HTMLEncode(String value);
        
        /// <summary>
        /// This function decodes a URL encoded string, and returns the decoded string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [DispId(11)]
        String URLDecode(String value);


	}

}
