using MelmeNex.Core;
using MelmeNex.Shared;

namespace MelmeNex.Services
{
    /// <summary>
    /// A service that composes its own extensions (persistence adapters) and does its database
    /// work on pool threads.
    /// </summary>
    public abstract class AdvisorExtensibilityServiceBase : ServiceBase
    {
        protected readonly ApplicationEventThreadMgr ThreadMgr = new ApplicationEventThreadMgr();
    }
}
