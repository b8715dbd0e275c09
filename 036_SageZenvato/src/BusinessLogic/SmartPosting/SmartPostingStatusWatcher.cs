namespace Sage.Zenvato.BusinessLogic.SmartPosting
{
    /// <summary>
    /// Keeps the program informed of the smart posting service's state. While Disabled, the change
    /// of posting state the program itself makes (a conversion turning smart posting on) raises no
    /// notice to the user.
    /// </summary>
    public class SmartPostingStatusWatcher
    {
        private static SmartPostingStatusWatcher s_instance;

        public static SmartPostingStatusWatcher Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SmartPostingStatusWatcher();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Starts the watcher of the program; only the accounting program itself (notifyUser) gives
        /// notices, the other programs (the smart posting service) keep it quiet.
        /// </summary>
        public static void Initialize(bool notifyUser)
        {
            Instance.Disabled = !notifyUser;
        }

        /// <summary>True while the watcher gives no notices.</summary>
        public bool Disabled { get; set; }
    }
}
