/*
 * A chained service that GZip-compresses or decompresses a string. It reads three step arguments:
 * a source key, a target key and a compress flag. The value under the source key names a second
 * stepArgs entry that holds the payload. Compressed output is base64 text, and decompression takes
 * base64 text back to the original string. The result is stored in returnValues under the target
 * name, and the chained Execute returns ResultOk unless an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Text;
using MelmeNex.Core;
using Newtonsoft.Json.Linq;
using MelmeNex.Shared.Configuration;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Services
{   
    /// <summary>
    /// A service is used to compress or decompress the data
    /// </summary>
    [Export(typeof(IAdvisorService))]
    public class GzipCompressionService : AdvisorComponentBase, IAdvisorChainedService
    {
        /// <summary>
        /// Classification type for the service.
        /// </summary>
        public const string CLASSIFICATION = "MelmeNex.GzipCompressionAction";

        /// <summary>
        /// Ctor
        /// </summary>
        public GzipCompressionService()
        {
            // The classification is fixed at construction, and HandlesThisClassification compares
            // callers' requests against it.
            this.Classification = GzipCompressionService.CLASSIFICATION;
        }

        public string Classification { get; private set; }

        /// <summary>
        /// Verification method used by the advisor to determine if the service corresponds
        /// to the desired classification that the user has selected.
        /// </summary>
        /// <param name="verifyClassification"></param>
        /// <returns></returns>
        public bool HandlesThisClassification(string verifyClassification)
        {
            // The string == operator is ordinal and case-sensitive, so a differently cased
            // classification does not match.
            return verifyClassification == Classification;
        }

        /// <summary>
        /// Not available for this service.
        /// </summary>
        public void Execute(object sender)
        {
            throw new NotImplementedException("Not available for this service.");
        }

        public ChainedSrvcResult Execute(object ruleArg,
                                        Dictionary<string, object> stepArgs,
                                        Dictionary<string, object> returnValues)
        {
            if (stepArgs == null)
                throw new ArgumentNullException(this.GetType().Name + ": Improper arguments passed to execute().");
            
            object objData = null;
            // The value stored here is not the payload but the key of another stepArgs entry. For
            // example, "Payload" means the text is read from stepArgs["Payload"].
            stepArgs.TryGetValue("GzipCompressionAction.DataSourceName", out objData);
            // A value that is not a string becomes null through the as cast, and is then treated
            // like a missing name.
            string sDataSourceName = objData as string;

            objData = null;
            stepArgs.TryGetValue("GzipCompressionAction.DataTargetName", out objData);
            string sDataTargetName = objData as string;

            object args = null;

            if (!String.IsNullOrWhiteSpace(sDataSourceName))
            {
                // The payload is looked up only in stepArgs, never in returnValues.
                stepArgs.TryGetValue(sDataSourceName, out args);
            }

            // When the source name is missing or the named entry is absent, returnValues is left
            // untouched.
            if (args != null)
            {
                string data = String.Empty;

                objData = null;
                stepArgs.TryGetValue("GzipCompressionAction.CompressFlag", out objData);
                string sCompFlag = objData as string;
                // The flag is compared case-insensitively. When the flag is missing or matches
                // neither word, data stays empty, and the target still receives String.Empty.
                if (!String.IsNullOrWhiteSpace(sCompFlag))
                {
                    // Compress the information in base64encoded string.
                    if (String.Compare(sCompFlag, "Compress", true) == 0)
                    {
                        data = CompressData(args as string);
                    }
                    // Uncompress base64encoded string.
                    else if (String.Compare(sCompFlag, "Decompress", true) == 0)
                    {
                        data = UncompressData(args as string);
                    }
                }

                if (!String.IsNullOrWhiteSpace(sDataTargetName))
                    returnValues[sDataTargetName] = data;
            }

            return new ChainedSrvcResult(ActionResult.ResultOk);
        }

        /// <summary>
        /// Compress string into base64encoded
        /// </summary>
        /// <param name="data">String to compress</param>
        /// <returns>Returns compressed string in base64encoded</returns>
        protected static string CompressData(string data)
        {
            string ret;

            // Unicode here is UTF-16 little-endian, so "ab" becomes 4 bytes before compression.
            // UncompressData must decode with the same encoding.
            byte[] dataBytes = System.Text.Encoding.Unicode.GetBytes(data);

            MemoryStream ms = new MemoryStream();
            // Disposing the GZipStream writes the gzip footer, so ms.ToArray is read only after
            // the using block. MemoryStream.ToArray still works after the stream is closed.
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
            {
                zip.Write(dataBytes, 0, dataBytes.Length);
            }
            ret = Convert.ToBase64String(ms.ToArray());
            ms.Close();
            ms.Dispose();

            return ret;
        }

        /// <summary>
        /// Uncompress string in base64encoded
        /// </summary>
        /// <param name="data">Compressed string in base64encoded</param>
        /// <returns>Returns string</returns>
        protected virtual string UncompressData(string data)
        {
            // Input that is not valid base64 makes this throw FormatException before any
            // decompression.
            byte[] dataBytes = Convert.FromBase64String(data);

            MemoryStream ms = new MemoryStream(dataBytes);
            MemoryStream msTemp = new MemoryStream();

            string ret = String.Empty;
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
            {
                zip.CopyTo(msTemp);
            }

            // The bytes are decoded as UTF-16, mirroring the encoding used in CompressData.
            ret = System.Text.Encoding.Unicode.GetString(msTemp.ToArray());
            msTemp.Close();
            msTemp.Dispose();
            ms.Close();
            ms.Dispose();

            return ret;
        }
    }
}
