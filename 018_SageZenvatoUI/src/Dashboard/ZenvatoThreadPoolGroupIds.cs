using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    /// <summary>The thread-pool groups the dashboard's modules and payment pages compute on, by their host names.</summary>
    public static class ZenvatoThreadPoolGroupIds
    {
        public const int cZenvatoThreadPoolGroupIdCompute = (int)ZenvatoThreadPool.ThreadPoolGroupIds.Dashboard;
        public const ZenvatoThreadPool.ThreadPoolGroupIds cZenvatoThreadPoolGroupIdTORDALORFortisCreditCardPaymentCenter = ZenvatoThreadPool.ThreadPoolGroupIds.FortisPaymentCenter;
        public const ZenvatoThreadPool.ThreadPoolGroupIds cZenvatoThreadPoolGroupIdTORDALORPayaCreditCardPaymentCenter = ZenvatoThreadPool.ThreadPoolGroupIds.PayaPaymentCenter;
    }
}
