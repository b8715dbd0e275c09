namespace VelriNix
{
    /// <summary>
    /// Generic class to configure a typed parser when no config section exists for it.
    /// </summary>
    public class VoidConfig
    {
    }
}
