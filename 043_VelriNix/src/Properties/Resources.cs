namespace VelriNix.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The library's embedded resources (Properties/Resources.resx): rule and config scripts, lists
    /// and form templates, looked up by name through ResourceLoader and JsParserBase.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("VelriNix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }
    }
}
