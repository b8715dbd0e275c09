using System;
using System.Threading;
using Sage.Zenvato.CollectData.WebService.Data.CollectData;

namespace Sage.Zenvato.CollectData.Common
{
    /// <summary>
    /// A manager's upload worker: on a background thread it lets the manager prepare its data,
    /// makes the service request and hands the answer (or the failure) back to the manager.
    /// </summary>
    public abstract class UploadCollectDataThread : IUploadProcess
    {
        private Thread m_thread;

        protected UploadCollectDataThread(WebServiceDataManager manager)
        {
            Manager = manager;
        }

        protected WebServiceDataManager Manager { get; private set; }

        protected abstract UploadCollectDataWebService CreateWebService();

        public void Start()
        {
            if (IsThreadBusy())
            {
                return;
            }
            m_thread = new Thread(Run) { IsBackground = true, Name = GetType().Name };
            m_thread.Start();
        }

        public bool IsThreadBusy()
        {
            return m_thread != null && m_thread.IsAlive;
        }

        private void Run()
        {
            object result;
            try
            {
                Manager.PrepDataForUpload();
                result = CreateWebService().Execute();
            }
            catch (Exception ex)
            {
                result = Manager.HandleUploadException(ex);
            }
            try
            {
                Manager.HandleUploadResult(result);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(string.Format("CollectDataError {0}: {1}", GetType().Name, ex));
            }
        }
    }

    /// <summary>Uploads one kind of data through the collect-data service.</summary>
    internal class CollectDataUploadWebService : UploadCollectDataWebService
    {
        private readonly Func<CollectDataServiceClient, string, string, string, int> m_upload;

        public CollectDataUploadWebService(WebServiceDataManager manager, Func<CollectDataServiceClient, string, string, string, int> upload)
            : base(manager)
        {
            m_upload = upload;
        }

        protected override object DoWebRequest()
        {
            string tenant = string.Empty, sender = string.Empty, passphrase = string.Empty;
            if (!GetParamKeys(ref tenant, ref sender, ref passphrase))
            {
                return -1;
            }
            using (CollectDataServiceClient client = CreateServiceClient())
            {
                return UploadInChunks(CollectManager.GetDataForUpload(), data => m_upload(client, data, sender, passphrase), tenant);
            }
        }
    }

    /// <summary>Uploads payroll transactions (those of one upload slot) through the payroll service.</summary>
    internal class CollectPayrollDataWebService : UploadCollectDataWebService
    {
        private readonly int m_slot;
        private readonly bool m_withToken;

        public CollectPayrollDataWebService(WebServiceDataManager manager, int slot, bool withToken) : base(manager)
        {
            m_slot = slot;
            m_withToken = withToken;
        }

        protected override object DoWebRequest()
        {
            Sage50InstanceData inst = InstanceData;
            if (inst == null || string.IsNullOrEmpty(inst.AtlasCustomerId))
            {
                return -1;
            }
            using (S50SICollectDataServiceClient client = CreatePayrollServiceClient())
            {
                if (m_withToken)
                {
                    // Transactions that need the user's token go only once the service grants a key for it.
                    CollectDataKeyService keyService = CollectDataKeyService.KeyServiceInstance;
                    if (!keyService.KeyAvailable())
                    {
                        int granted = client.GetCollectPayrollDataKey(inst.SageIDToken ?? string.Empty);
                        if (granted <= 0)
                        {
                            return -1;
                        }
                        keyService.CollectDataKey = granted.ToString();
                    }
                }
                string tenant = string.Empty, key = string.Empty, iv = string.Empty;
                if (!WrapKeys(inst.AtlasCustomerId, client.S50GetPublicKey(), ref tenant, ref key, ref iv))
                {
                    return -1;
                }
                return UploadInChunks(CollectManager.GetDataForUploadByIndex(m_slot), data => client.S50UploadPayrollTransacData(data, key, iv), tenant);
            }
        }
    }

    /// <summary>Asks the service whether collection is on.</summary>
    internal class CollectDataFeatureSwitchWebService : UploadCollectDataWebService
    {
        public CollectDataFeatureSwitchWebService(WebServiceDataManager manager) : base(manager)
        {
        }

        protected override object DoWebRequest()
        {
            using (CollectDataServiceClient client = CreateServiceClient())
            {
                return client.S50GetCollectDataStatus();
            }
        }
    }

    public class UploadCollectUserErrorDataThread : UploadCollectDataThread
    {
        public UploadCollectUserErrorDataThread(WebServiceDataManager manager) : base(manager) { }

        protected override UploadCollectDataWebService CreateWebService()
        {
            return new CollectDataUploadWebService(Manager, (c, d, s, p) => c.S50UploadUserErrorData(d, s, p));
        }
    }

    public class UploadCollectSanMeterDataThread : UploadCollectDataThread
    {
        public UploadCollectSanMeterDataThread(WebServiceDataManager manager) : base(manager) { }

        protected override UploadCollectDataWebService CreateWebService()
        {
            return new CollectDataUploadWebService(Manager, (c, d, s, p) => c.S50UploadSanMeterData(d, s, p));
        }
    }

    public class UploadCollectTransactionSummaryDataThread : UploadCollectDataThread
    {
        public UploadCollectTransactionSummaryDataThread(WebServiceDataManager manager) : base(manager) { }

        protected override UploadCollectDataWebService CreateWebService()
        {
            return new CollectTransactionSummaryDataWebService(Manager);
        }
    }

    /// <summary>Payroll transactions that need no token (upload slot 0).</summary>
    public class UploadCollectPayrollTranDataThread : UploadCollectDataThread
    {
        public UploadCollectPayrollTranDataThread(WebServiceDataManager manager) : base(manager) { }

        protected override UploadCollectDataWebService CreateWebService()
        {
            return new CollectPayrollDataWebService(Manager, 0, false);
        }
    }

    /// <summary>Payroll transactions that go with the user's token (upload slot 1).</summary>
    public class UploadCollectPayrollTranDataPPUPThread : UploadCollectDataThread
    {
        public UploadCollectPayrollTranDataPPUPThread(WebServiceDataManager manager) : base(manager) { }

        protected override UploadCollectDataWebService CreateWebService()
        {
            return new CollectPayrollDataWebService(Manager, CollectPayrollDataManager.PPUPayrollTransactionsParameterIndex, true);
        }
    }

    public class UploadCollectDataFeatureSwitchThread : UploadCollectDataThread
    {
        public UploadCollectDataFeatureSwitchThread(WebServiceDataManager manager) : base(manager) { }

        protected override UploadCollectDataWebService CreateWebService()
        {
            return new CollectDataFeatureSwitchWebService(Manager);
        }
    }
}
