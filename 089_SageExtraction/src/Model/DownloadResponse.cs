using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Where the original document can be downloaded.
    /// </summary>
    [DataContract]
    public class DownloadResponse
    {
        public DownloadResponse(string downloadUrl = default(string))
        {
            DownloadUrl = downloadUrl;
        }

        [DataMember(Name="download_url", EmitDefaultValue=false)]
        public string DownloadUrl { get; set; }
    }
}
