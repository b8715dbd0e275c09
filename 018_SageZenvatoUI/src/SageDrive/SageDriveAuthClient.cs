/*
 * Provides one shared Sage Drive auth client, built on the Sage ID client with a Sage Drive auth
 * model that uses a WebBrowserOverride.
 */
using Sage.Zenvato.UI.SageId;
using Sage.Zenvato.BusinessLogic.SageDrive;

namespace Sage.Zenvato.UI.SageDrive
{
    public class SageDriveAuthClient : SageIdAuthClient
    {
        private static SageDriveAuthClient s_instance = null;

        private SageDriveAuthClient()
            : base(new SageDriveAuthModel(new WebBrowserOverride()))
        {
        }

        public static SageDriveAuthClient Instance
        {
            get
            {
                // Created on first access and reused afterwards; the private constructor leaves
                // Instance as the only way to get one.
                if (s_instance == null)
                {
                    s_instance = new SageDriveAuthClient();
                }
                return s_instance;
            }
        }
    }    
}
