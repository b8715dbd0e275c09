using System.Runtime.InteropServices;

namespace Sage.PEP.Client
{
    // Constants used with each exported interface
    [ComVisible(false)]
    public class Constants
    {
        /// <summary>
        /// These GUIDs and the ProgID are the registered COM identities; changing one breaks
        /// existing COM clients until they are re-registered.
        /// </summary>
        public const string IPEPClient_GUID = "7BC529B5-7172-4c07-AEB4-0D8B77EAB761";

        public const string PEPClient_GUID = "40B7F11B-13D3-4bcc-8153-27091FE554A4";

        public const string UploadResponse_GUID = "F02CCC57-8A2D-4b44-8050-0F853FEC7452";

        public const string PEPCOMErrorCode_GUID = "E87FC546-D610-4370-B011-7712CAA8CFA7";

        // Used for COM so this class can be creatable
        public const string PEPClient_PROGID = "Sage.PEP.Client.PEPClient";
    }
}
