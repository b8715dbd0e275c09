// Stands in for the vendor's auto-update client library (Sage.Ssdp.Security.Client, not served): the
// installation a client describes to the update service and the updates the service offers for it.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.Ssdp.Security.Client
{
    /// <summary>The installation asking for updates: product, installed version and the machine it runs on.</summary>
    public interface IApplicationInstall
    {
        string ProductId { get; set; }
        string VersionId { get; set; }
        string ProductGroup { get; set; }
        string OS { get; set; }
        string DetailedOS { get; set; }
        string Locale { get; set; }
        string ClientId { get; set; }
        string SerialNumber { get; set; }
        /// <summary>Further name/value pairs sent with the check (e.g. how it was invoked).</summary>
        Dictionary<string, string> Properties { get; }
    }

    [DataContract]
    public class AppInstall : IApplicationInstall
    {
        public AppInstall()
        {
            Properties = new Dictionary<string, string>();
        }

        [DataMember] public string ProductId { get; set; }
        [DataMember] public string VersionId { get; set; }
        [DataMember] public string ProductGroup { get; set; }
        [DataMember] public string OS { get; set; }
        [DataMember] public string DetailedOS { get; set; }
        [DataMember] public string Locale { get; set; }
        [DataMember] public string ClientId { get; set; }
        [DataMember] public string SerialNumber { get; set; }
        [DataMember] public Dictionary<string, string> Properties { get; private set; }
    }

    /// <summary>An update the service offers: its identity, version, description and packed file.</summary>
    public interface ISoftwareUpdate
    {
        string UpdateId { get; }
        string ProductId { get; }
        string VersionId { get; }
        string FriendlyName { get; }
        /// <summary>The update's description document (the client program's own format).</summary>
        string Description { get; }
        /// <summary>The packed file's name at the service.</summary>
        string FileName { get; }
        /// <summary>SHA-256 of the packed file, hex.</summary>
        string FileHash { get; }
    }

    [DataContract]
    public class SoftwareUpdate : ISoftwareUpdate
    {
        [DataMember] public string UpdateId { get; set; }
        [DataMember] public string ProductId { get; set; }
        [DataMember] public string VersionId { get; set; }
        [DataMember] public string FriendlyName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string FileName { get; set; }
        [DataMember] public string FileHash { get; set; }
    }
}
