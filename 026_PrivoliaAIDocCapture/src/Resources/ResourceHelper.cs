using System.Resources;
using System.Reflection;

namespace Privolia.AIDocCapture.Resources
{
    /// <summary>
    /// Looks up strings from embedded .resx files under the Privolia.AIDocCapture.Resources
    /// namespace.
    /// </summary>
    public class ResourceHelper
    {
        public static string GetString(string filename, string key)
        {
            // A new ResourceManager is built on every call; filename must match the embedded
            // resource base name.
            ResourceManager rm = new ResourceManager("Privolia.AIDocCapture.Resources." + filename, Assembly.GetExecutingAssembly());
            // Returns null when the key is absent for the current UI culture and its fallbacks.
            return rm.GetString(key);
        }
    }
}
