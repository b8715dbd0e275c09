namespace MelmeNex.Old
{
    /// <summary>
    /// Usage count of a field on a window
    /// </summary>
    public class FieldUsage
    {
        /// <summary>
        /// The window identifier
        /// </summary>
        public string WindowId { get; set; }

        /// <summary>
        /// The element identifier
        /// </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// The number of times the field was used
        /// </summary>
        public int UsageCount { get; set; }
    }
}
