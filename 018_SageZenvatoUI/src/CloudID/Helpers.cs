using Sage.Zenvato.BusinessLogic.CloudID;

namespace Sage.Zenvato.UI.CloudID
{
    /// <summary>
    /// The Sage ID sign-in state as the cloud screens start and reset it.
    /// </summary>
    public static class Helpers
    {
        public static void Initialize()
        {
            CloudIdAuthClient.Instance.Startup();
        }

        /// <summary>Drops the kept sign-in, so the next login asks again.</summary>
        public static void ResetSageIDLogin()
        {
            CloudIdAuthClient.Instance.Reset();
        }
    }
}
