namespace Sage.Zenvato.BusinessLogic
{
    public partial class Company
    {
        /// <summary>
        /// Sage Account Login (users signing in with their Sage account) needs a company connected
        /// to the cloud.
        /// </summary>
        public static bool IsEligibleForSALFeature()
        {
            return Instance.IsCloudOnboarded;
        }
    }
}
