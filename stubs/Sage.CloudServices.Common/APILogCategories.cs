// Stands in for Sage.CloudServices.Common.APILogCategories of the cloud services library: the program log's
// categories that the cloud services write under.
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.CloudServices.Common
{
    public static class APILogCategories
    {
        public const LogFile.LogCategory PAYMENTCLOUD = LogFile.LogCategory.CloudServices;
    }
}
