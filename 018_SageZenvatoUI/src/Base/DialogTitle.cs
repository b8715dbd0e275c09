using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    /// <summary>The captions the program's message boxes carry.</summary>
    public static class DialogTitle
    {
        /// <summary>The product's name, as message boxes show it.</summary>
        public static string ProductFeatureName => ResourceManager.Instance.GetString("MessageBoxDefaultCaption");
    }
}
