namespace MelmeNex.Core
{
    /// <summary>
    ///     Used to store context key-value data through an application event.
    /// </summary>
    public class ContextKeyValueData
    {
        /// <summary>
        /// The context of the key-value that this manager is handling.
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// The user id that's currently logged into Advisor.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// The name of the key that's associate with this value.
        /// </summary>
        public string KeyName { get; set; }

        /// <summary>
        /// The value
        /// </summary>
        public string TextValue { get; set; }
    }
}
