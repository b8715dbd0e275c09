/*
 * Carries a window's technology and the role, pattern adapter and value reader names chosen for
 * it.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public interface IMonitorBuilderInfo
    {
        Techkind WindowTechnology { get; }
        string RoleName { get; }
        string PatternAdapterName { get; }
        string ValueReaderName { get; }
    }
}
