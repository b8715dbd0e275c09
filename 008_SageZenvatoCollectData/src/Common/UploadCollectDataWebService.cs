using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using Sage.Zenvato.CollectData.WebService.Data.CollectData;

namespace Sage.Zenvato.CollectData.Common
{
    /// <summary>
    /// One request to the collect-data service for a manager: the data goes serialized and AES
    /// encrypted with the customer's key; that key and the IV go wrapped with the service's RSA
    /// public key. The service address is the machine's CollectDataURL setting, else the client's
    /// endpoint in the program's configuration.
    /// </summary>
    public abstract class UploadCollectDataWebService
    {
        protected UploadCollectDataWebService(WebServiceDataManager collectManager)
        {
            CollectManager = collectManager;
        }

        protected WebServiceDataManager CollectManager { get; private set; }

        protected abstract object DoWebRequest();

        /// <summary>The request's answer, or the manager's answer to its failure.</summary>
        public object Execute()
        {
            try
            {
                return DoWebRequest();
            }
            catch (Exception ex)
            {
                return CollectManager.HandleUploadException(ex);
            }
        }

        protected Sage50InstanceData InstanceData
        {
            get
            {
                CollectDataManager manager = CollectManager as CollectDataManager;
                return manager == null ? null : manager.InstanceData;
            }
        }

        protected static BasicHttpBinding CreateBinding()
        {
            return new BasicHttpBinding { MaxReceivedMessageSize = 16 * 1024 * 1024 };
        }

        protected CollectDataServiceClient CreateServiceClient()
        {
            string url = CollectionSettingManager.CollectDataUrl;
            return url.Length > 0 ? new CollectDataServiceClient(CreateBinding(), new EndpointAddress(url)) : new CollectDataServiceClient();
        }

        protected S50SICollectDataServiceClient CreatePayrollServiceClient()
        {
            string url = CollectionSettingManager.CollectDataUrl;
            return url.Length > 0 ? new S50SICollectDataServiceClient(CreateBinding(), new EndpointAddress(url)) : new S50SICollectDataServiceClient();
        }

        /// <summary>
        /// tenant: the customer account the data is keyed by; sender and passphrase: the AES key and
        /// IV, wrapped with the service's public key (base 64). False when they can't be had.
        /// </summary>
        protected bool GetParamKeys(ref string tenant, ref string sender, ref string passphrase)
        {
            Sage50InstanceData inst = InstanceData;
            if (inst == null || string.IsNullOrEmpty(inst.AtlasCustomerId))
            {
                return false;
            }

            string publicKey;
            using (CollectDataServiceClient client = CreateServiceClient())
            {
                publicKey = client.S50GetPublicKey();
            }
            return WrapKeys(inst.AtlasCustomerId, publicKey, ref tenant, ref sender, ref passphrase);
        }

        protected static bool WrapKeys(string clientID, string publicKey, ref string tenant, ref string sender, ref string passphrase)
        {
            if (string.IsNullOrEmpty(publicKey))
            {
                return false;
            }
            byte[] key, iv;
            BinaryDataConvUtil.Encrypt_AesIV(clientID, publicKey, out key, out iv);
            if (key == null || iv == null)
            {
                return false;
            }
            tenant = clientID;
            sender = Convert.ToBase64String(key);
            passphrase = Convert.ToBase64String(iv);
            return true;
        }

        /// <summary>The data serialized, encrypted with the client's key, in base 64.</summary>
        protected string GetObjectAsBase64String(object data, string clientID)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, data);
                return Convert.ToBase64String(BinaryDataConvUtil.Encrypt_Data(clientID, stream.ToArray()));
            }
        }

        /// <summary>Sends the data in chunks of the manager's size; stops at the first refusal.</summary>
        protected int UploadInChunks(IWebServiceData wsData, Func<string, int> upload, string clientID)
        {
            int resp = 0;
            int enumerator = 0;
            while (wsData != null && enumerator < wsData.Count && resp >= 0)
            {
                IWebServiceData pkg = wsData.GetRange(enumerator, Math.Min(wsData.Count - enumerator, CollectManager.MaximumDataChunkSize));
                enumerator += pkg.Count;
                resp = upload(GetObjectAsBase64String(pkg, clientID));
            }
            return resp;
        }
    }
}
