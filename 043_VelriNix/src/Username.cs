/*
 * Supplies the user name, and returns a built-in default while the field is unset.
 */
namespace VelriNix
{
    public static class Username
    {
        static string m_username = null;

        public static string Value
        {
            get { return (m_username == null) ? "jdoe" : m_username; }
        }
    }
}
