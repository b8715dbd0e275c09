/*
 * Uploads the step arguments to the endpoint named in UriEndPoint. Execute first checks that the
 * CompanyGuid argument, if present, matches the paired company. It then runs a chain of helpers:
 * fetch the pairing token and key, resolve the endpoint, take the step arguments as the payload,
 * serialize it to JSON, gzip and base64 it, and encrypt it. Each helper stores its result in a
 * private property and returns this, so the chain order matters: formatting needs RawPayload, and
 * encryption needs Key and the compressed text. The results are packed into an UploadDataStruct
 * and passed to Uploader.MakeRequest.
 */
using MelmeNex.Core;
using Sage.BusinessMonitor.Shared;
using Sage.BusinessMonitor.Shared.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Text;

//
// Example Args: {'UriEndPoint':'http://localhost:8060/BusinessMonitor/import', 'DataSource':'PYMSTR', 'DataSourceType':'Sage.BusinessMonitor.DataSourceType.PSQL', 'TimeDimension':'%MonPer0%-%YrPer9%', 'ImportBudgets':'true', 'AsOfDate':'12/31/2013','RowLimit': '250','TableLimit': '200'}
// Additional Arguments: {'AsOfFormat':'MM/dd/yyyy', 'RowLimit':'500', 'TableLimit':'', 'RowOffset':'','EncryptionIV':'','PairingToken':'' }

namespace Sage.BusinessMonitor.AdvisorServices
{
    // BizmonAdvisorUploadService is exported as an advisor service
    // The MEF framework uses these attributes to discover available services
    [Export(typeof(IAdvisorService))]
    public class BizmonAdvisorUploadService : AdvisorComponentBase, IAdvisorChainedService
    {
        #region Members
        /// <summary>
        /// Classification constant.
        /// </summary>
        public const string CLASSIFICATION = "Sage.BusinessMonitor.AdvisorUploadService";

        /// <summary>
        /// Data source name key.
        /// </summary>
        private const string DATA_SOURCE_KEY = "Sage.BusinessMonitor.UploadService.DataSourceName";
        #endregion

        /// <summary>
        /// Encodes the text as UTF-8, gzips it and returns the bytes as base64, so n compressed
        /// bytes become 4*ceil(n/3) characters; for example 20 bytes give 28 characters.
        /// </summary>
        public static string Compress(string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s);
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The GZipStream must be disposed before mso.ToArray is read, because disposal
                // writes the final gzip block and footer; MemoryStream.ToArray still works after
                // the stream is closed.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }

                return Convert.ToBase64String(mso.ToArray());
            }
        }

        /// <summary>
        /// Reverses Compress: base64 to bytes, gunzip, then UTF-8 decode; a string that is not
        /// valid base64 throws FormatException before any decompression.
        /// </summary>
        public static string Decompress(string s)
        {
            var bytes = Convert.FromBase64String(s);
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }

                return Encoding.UTF8.GetString(mso.ToArray());
            }
        }

        /// <summary>
        /// Pairing token used by server
        /// </summary>
        private String PairingToken { get; set; }

        /// <summary>
        /// Encryption key
        /// </summary>
        private String Key { get; set; }

        /// <summary>
        /// Raw payload generated from source
        /// </summary>
        private Object RawPayload { get; set; }

        /// <summary>
        /// Formatted payload for encryption
        /// </summary>
        private String FormattedPayload { get; set; }

        /// <summary>
        /// Encryption IV
        /// </summary>
        private string IV { get; set; }

        /// <summary>
        /// Stays null unless UriEndPoint holds a well-formed absolute URI, and that null is what
        /// reaches UploadDataStruct.URL.
        /// </summary>
        private string EndPoint { get; set; }
        
        public BizmonAdvisorUploadService()
        {
            this.Classification = CLASSIFICATION;
        }

        private ChainedSrvcResult ExecuteInternal(object ruleArg, Dictionary<string, object> stepArgs, System.Collections.Generic.Dictionary<string, object> returnValues)
        {
            // When CompanyGuid is absent or null, the company check is skipped and the upload
            // continues.
            object companyvalue;
            stepArgs.TryGetValue("CompanyGuid", out companyvalue);
            string currentcompanyguid = Sage.BusinessMonitor.Shared.BizmonPairingController.Instance.BusinessMonitorPairing.GetCompanyGUID();
            if (companyvalue != null)
            {
                if (companyvalue.ToString() != currentcompanyguid)
                {
                    throw new Exception("company context changed before quering date ranges, stop everthing");
                }
            }

            // Compression must come before encryption and after formatting, since each step
            // overwrites FormattedPayload with the previous step's output.
            this.GetPairingToken().GetEndPoint(stepArgs).GetPayload(stepArgs).FormatPayload().CompressPayload().EncryptPayload();
            
            BusinessMonitorTraceSource.Instance.TraceDebug("About to upload: ");
            BusinessMonitorTraceSource.Instance.TraceDebug("URL: " + EndPoint);

            string as_of = Sage.BusinessMonitor.Shared.MachineSettings.GetAsofString(stepArgs);
            string machine_id = Sage.BusinessMonitor.Shared.MachineSettings.GetMachineID();
            UploadDataStruct ds = new UploadDataStruct
            {
                AsOf = as_of,
                MachineGuid = machine_id,
                InitializationVector = IV,
                Payload = FormattedPayload,
                Token = PairingToken,
                URL = EndPoint
            };
            // MakeRequest makes two attempts, logging each failure, and throws
            // RuleExecutionException only if both fail; an attempt that stops early because a
            // duplicate company was detected counts as success.
            Uploader.MakeRequest(ds);

            return new ChainedSrvcResult(Outcomes.CanTransfer);
        }

        #region Helper Private Methods

        /// <summary>
        /// The whole step-argument dictionary becomes the payload, but only when it contains a
        /// DataSource key; otherwise RawPayload keeps its current value, which is null on a new
        /// instance.
        /// </summary>
        private BizmonAdvisorUploadService GetPayload(Dictionary<string, object> stepArgs)
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Get Raw Payload from advisor");
            if (stepArgs != null)
            {
                if(stepArgs.ContainsKey("DataSource"))
                    RawPayload = stepArgs;
            }

                            
            return this;
        }

        /// <summary>
        /// A missing or non-string UriEndPoint gives a null url, which IsWellFormedUriString
        /// rejects, so EndPoint is left unchanged; a valid value is rebuilt through Uri.ToString.
        /// </summary>
        private BizmonAdvisorUploadService GetEndPoint(Dictionary<string, object> stepArgs)
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Get endpoint for upload");
            string url = string.Empty;
            if (stepArgs != null)
            {
                if (stepArgs.ContainsKey("UriEndPoint"))
                    url = stepArgs["UriEndPoint"] as string;
            }

            // Parse and create it the only way the 'it' know how, and prevent unwanted vulnurabilities.
            if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                EndPoint = new Uri(url).ToString();

            BusinessMonitorTraceSource.Instance.TraceDebug("The upload endpoint is: " + EndPoint);

            return this;
        }

        /// <summary>
        /// Reads the token and the encryption key from one TokenHelper result, so EncryptPayload
        /// uses the key that belongs to the token being sent.
        /// </summary>
        private BizmonAdvisorUploadService GetPairingToken()
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Get Pairing Token");
            var tok = TokenHelper.GetToken(BizmonPairingController.Instance.BusinessMonitorPairing);
            PairingToken = tok.Token;
            Key = tok.Key;
            
            return this;
        }

        /// <summary>
        /// Replaces the compressed text with the encrypted output and keeps the IV the encryptor
        /// produced, which travels separately in UploadDataStruct.InitializationVector.
        /// </summary>
        private BizmonAdvisorUploadService EncryptPayload()
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Encrypt Payload");
            var encryption = new EncryptPayload();
            encryption.Encrypt(FormattedPayload, Key);
            FormattedPayload = encryption.Payload;
            IV = encryption.IV;            
            return this;
        }

        /// <summary>
        /// Serializes whatever RawPayload holds, including the step arguments such as UriEndPoint
        /// and AsOfDate.
        /// </summary>
        private BizmonAdvisorUploadService FormatPayload()
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Format Raw Paylod to JSON string");

            FormattedPayload = JsonSerialization.Serialize(RawPayload);
            
            return this;
        }

        private BizmonAdvisorUploadService CompressPayload()
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Compress payload: ");
            FormattedPayload = Compress(FormattedPayload);
                        
            return this;
        }

        #endregion

        #region IAdvisorChainedService Members

        /// <summary>
        ///  Upload the collected data
        /// </summary>
        /// <param name="ruleArg">Rule argument</param>
        /// <param name="stepArgCollect">Collection of input arguments</param>
        /// <param name="returnValues">Collection of result</param>
        /// <returns>Chained Service Return code</returns>
        public ChainedSrvcResult Execute(object ruleArg, Dictionary<string, object> stepArgCollect, System.Collections.Generic.Dictionary<string, object> returnValues)
        {
            // Exceptions are not caught here, so the company-mismatch Exception and the upload
            // RuleExecutionException reach the caller.
            return ExecuteInternal(ruleArg, stepArgCollect, returnValues);
        }

        /// <summary>
        /// Get Classification
        /// </summary>
        public string Classification { get; private set; }

        // not support
        public void Execute(object argFromCaller)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check Classification
        /// </summary>
        public bool HandlesThisClassification(string verifyClassification)
        {
            // Uses ordinal, case-sensitive string equality.
            return (verifyClassification == Classification);
        }

        #endregion
    } // BizmonAdvisorUploadService

} // namespace Sage.BusinessMonitor.AdvisorServices
