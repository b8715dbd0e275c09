/*
 * Uploads transaction summary data through the web service client, splitting the first upload data
 * set into chunks no larger than MaximumDataChunkSize. Each chunk is base64-encoded with the
 * tenant key and sent with the sender and passphrase. The result is -1 if the keys can't be read;
 * otherwise it is the last response code.
 */
using Sage.Zenvato.CollectData.Common;
using Sage.Zenvato.CollectData.WebService.Data;
using Sage.Zenvato.CollectData.WebService.Data.CollectData;
using System;
using System.Linq;

namespace Sage.Zenvato.CollectData
{
    public class CollectTransactionSummaryDataWebService : UploadCollectDataWebService
    {
        public CollectTransactionSummaryDataWebService(WebServiceDataManager collectManager) : base(collectManager)
        {
        }

        protected override object DoWebRequest()
        {
            string tenant = string.Empty;
            string sender = string.Empty;
            string passphrase = string.Empty;
            if (false == GetParamKeys(ref tenant, ref sender, ref passphrase))
            {
                return -1;
            }
            
            using (var client = CreateServiceClient())
            {
                int resp = 0;
                IWebServiceData wsData = CollectManager.GetDataForUploadByIndex(0);
                int enumerator = 0;
                // Stops early on the first negative response, so later chunks aren't sent after a
                // failure.
                while (enumerator < wsData.Count && resp >= 0)
                {
                    //  Chunk into multiple a smaller list of work to perform into its own object, based upon MaximumDataChunkSize 
                    IWebServiceData pkg = wsData.GetRange(enumerator, Math.Min(wsData.Count - enumerator, CollectManager.MaximumDataChunkSize));
                    enumerator += pkg.Count;
                    
                    resp = client.S50UploadTransactionSummaryData(GetObjectAsBase64String(pkg, tenant), sender, passphrase);
                }
                // Returns 0 when there are no items to send.
                return resp;
            }
        }
    }
}
