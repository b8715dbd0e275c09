using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

/// <summary>
/// Client proxy for the data collection web service.
/// </summary>
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class S50SICollectDataServiceClient : ClientBase<IS50SICollectDataService>, IS50SICollectDataService
{
    public S50SICollectDataServiceClient()
    {
    }

    public S50SICollectDataServiceClient(string endpointConfigurationName)
        : base(endpointConfigurationName)
    {
    }

    public S50SICollectDataServiceClient(string endpointConfigurationName, string remoteAddress)
        : base(endpointConfigurationName, remoteAddress)
    {
    }

    public S50SICollectDataServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
        : base(endpointConfigurationName, remoteAddress)
    {
    }

    public S50SICollectDataServiceClient(Binding binding, EndpointAddress remoteAddress)
        : base(binding, remoteAddress)
    {
    }

    /// <summary>
    /// Requests the public key of the service.
    /// </summary>
    public string S50GetPublicKey()
    {
        return Channel.S50GetPublicKey();
    }

    /// <summary>
    /// Uploads the encrypted payroll transaction data together with the encrypted key and IV.
    /// </summary>
    public int S50UploadPayrollTransacData(string data, string key, string iv)
    {
        return Channel.S50UploadPayrollTransacData(data, key, iv);
    }

    /// <summary>
    /// Requests the key for payroll data collection.
    /// </summary>
    public int GetCollectPayrollDataKey(string data)
    {
        return Channel.GetCollectPayrollDataKey(data);
    }
}
