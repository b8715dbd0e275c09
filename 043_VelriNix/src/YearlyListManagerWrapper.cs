using System.Reflection;

namespace VelriNix
{
    /// <summary>
    /// Wraps the ListManager of the year-specialized YearlyListManager type, found by reflection.
    /// </summary>
    public class YearlyListManagerWrapper
    {

        #region Properties

        /// <summary>
        /// The list manager for the year.
        /// </summary>
        public ListManager ListManager { get; private set; }

        #endregion

        #region Statics

        /// <summary>
        /// Created lazily on first access and never reset, so changing Year later does not rebuild
        /// it.
        /// </summary>
        private static YearlyListManagerWrapper m_instance = null;
        public static YearlyListManagerWrapper Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // Year is read only here, so it must be set before the first Instance access
                    // to take effect.
                    m_instance = new YearlyListManagerWrapper(Year);
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Forces the lazy Instance to be built now instead of on first use.
        /// </summary>
        public static void SetupInstance()
        {
            var _ = Instance;
        }

        /// <summary>
        /// The year for the _current_ list manager.
        /// </summary>
        public static int Year { get; set; } = 2019;
        
        #endregion

        /// <summary>
        /// Instantiate a new list manager wrapper for the given year.
        /// </summary>
        /// <param name="year"></param>
        public YearlyListManagerWrapper(int year)
        {
            // Throws a NullReferenceException on the next line if no type is found for the year.
            var manager = TypeSupport.FindSpecializedType("YearlyListManager", null, year);
            var prop = manager.GetProperty("Instance");
            // Reads the static Instance property, so the target property must be static.
            ListManager = (ListManager)prop.GetValue(null);
        }

        /// <summary>A string representation of this object, namely the type-name and ListManager ToString result.</summary>
        /// <returns>A string that represents this object.</returns>
        public override string ToString() {
            return typeof(YearlyListManagerWrapper).FullName + " [" + (ListManager?.ToString() ?? "null") + "]";
        }
    }
}
