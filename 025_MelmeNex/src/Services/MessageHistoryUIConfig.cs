namespace MelmeNex.Services
{
    /// <summary>
    /// Helper class for Message History UI window
    /// </summary>
    public class MessageHistoryUIConfig
    {
        /// <summary>
        /// Configuration setting
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Configuration value
        /// </summary>
        public string Value { get; set; }
    }
}
