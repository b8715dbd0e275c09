/*
 * Gives lazily created shared access to the 2022 list manager, which loads its lists from the
 * embedded "yearlylistfunctions" resource.
 */
using VelriNix;

namespace VelriNix.Y2022
{
    public class YearlyListManager : ListManager
    {
        private static YearlyListManager m_instance;


        public static YearlyListManager Instance
        {
            get
            {
                // The first access builds the instance and runs CalculateLists on it, and later
                // calls return that same object.
                if (m_instance is null)
                {
                    m_instance = new YearlyListManager();

                    m_instance.CalculateLists(null, false);
                }

                return m_instance;
            }
        }

        public YearlyListManager() : base(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "yearlylistfunctions", null, 2022)) { }

        public override string ToString()
        { return $"{typeof(YearlyListManager).FullName} (Lists: {Lists?.Count.ToString() ?? "-"})"; }
    }
}
