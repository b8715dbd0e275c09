using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    /// <summary>The thread-pool groups the dashboard's modules and payment pages compute on, by their host names.</summary>
    public static class ZenvatoThreadPoolGroupIds
    {
        public const int cZenvatoThreadPoolGroupIdCompute = (int)ZenvatoThreadPool.ThreadPoolGroupIds.Dashboard;
        public const int cZenvatoThreadPoolGroupIdTORDALORFortisCreditCardPaymentCenter = (int)ZenvatoThreadPool.ThreadPoolGroupIds.FortisPaymentCenter;
        public const int cZenvatoThreadPoolGroupIdTORDALORPayaCreditCardPaymentCenter = (int)ZenvatoThreadPool.ThreadPoolGroupIds.PayaPaymentCenter;
    }
}
