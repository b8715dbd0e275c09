namespace Sage.Sync.Meldevik.SNCEndpoint {
    using System.ServiceModel;

    // The message contracts of the data-sync SOAP proxy that the generated files above do not hold
    // (same form as AuthenticatePassportRequest: an unwrapped message whose one body member is the
    // operation's element in http://tempuri.org/).

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class AuthenticatePassportResponse {

        [MessageBodyMemberAttribute(Name="AuthenticatePassportResponse", Namespace="http://tempuri.org/", Order=0)]
        public AuthenticatePassportResponseBody Body;

        public AuthenticatePassportResponse() {
        }

        public AuthenticatePassportResponse(AuthenticatePassportResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class GetCompanyInfoResponse {

        [MessageBodyMemberAttribute(Name="GetCompanyInfoResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetCompanyInfoResponseBody Body;

        public GetCompanyInfoResponse() {
        }

        public GetCompanyInfoResponse(GetCompanyInfoResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class InitializeSyncRequest {

        [MessageBodyMemberAttribute(Name="InitializeSync", Namespace="http://tempuri.org/", Order=0)]
        public InitializeSyncRequestBody Body;

        public InitializeSyncRequest() {
        }

        public InitializeSyncRequest(InitializeSyncRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class ProvideDataRequest {

        [MessageBodyMemberAttribute(Name="ProvideData", Namespace="http://tempuri.org/", Order=0)]
        public ProvideDataRequestBody Body;

        public ProvideDataRequest() {
        }

        public ProvideDataRequest(ProvideDataRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class ProvideDataResponse {

        [MessageBodyMemberAttribute(Name="ProvideDataResponse", Namespace="http://tempuri.org/", Order=0)]
        public ProvideDataResponseBody Body;

        public ProvideDataResponse() {
        }

        public ProvideDataResponse(ProvideDataResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class ReceiveDataRequest {

        [MessageBodyMemberAttribute(Name="ReceiveData", Namespace="http://tempuri.org/", Order=0)]
        public ReceiveDataRequestBody Body;

        public ReceiveDataRequest() {
        }

        public ReceiveDataRequest(ReceiveDataRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class UpdateStatusRequest {

        [MessageBodyMemberAttribute(Name="UpdateStatus", Namespace="http://tempuri.org/", Order=0)]
        public UpdateStatusRequestBody Body;

        public UpdateStatusRequest() {
        }

        public UpdateStatusRequest(UpdateStatusRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    internal class UpdateStatusResponse {

        [MessageBodyMemberAttribute(Name="UpdateStatusResponse", Namespace="http://tempuri.org/", Order=0)]
        public UpdateStatusResponseBody Body;

        public UpdateStatusResponse() {
        }

        public UpdateStatusResponse(UpdateStatusResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    internal class UpdateStatusRequestBody {

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strEmail;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strPassword;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strSyncGuid;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string strStatus;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    internal class UpdateStatusResponseBody {

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ReturnValues UpdateStatusResult;
    }
}
