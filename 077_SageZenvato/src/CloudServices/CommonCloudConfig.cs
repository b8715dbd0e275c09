/*
 * Holds the fixed per-environment endpoint tables and default header values that the other half of
 * this partial class reads. The three address arrays are indexed by the same environment number,
 * from GetCloudServiceEnv, so entry 0 is the live one and the remaining entries follow in the same
 * order in every table. The two constants are only defaults, and configuration can replace them at
 * runtime.
 */
namespace Sage.Zenvato.CloudServices
{
    /// <summary>
    /// Defines constants used by common cloud framework config
    /// </summary>
    public partial class CommonCloudConfig
    {
        /// <summary>
        /// Five entries, matching the other two tables; QA, DEV and SANDBOX all point to the QA
        /// token host.
        /// </summary>
        private static readonly string[] TOKEN_SERVICE_ADDRESS = {
            "https://www.tokenservice.example/api/v1", // PROD
            "https://pp.tokenservice.example/api/v1", // PP
            "https://qa.tokenservice.example/api/v1", // QA
            "https://qa.tokenservice.example/api/v1", // DEV
            "https://qa.tokenservice.example/api/v1", // SANDBOX
        };

        /// <summary>
        /// Returned by ProductID only when the CloudServiceProductID app setting is missing, empty
        /// or unreadable.
        /// </summary>
        internal const string PRODUCT_ID = "YOUR_PRODUCT_ID";

        /// <summary>
        /// Returned by ProviderHeader only when the CloudServiceProvider app setting is missing,
        /// empty or unreadable.
        /// </summary>
        internal const string PROVIDER_HDR = "na.pass";

        // CCServices UI Environments
        private static readonly string[] API_BASE_ADDRESS = { 
            "https://api-money.cloudpay.example",                     //LIVE
            "https://pp-api-money.cloudpay.example",                  //PP
            "https://qa-api-money.cloudpay.example",                  //QA
            "https://dev-api-money.cloudpay.example",                 //DEV
            "https://sandbox-api-money.cloudpay.example"              //SANDBOX
        };

        /// <summary>
        /// Appended to the environment's API base, not used on its own.
        /// </summary>
        private static readonly string API_AUTH_FOLDER = "/auth-v1";

        private static readonly string[] WEBUI_BASE_ADDRESS = { 
            "https://money.cloudpay.example",                         //LIVE
            "https://pp-money.cloudpay.example",                      //PP
            "https://qa-money.cloudpay.example",                      //QA
            "https://dev-money.cloudpay.example",                     //DEV
            "https://sandbox-money.cloudpay.example"                  //SANDBOX
        };
    }
}
