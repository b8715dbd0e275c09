// Stand-in for the connectivity-adapter configuration entity (Config) of the Microsoft Graph client
// library (Sage.Core.Microsoft.Graph.Entities), not in the repository and served by no registry:
// the member its callers use.
namespace Sage.Core.Microsoft.Graph.Entities
{
    public class Config
    {
        public string TokenCache { get; set; }
    }
}
