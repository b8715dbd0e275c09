using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Sage.Sync.Meldevik.SNCEndpoint {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	internal class GetCompanyInfoRequestBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string strEmail;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string strPassword;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string strExternalCoId;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
		public string strDesktopProductId;

		public GetCompanyInfoRequestBody()
		{
		}
		
		public GetCompanyInfoRequestBody(string strEmail, string strPassword, string strExternalCoId, string strDesktopProductId)
		{
			this.strEmail = strEmail;
			this.strPassword = strPassword;
			this.strExternalCoId = strExternalCoId;
			this.strDesktopProductId = strDesktopProductId;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	internal class GetCompanyInfoResponseBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public ReturnValues GetCompanyInfoResult;
		
		public GetCompanyInfoResponseBody()
		{
		}
		
		public GetCompanyInfoResponseBody(ReturnValues GetCompanyInfoResult)
		{
			this.GetCompanyInfoResult = GetCompanyInfoResult;
		}
	}

#if INITIALIZESYNCREQUESTBODY_REPEAT // a repeat of InitializeSyncRequestBody in SncEndpoint.cs, which is built
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal class InitializeSyncRequestBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string strEmail;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string strPassword;
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string strCoId;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
		public string strDesktopProductId;
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
		public string strExternalCoId;

		public InitializeSyncRequestBody()
		{
		}
		
		public InitializeSyncRequestBody(string strEmail, string strPassword, string strCoId, string strDesktopProductId, string strExternalCoId)
		{
			this.strEmail = strEmail;
			this.strPassword = strPassword;
			this.strCoId = strCoId;
			this.strDesktopProductId = strDesktopProductId;
			this.strExternalCoId = strExternalCoId;
		}
	}
#endif

	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal class InitializeSyncResponseBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public ReturnValues InitializeSyncResult;
		
		public InitializeSyncResponseBody()
		{
		}
		
		public InitializeSyncResponseBody(ReturnValues InitializeSyncResult)
		{
			this.InitializeSyncResult = InitializeSyncResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal class ProvideDataRequestBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string strEmail;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string strPassword;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string strSyncGuid;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
		public string strType;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
		public string strVersion;

		public ProvideDataRequestBody()
		{
		}
		
		public ProvideDataRequestBody(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion)
		{
			this.strEmail = strEmail;
			this.strPassword = strPassword;
			this.strSyncGuid = strSyncGuid;
			this.strType = strType;
			this.strVersion = strVersion;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal class ProvideDataResponseBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public ReturnValues ProvideDataResult;
		
		public ProvideDataResponseBody()
		{
		}
		
		public ProvideDataResponseBody(ReturnValues ProvideDataResult)
		{
			this.ProvideDataResult = ProvideDataResult;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal class ReceiveDataRequestBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string strEmail;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
		public string strPassword;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string strSyncGuid;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
		public string strType;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
		public string strVersion;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
		public string strIn;

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
		public string strIsConfirmation;

		public ReceiveDataRequestBody()
		{
		}
		
		public ReceiveDataRequestBody(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion, string strIn, string strIsConfirmation)
		{
			this.strEmail = strEmail;
			this.strPassword = strPassword;
			this.strSyncGuid = strSyncGuid;
			this.strType = strType;
			this.strVersion = strVersion;
			this.strIn = strIn;
			this.strIsConfirmation = strIsConfirmation;
		}
	}

	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal class ReceiveDataResponse
	{
		[System.ServiceModel.MessageBodyMemberAttribute(Name="ReceiveDataResponse", Namespace="http://tempuri.org/", Order=0)]
		public ReceiveDataResponseBody Body;
		
		public ReceiveDataResponse()
		{
		}
		
		public ReceiveDataResponse(ReceiveDataResponseBody Body)
		{
			this.Body = Body;
		}
	}

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal class ReceiveDataResponseBody
	{
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public ReturnValues ReceiveDataResult;
		
		public ReceiveDataResponseBody()
		{
		}
		
		public ReceiveDataResponseBody(ReturnValues ReceiveDataResult)
		{
			this.ReceiveDataResult = ReceiveDataResult;
		}
	}

	[System.ServiceModel.ServiceContractAttribute(ConfigurationName="SNCEndpoint.DataSyncSoap")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal interface DataSyncSoap
	{
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AuthenticatePassport", ReplyAction="*")]
		AuthenticatePassportResponse AuthenticatePassport(AuthenticatePassportRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AuthenticatePassport", ReplyAction="*")]
		System.Threading.Tasks.Task<AuthenticatePassportResponse> AuthenticatePassportAsync(AuthenticatePassportRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetCompanyInfo", ReplyAction="*")]
		GetCompanyInfoResponse GetCompanyInfo(GetCompanyInfoRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetCompanyInfo", ReplyAction="*")]
		System.Threading.Tasks.Task<GetCompanyInfoResponse> GetCompanyInfoAsync(GetCompanyInfoRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/InitializeSync", ReplyAction="*")]
		InitializeSyncResponse InitializeSync(InitializeSyncRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/InitializeSync", ReplyAction="*")]
		System.Threading.Tasks.Task<InitializeSyncResponse> InitializeSyncAsync(InitializeSyncRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ProvideData", ReplyAction="*")]
		ProvideDataResponse ProvideData(ProvideDataRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ProvideData", ReplyAction="*")]
		System.Threading.Tasks.Task<ProvideDataResponse> ProvideDataAsync(ProvideDataRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReceiveData", ReplyAction="*")]
		ReceiveDataResponse ReceiveData(ReceiveDataRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReceiveData", ReplyAction="*")]
		System.Threading.Tasks.Task<ReceiveDataResponse> ReceiveDataAsync(ReceiveDataRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/UpdateStatus", ReplyAction="*")]
		UpdateStatusResponse UpdateStatus(UpdateStatusRequest request);

		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/UpdateStatus", ReplyAction="*")]
		System.Threading.Tasks.Task<UpdateStatusResponse> UpdateStatusAsync(UpdateStatusRequest request);
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	internal class DataSyncSoapClient : System.ServiceModel.ClientBase<DataSyncSoap>, DataSyncSoap
	{
		
		public DataSyncSoapClient()
		{
		}
		
		public DataSyncSoapClient(string endpointConfigurationName) : 
				base(endpointConfigurationName)
		{
		}
		
		public DataSyncSoapClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public DataSyncSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public DataSyncSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress)
		{
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		AuthenticatePassportResponse DataSyncSoap.AuthenticatePassport(AuthenticatePassportRequest request)
		{
			return base.Channel.AuthenticatePassport(request);
		}
		
		public ReturnValues AuthenticatePassport(string strEmail, string strPassword)
		{
			AuthenticatePassportRequest inValue = new AuthenticatePassportRequest();
			inValue.Body = new AuthenticatePassportRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			AuthenticatePassportResponse retVal = ((DataSyncSoap)(this)).AuthenticatePassport(inValue);
			return retVal.Body.AuthenticatePassportResult;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<AuthenticatePassportResponse> DataSyncSoap.AuthenticatePassportAsync(AuthenticatePassportRequest request)
		{
			return base.Channel.AuthenticatePassportAsync(request);
		}
		
		public System.Threading.Tasks.Task<AuthenticatePassportResponse> AuthenticatePassportAsync(string strEmail, string strPassword)
		{
			AuthenticatePassportRequest inValue = new AuthenticatePassportRequest();
			inValue.Body = new AuthenticatePassportRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			return ((DataSyncSoap)(this)).AuthenticatePassportAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		GetCompanyInfoResponse DataSyncSoap.GetCompanyInfo(GetCompanyInfoRequest request)
		{
			return base.Channel.GetCompanyInfo(request);
		}
		
		public ReturnValues GetCompanyInfo(string strEmail, string strPassword, string strExternalCoId, string strDesktopProductId)
		{
			GetCompanyInfoRequest inValue = new GetCompanyInfoRequest();
			inValue.Body = new GetCompanyInfoRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strExternalCoId = strExternalCoId;
			inValue.Body.strDesktopProductId = strDesktopProductId;
			GetCompanyInfoResponse retVal = ((DataSyncSoap)(this)).GetCompanyInfo(inValue);
			return retVal.Body.GetCompanyInfoResult;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<GetCompanyInfoResponse> DataSyncSoap.GetCompanyInfoAsync(GetCompanyInfoRequest request)
		{
			return base.Channel.GetCompanyInfoAsync(request);
		}

		public System.Threading.Tasks.Task<GetCompanyInfoResponse> GetCompanyInfoAsync(string strEmail, string strPassword, string strExternalCoId, string strDesktopProductId)
		{
			GetCompanyInfoRequest inValue = new GetCompanyInfoRequest();
			inValue.Body = new GetCompanyInfoRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strExternalCoId = strExternalCoId;
			inValue.Body.strDesktopProductId = strDesktopProductId;
			return ((DataSyncSoap)(this)).GetCompanyInfoAsync(inValue);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		InitializeSyncResponse DataSyncSoap.InitializeSync(InitializeSyncRequest request)
		{
			return base.Channel.InitializeSync(request);
		}

		public ReturnValues InitializeSync(string strEmail, string strPassword, string strCoId, string strDesktopProductId, string strExternalCoId)
		{
			InitializeSyncRequest inValue = new InitializeSyncRequest();
			inValue.Body = new InitializeSyncRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strCoId = strCoId;
			inValue.Body.strDesktopProductId = strDesktopProductId;
			inValue.Body.strExternalCoId = strExternalCoId;
			InitializeSyncResponse retVal = ((DataSyncSoap)(this)).InitializeSync(inValue);
			return retVal.Body.InitializeSyncResult;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<InitializeSyncResponse> DataSyncSoap.InitializeSyncAsync(InitializeSyncRequest request)
		{
			return base.Channel.InitializeSyncAsync(request);
		}

		public System.Threading.Tasks.Task<InitializeSyncResponse> InitializeSyncAsync(string strEmail, string strPassword, string strCoId, string strDesktopProductId, string strExternalCoId)
		{
			InitializeSyncRequest inValue = new InitializeSyncRequest();
			inValue.Body = new InitializeSyncRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strCoId = strCoId;
			inValue.Body.strDesktopProductId = strDesktopProductId;
			inValue.Body.strExternalCoId = strExternalCoId;
			return ((DataSyncSoap)(this)).InitializeSyncAsync(inValue);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ProvideDataResponse DataSyncSoap.ProvideData(ProvideDataRequest request)
		{
			return base.Channel.ProvideData(request);
		}

		public ReturnValues ProvideData(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion)
		{
			ProvideDataRequest inValue = new ProvideDataRequest();
			inValue.Body = new ProvideDataRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strSyncGuid = strSyncGuid;
			inValue.Body.strType = strType;
			inValue.Body.strVersion = strVersion;
			ProvideDataResponse retVal = ((DataSyncSoap)(this)).ProvideData(inValue);
			return retVal.Body.ProvideDataResult;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<ProvideDataResponse> DataSyncSoap.ProvideDataAsync(ProvideDataRequest request)
		{
			return base.Channel.ProvideDataAsync(request);
		}

		public System.Threading.Tasks.Task<ProvideDataResponse> ProvideDataAsync(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion)
		{
			ProvideDataRequest inValue = new ProvideDataRequest();
			inValue.Body = new ProvideDataRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strSyncGuid = strSyncGuid;
			inValue.Body.strType = strType;
			inValue.Body.strVersion = strVersion;
			return ((DataSyncSoap)(this)).ProvideDataAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ReceiveDataResponse DataSyncSoap.ReceiveData(ReceiveDataRequest request)
		{
			return base.Channel.ReceiveData(request);
		}
		
		public ReturnValues ReceiveData(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion, string strIn, string strIsConfirmation)
		{
			ReceiveDataRequest inValue = new ReceiveDataRequest();
			inValue.Body = new ReceiveDataRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strSyncGuid = strSyncGuid;
			inValue.Body.strType = strType;
			inValue.Body.strVersion = strVersion;
			inValue.Body.strIn = strIn;
			inValue.Body.strIsConfirmation = strIsConfirmation;
			ReceiveDataResponse retVal = ((DataSyncSoap)(this)).ReceiveData(inValue);
			return retVal.Body.ReceiveDataResult;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<ReceiveDataResponse> DataSyncSoap.ReceiveDataAsync(ReceiveDataRequest request)
		{
			return base.Channel.ReceiveDataAsync(request);
		}
		
		public System.Threading.Tasks.Task<ReceiveDataResponse> ReceiveDataAsync(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion, string strIn, string strIsConfirmation)
		{
			ReceiveDataRequest inValue = new ReceiveDataRequest();
			inValue.Body = new ReceiveDataRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strSyncGuid = strSyncGuid;
			inValue.Body.strType = strType;
			inValue.Body.strVersion = strVersion;
			inValue.Body.strIn = strIn;
			inValue.Body.strIsConfirmation = strIsConfirmation;
			return ((DataSyncSoap)(this)).ReceiveDataAsync(inValue);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		UpdateStatusResponse DataSyncSoap.UpdateStatus(UpdateStatusRequest request)
		{
			return base.Channel.UpdateStatus(request);
		}
		
		public ReturnValues UpdateStatus(string strEmail, string strPassword, string strSyncGuid, string strStatus)
		{
			UpdateStatusRequest inValue = new UpdateStatusRequest();
			inValue.Body = new UpdateStatusRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strSyncGuid = strSyncGuid;
			inValue.Body.strStatus = strStatus;
			UpdateStatusResponse retVal = ((DataSyncSoap)(this)).UpdateStatus(inValue);
			return retVal.Body.UpdateStatusResult;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<UpdateStatusResponse> DataSyncSoap.UpdateStatusAsync(UpdateStatusRequest request)
		{
			return base.Channel.UpdateStatusAsync(request);
		}
		
		public System.Threading.Tasks.Task<UpdateStatusResponse> UpdateStatusAsync(string strEmail, string strPassword, string strSyncGuid, string strStatus)
		{
			UpdateStatusRequest inValue = new UpdateStatusRequest();
			inValue.Body = new UpdateStatusRequestBody();
			inValue.Body.strEmail = strEmail;
			inValue.Body.strPassword = strPassword;
			inValue.Body.strSyncGuid = strSyncGuid;
			inValue.Body.strStatus = strStatus;
			return ((DataSyncSoap)(this)).UpdateStatusAsync(inValue);
		}
	}
}
