using System.ServiceModel;

/// <summary>The payroll collect-data service (client: S50SICollectDataServiceClient).</summary>
[ServiceContract]
public interface IS50SICollectDataService
{
    [OperationContract]
    string S50GetPublicKey();

    [OperationContract]
    int S50UploadPayrollTransacData(string data, string key, string iv);

    [OperationContract]
    int GetCollectPayrollDataKey(string data);
}

namespace Sage.Zenvato.CollectData
{
    /// <summary>The collect-data system-information service (client: S50CollectDataSysInfoClient).</summary>
    [ServiceContract]
    public interface IS50CollectDataSysInfo
    {
        [OperationContract]
        string GetServerTime();
    }
}

namespace Sage.Zenvato.CollectData.Common
{
    /// <summary>The collect-data service the usage, error and summary data and the feature switch go through.</summary>
    [ServiceContract]
    public interface ICollectDataService
    {
        [OperationContract]
        string S50GetPublicKey();

        [OperationContract]
        int S50UploadUserErrorData(string data, string sender, string passphrase);

        [OperationContract]
        int S50UploadSanMeterData(string data, string sender, string passphrase);

        [OperationContract]
        int S50UploadTransactionSummaryData(string data, string sender, string passphrase);

        /// <summary>1: collection is on, 0: off.</summary>
        [OperationContract]
        int S50GetCollectDataStatus();
    }

    public class CollectDataServiceClient : ClientBase<ICollectDataService>, ICollectDataService
    {
        public CollectDataServiceClient()
        {
        }

        public CollectDataServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string S50GetPublicKey() { return Channel.S50GetPublicKey(); }
        public int S50UploadUserErrorData(string data, string sender, string passphrase) { return Channel.S50UploadUserErrorData(data, sender, passphrase); }
        public int S50UploadSanMeterData(string data, string sender, string passphrase) { return Channel.S50UploadSanMeterData(data, sender, passphrase); }
        public int S50UploadTransactionSummaryData(string data, string sender, string passphrase) { return Channel.S50UploadTransactionSummaryData(data, sender, passphrase); }
        public int S50GetCollectDataStatus() { return Channel.S50GetCollectDataStatus(); }
    }
}
