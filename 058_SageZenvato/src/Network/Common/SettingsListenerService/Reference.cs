namespace Sage.Zenvato.Network.Common.SettingsListenerService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Sage.Zenvato.Network.Connector", ConfigurationName="SettingsListenerService.ISettingsListener")]
    public interface ISettingsListener {
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/HealthCheck", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/HealthCheckResponse")]
        void HealthCheck();
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/HealthCheck", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/HealthCheckResponse")]
        System.Threading.Tasks.Task HealthCheckAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/SyncNow", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/SyncNowResponse")]
        void SyncNow(System.Guid companyId, string companyPath, bool fullSync);
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/SyncNow", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/SyncNowResponse")]
        System.Threading.Tasks.Task SyncNowAsync(System.Guid companyId, string companyPath, bool fullSync);
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/DeleteLocalData", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/DeleteLocalDataResponse")]
        void DeleteLocalData(System.Guid companyId, string companyPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/DeleteLocalData", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/DeleteLocalDataResponse")]
        System.Threading.Tasks.Task DeleteLocalDataAsync(System.Guid companyId, string companyPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/SetServerForms", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/SetServerFormsResponse")]
        void SetServerForms(System.Collections.Generic.Dictionary<string, string[]> forms);
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/SetServerForms", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/SetServerFormsResponse")]
        System.Threading.Tasks.Task SetServerFormsAsync(System.Collections.Generic.Dictionary<string, string[]> forms);
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/GetServerForms", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/GetServerFormsResponse")]
        System.Collections.Generic.Dictionary<string, string[]> GetServerForms();
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/GetServerForms", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/GetServerFormsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string[]>> GetServerFormsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/Pause", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/PauseResponse")]
        void Pause();
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/Pause", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/PauseResponse")]
        System.Threading.Tasks.Task PauseAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/Resume", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/ResumeResponse")]
        void Resume();
        
        [System.ServiceModel.OperationContractAttribute(Action="Sage.Zenvato.Network.Connector/ISettingsListener/Resume", ReplyAction="Sage.Zenvato.Network.Connector/ISettingsListener/ResumeResponse")]
        System.Threading.Tasks.Task ResumeAsync();
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SettingsListenerClient : System.ServiceModel.ClientBase<Sage.Zenvato.Network.Common.SettingsListenerService.ISettingsListener>, Sage.Zenvato.Network.Common.SettingsListenerService.ISettingsListener {
        
        public SettingsListenerClient() {
        }
        
        public SettingsListenerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SettingsListenerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SettingsListenerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SettingsListenerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void HealthCheck() {
            base.Channel.HealthCheck();
        }
        
        public System.Threading.Tasks.Task HealthCheckAsync() {
            return base.Channel.HealthCheckAsync();
        }
        
        public void SyncNow(System.Guid companyId, string companyPath, bool fullSync) {
            base.Channel.SyncNow(companyId, companyPath, fullSync);
        }
        
        public System.Threading.Tasks.Task SyncNowAsync(System.Guid companyId, string companyPath, bool fullSync) {
            return base.Channel.SyncNowAsync(companyId, companyPath, fullSync);
        }
        
        public void DeleteLocalData(System.Guid companyId, string companyPath) {
            base.Channel.DeleteLocalData(companyId, companyPath);
        }
        
        public System.Threading.Tasks.Task DeleteLocalDataAsync(System.Guid companyId, string companyPath) {
            return base.Channel.DeleteLocalDataAsync(companyId, companyPath);
        }
        
        public void SetServerForms(System.Collections.Generic.Dictionary<string, string[]> forms) {
            base.Channel.SetServerForms(forms);
        }
        
        public System.Threading.Tasks.Task SetServerFormsAsync(System.Collections.Generic.Dictionary<string, string[]> forms) {
            return base.Channel.SetServerFormsAsync(forms);
        }
        
        public System.Collections.Generic.Dictionary<string, string[]> GetServerForms() {
            return base.Channel.GetServerForms();
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string[]>> GetServerFormsAsync() {
            return base.Channel.GetServerFormsAsync();
        }
        
        public void Pause() {
            base.Channel.Pause();
        }
        
        public System.Threading.Tasks.Task PauseAsync() {
            return base.Channel.PauseAsync();
        }
        
        public void Resume() {
            base.Channel.Resume();
        }
        
        public System.Threading.Tasks.Task ResumeAsync() {
            return base.Channel.ResumeAsync();
        }
    }
}
