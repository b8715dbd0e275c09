/*
 * Supplies a run key string, and returns a built-in default while the field is unset.
 */
namespace VelriNix
{
    public static class RunKey
    {
        static string m_runKey = null;

        public static string Value
        {
            get { return (m_runKey == null) ? "12345678904152312354" : m_runKey; }
        }
    }
}
