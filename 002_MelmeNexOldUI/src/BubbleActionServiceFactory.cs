namespace MelmeNex.Old.UI
{
    using MelmeNex.Old.Interfaces;

    /// <summary>
    /// Implement an ActionServiceFactory for creating the BubbleActionService.
    /// </summary>
    public class BubbleActionServiceFactory : IActionServiceFactory
    {
        /// <summary>
        /// Eagerly created; the private constructor prevents other instances.
        /// </summary>
        private static readonly BubbleActionServiceFactory instance = new BubbleActionServiceFactory();

        private BubbleActionServiceFactory()
        {
        }

        /// <summary>
        /// Gets the one and only instance of this class.
        /// </summary>
        public static BubbleActionServiceFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Creates the BubbleActionService.
        /// </summary>
        /// <returns>The new BubbleActionService instance.</returns>
        public IActionService Create()
        {
            // Returns the shared service every time, so all callers share one set of managers and
            // events.
            return BubbleActionService.Instance;
        }
    }
}
