namespace Sage.Zenvato.DataTypes
{
    public enum TrackingType
    {
        /// <summary>
        /// Values are explicit; 0 is Unknown.
        /// </summary>
        Unknown = 0,
        WindowAccessed = 1, // Window accessed based on opening and tracking the window using usage logger
    }
}
