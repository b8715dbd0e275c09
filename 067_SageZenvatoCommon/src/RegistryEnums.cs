namespace Sage.Zenvato.Common
{
    /// <summary>
    /// An unset mode is None, which selects neither reading nor writing.
    /// </summary>
    public enum RegistryOpenMode
    {
        None = 0,
        Read = 1,
        Write = 2
    }
    /// <summary>
    /// Values 0 to 6 belong to this enum only. They differ from Microsoft.Win32.RegistryHive, whose
    /// members carry the HKEY handle values.
    /// </summary>
    public enum RegistryRootEnum
    {
        //
        // Summary:
        //     Hives the root of the registry.
        ClassesRoot = 0,
        //
        // Summary:
        //     Hives the currrent config.
        CurrentConfig = 1,
        //
        // Summary:
        //     Hives the current user of the registry.
        CurrentUser = 2,
        //
        // Summary:
        //     Hives the dyn data 3
        DynData = 3,
        //
        // Summary:
        //     Hives the local machine.
        LocalMachine = 4,
        //
        // Summary:
        //     Hives the performance data.
        PerformanceData = 5,
        //
        // Summary:
        //     Hives the users of the registry.
        Users = 6
    }
}
