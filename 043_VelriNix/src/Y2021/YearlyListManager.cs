/*
 * Gives lazily created shared access to the 2021 list manager, which loads its lists from the
 * embedded "yearlylistfunctions" resource.
 */
using VelriNix;

namespace VelriNix.Y2021
{
    public class YearlyListManager : ListManager
    {
        private static YearlyListManager m_instance;


        public static YearlyListManager Instance
        {
            get
            {
                // Lists are calculated once, on first access, before the instance is returned;
                // ToString shows "-" while Lists is null.
                if (m_instance is null)
                {
                    m_instance = new YearlyListManager();

                    m_instance.CalculateLists(null, false);
                }

                return m_instance;
            }
        }

        public YearlyListManager() : base(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "yearlylistfunctions", null, 2021)) { }

        public override string ToString()
        { return $"{typeof(YearlyListManager).FullName} (Lists: {Lists?.Count.ToString() ?? "-"})"; }
    }
}
