namespace Sage.Zenvato.Common
{
    public static partial class WebUtility
    {
        /// <summary>
        /// An address on the product's own web site: its domain (the string table's "ProductPrimaryDomain")
        /// followed by the relative path; https when secure. The trial and registration texts of 005 and
        /// 027 link to it.
        /// </summary>
        public static string BuildProductPrimaryDomainURL(string relativePath, bool secure)
        {
            string domain = ResourceManager.Instance.GetString("ProductPrimaryDomain").Trim().TrimEnd('/');
            string path = (relativePath ?? string.Empty).TrimStart('/');
            return (secure ? "https://" : "http://") + domain + "/" + path;
        }
    }
}
