/*
 * Lets an identification carry the role, pattern and reader data built for its window.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public interface IContainsMonitorBuilderInfo
    {
        IMonitorBuilderInfo MonitorBuilderInfo { get; }
    }
}
