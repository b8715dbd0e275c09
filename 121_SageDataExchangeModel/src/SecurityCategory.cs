namespace Sage.Data.Exchange.Model
{
    /// <summary>
    /// How sensitive a resource's data is. Resources of another category than the default are kept
    /// apart (a workbook of their own, 017's WorkbookHelper), named with the category's suffix.
    /// </summary>
    public sealed class SecurityCategory
    {
        public static readonly SecurityCategory Default = new SecurityCategory("Default", string.Empty);
        public static readonly SecurityCategory Sensitive = new SecurityCategory("Sensitive", "_sensitive");

        private SecurityCategory(string name, string suffix)
        {
            Name = name;
            Suffix = suffix;
        }

        public string Name { get; private set; }

        /// <summary>Appended to the resource name of everything kept for this category.</summary>
        public string Suffix { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
