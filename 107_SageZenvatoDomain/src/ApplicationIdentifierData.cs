/*
 * Plain holder for an application identifier and product name.
 */
namespace Sage.Zenvato.Domain
{
    public sealed class ApplicationIdentifierData
    {
        public string ApplicationIdentifier { get; set; }
        public string ProductName { get; set; }
    }
}
