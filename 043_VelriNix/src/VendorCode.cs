/*
 * Supplies the vendor code string, and returns a built-in default while the field is unset.
 */
namespace VelriNix
{
    public static class VendorCode
    {
        static string m_vendorCode = null;

        public static string Value
        {
            get { return (m_vendorCode == null) ? "ATX000" : m_vendorCode; }
        }
    }
}
