using System;
using System.Configuration;
using System.ServiceModel;
using Sage.Sync.Meldevik.Helpers;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sage.Sync.Meldevik.Implementations
{
	/// <summary>
	/// Client for the data-sync SOAP service. Each call builds a fresh endpoint from Configuration
	/// and the proxy settings, blocks until the reply arrives, and wraps the reply in ReturnValues.
	/// </summary>
	class Sync
	{
		Configuration.MeldevikSyncConfiguration m_config = null;
		CompressionHelper m_compressionHelper;

		#region Socket handling

		private string Proxy
		{
			get;
			set;
		}
		private short ProxyPort
		{
			get;
			set;
		}
		private string ProxyUser
		{
			get;
			set;
		}
		private string ProxyPassword
		{
			get;
			set;
		}

		/// <summary>
		/// Create service endpoint using <see cref="Configuration" />.
		/// </summary>
		/// <returns></returns>
		private SNCEndpoint.DataSyncSoapClient CreateEndpoint()
		{
			// Transport security means HTTPS, so HTTPURL must be an https address or creating the
			// channel fails.
			System.ServiceModel.BasicHttpBinding binding = new System.ServiceModel.BasicHttpBinding(BasicHttpSecurityMode.Transport);
			binding.Name = "DataSyncSoap";
			binding.CloseTimeout = System.TimeSpan.FromSeconds(Configuration.CloseTimeout);
			binding.OpenTimeout = System.TimeSpan.FromSeconds(Configuration.OpenTimeout);
			binding.ReceiveTimeout = System.TimeSpan.FromSeconds(Configuration.ReceiveTimeout);
			binding.SendTimeout = System.TimeSpan.FromSeconds(Configuration.SendTimeout);
			binding.AllowCookies = false;
			binding.BypassProxyOnLocal = false;
			binding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
			binding.MaxBufferSize = Configuration.MaxBufferSize;
			binding.MaxBufferPoolSize = Configuration.MaxBufferPoolSize;
			binding.MaxReceivedMessageSize = Configuration.MaxReceivedMessageSize;
			binding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
			binding.TextEncoding = System.Text.Encoding.UTF8;
			// Streamed transfer with the configured size limits; replies larger than
			// MaxReceivedMessageSize are rejected by WCF.
			binding.TransferMode = System.ServiceModel.TransferMode.Streamed;
			binding.ReaderQuotas.MaxDepth = Configuration.ReaderQuota.MaxDepth;
			binding.ReaderQuotas.MaxStringContentLength = Configuration.ReaderQuota.MaxStringContentLength;
			binding.ReaderQuotas.MaxArrayLength = Configuration.ReaderQuota.MaxArrayLength;
			binding.ReaderQuotas.MaxBytesPerRead = Configuration.ReaderQuota.MaxBytesPerRead;
			binding.ReaderQuotas.MaxNameTableCharCount = Configuration.ReaderQuota.MaxNameTableCharCount;
			binding.Security.Transport.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;
			binding.UseDefaultWebProxy = true;
			binding.Security.Transport.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.None;
			binding.Security.Transport.Realm = "";
			binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
			binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;

			if (UseProxy)
			{
				// Proxy must be an absolute URI including the scheme. A bare host or IP address
				// makes the Uri constructor throw. The port from SetProxy replaces any port given
				// in Proxy.
				UriBuilder proxyUri = new UriBuilder(new Uri(Proxy));
				proxyUri.Port = ProxyPort;
				binding.ProxyAddress = proxyUri.Uri;
				// An explicit ProxyAddress only takes effect when the default system proxy is
				// turned off.
				binding.UseDefaultWebProxy = false;
				binding.Security.Transport.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;
				binding.Security.Transport.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.Basic;
			}

			EndpointAddress endpoint = new EndpointAddress(HTTPURL);
			SNCEndpoint.DataSyncSoapClient client = new SNCEndpoint.DataSyncSoapClient(binding, endpoint);
			if (UseProxy)
			{
				// With Basic proxy credentials, WCF takes the proxy user name and password from
				// ClientCredentials.UserName.
				client.ClientCredentials.UserName.UserName = ProxyUser;
				client.ClientCredentials.UserName.Password = ProxyPassword;
			}
			return client;
		}

		/// <summary>
		/// Wait for asynchronous operation to complete.
		/// </summary>
		/// <param name="operation"></param>
		private void WaitForTask(Task operation)
		{
			// Pumps the Windows Forms message queue about once a second so the UI keeps responding
			// while the call runs. This also means UI events, including ones that start other
			// calls, can run during the wait.
			while (!operation.IsCompleted)
			{
				operation.Wait(1000);
				Application.DoEvents();
			}
			if (operation.IsFaulted)
			{
				// Rethrows the AggregateException itself, so callers see the service fault as its
				// InnerException.
				throw operation.Exception;
			}
		}

		#endregion

		Logger Logger = new Logger();

		/// <summary>
		/// Sets WEBTIMEOUT to 600 seconds, which overwrites both the receive and send timeouts
		/// loaded from the configuration section.
		/// </summary>
		public Sync(Encoding payloadEncoding)
		{
			Logger = new Logger();
			PayloadEncoding = payloadEncoding;
			WEBTIMEOUT = 600;
		}

		/// <summary>
		/// Copies the settings but not the Configuration object, so the new instance reloads the
		/// section and then applies the source's timeout. Proxy fields are only copied when
		/// UseProxy is set.
		/// </summary>
		public Sync(Sync src)
		{
			Logger = new Logger();
			HTTPURL = src.HTTPURL;
			WEBTIMEOUT = src.WEBTIMEOUT;
			PayloadEncoding = src.PayloadEncoding;
			if (src.UseProxy)
			{
				UseProxy = src.UseProxy;
				SetProxy(src.Proxy, src.ProxyPort);
				SetProxySecurity(src.ProxyUser, src.ProxyPassword);
			}
		}

		public DataTypes.ReturnValues GetData(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion)
		{
			Logger.LogIt("CSync::GetData()", "", strEmail, false);
			DataTypes.ReturnValues result = null;
			using (SNCEndpoint.DataSyncSoapClient client = CreateEndpoint())
			{
				var operation = client.ProvideDataAsync(strEmail, strPassword, strSyncGuid, strType, strVersion);
				WaitForTask(operation);
				result = new DataTypes.ReturnValues(operation.Result.Body.ProvideDataResult);
				// Only ReturnedData is compressed on the wire, so it is inflated here. Decompress
				// throws on a corrupt payload.
				result.ReturnedData = m_compressionHelper.Decompress(result.ReturnedData);
			}
			return result;
		}

		public DataTypes.ReturnValues SendData(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion, string strValue)
		{
			Logger.LogIt("CSync::SendData()", "", strEmail, false);
			DataTypes.ReturnValues result = null;
			using (SNCEndpoint.DataSyncSoapClient client = CreateEndpoint())
			{
				// The last argument "0" marks a data push; SendConfirmation uses "1" on the same
				// service operation.
				var operation = client.ReceiveDataAsync(strEmail, strPassword, strSyncGuid, strType, strVersion, m_compressionHelper.Compress(strValue), "0");
				WaitForTask(operation);
				result = new DataTypes.ReturnValues(operation.Result.Body.ReceiveDataResult);
			}
			return result;
		}

		/// <summary>
		/// Sets communications proxy parameters.
		/// </summary>
		/// <param name="strProxy">Proxy IP Address</param>
		/// <param name="Port">Proxy Port</param>
		public void SetProxy(string strProxy, short Port)
		{
			Proxy = strProxy;
			ProxyPort = Port;
		}

		/// <summary>
		/// Sets communications proxy user name and password if the proxy server requires security.
		/// </summary>
		/// <param name="strUser">Proxy user name for proxy login security</param>
		/// <param name="strPassword">Proxy user password for proxy login security</param>
		public void SetProxySecurity(string strUser, string strPassword)
		{
			ProxyUser = strUser;
			ProxyPassword = strPassword;
		}

		/// <summary>
		/// Authenticate a Sage Auth Id via AuthenticatePassport web service call.
		/// The Server Name Cloud Sync web service is identified in the HTTPURL setting.
		/// </summary>
		/// <param name="strEmail">Sage Auth Id of Client authenticating the Database account.</param>
		/// <param name="strPassword">Sage Auth Password of Client authenticating the Database account.</param>
		/// <returns>Info string for web service return status.</returns>
		public DataTypes.ReturnValues AuthenticatePassport(string strEmail, string strPassword)
		{
			Logger.LogIt("CSync::AuthenticatePassport()", "", strEmail, false);
			DataTypes.ReturnValues result = null;
			using (SNCEndpoint.DataSyncSoapClient client = CreateEndpoint())
			{
				var operation = client.AuthenticatePassportAsync(strEmail, strPassword);
				WaitForTask(operation);
				result = new DataTypes.ReturnValues(operation.Result.Body.AuthenticatePassportResult);
			}
			return result;
		}

		/// <summary>
		/// Get Company Info via GetCompanyInfo web service call.
		/// The Server Name Cloud Sync web service is identified in the HTTPURL setting
		/// </summary>
		/// <param name="strEmail">Sage Auth Id of Client authenticating the Database account.</param>
		/// <param name="strPassword">Sage Auth Password of Client authenticating the Database account.</param>
		/// <param name="strExternalCoId">An optional technical GUID used to identify a Database if alerady known.</param>
		/// <param name="strDesktopProductId">The Desktop Product represented by each sync type.</param>
		/// <returns>Info string for web service return status. Includes sync status on the Dashboard, whether sync is required, configuration from the Plug-In Settings, and much more.</returns>
		public DataTypes.ReturnValues GetCompanyInfo(string strEmail, string strPassword, string strExternalCoId, string strDesktopProductId)
		{
			Logger.LogIt("CSync::GetCompanyInfo()", "", strEmail, false);
			DataTypes.ReturnValues result = null;
			using (SNCEndpoint.DataSyncSoapClient client = CreateEndpoint())
			{
				var operation = client.GetCompanyInfoAsync(strEmail, strPassword, strExternalCoId, strDesktopProductId);
				WaitForTask(operation);
				result = new DataTypes.ReturnValues(operation.Result.Body.GetCompanyInfoResult);
			}
			return result;
		}

		/// <summary>
		/// Initial Sync the user account via InitializeSync web service call.
		/// The Server Name Cloud Sync web service is identified in the HTTPURL setting
		/// Pull call should be made to pull changes from Cloud Services
		/// </summary>
		/// <param name="strEmail">Sage Auth Id of Client authenticating the Database account.</param>
		/// <param name="strPassword">Sage Auth Password of Client authenticating the Database account.</param>
		/// <param name="strCoId">For Meldevik means to pass in the companies folder name.</param>
		/// <param name="strDesktopProductId">The Desktop Product represented by each sync type.</param>
		/// <param name="strExternalCoId">An optional technical GUID used to identify a Database.</param>
		/// <returns>Info string for web service return status.</returns>
		public DataTypes.ReturnValues InitializeSync(string strEmail, string strPassword, string strCoId, string strDesktopProductId, string strExternalCoId)
		{
			Logger.LogIt("CSync::InitializeSync()", "", strEmail, false);
			DataTypes.ReturnValues result = null;
			using (SNCEndpoint.DataSyncSoapClient client = CreateEndpoint())
			{
				var operation = client.InitializeSyncAsync(strEmail, strPassword, strCoId, strDesktopProductId, strExternalCoId);
				WaitForTask(operation);
				result = new DataTypes.ReturnValues(operation.Result.Body.InitializeSyncResult);
			}
			return result;
		}

		/// <summary>
		/// Update status information the user account via UpdateStatus web service call.
		/// The Server Name Cloud Sync web service is identified in the HTTPURL setting
		/// </summary>
		/// <param name="strEmail">Sage Auth Id of Client authenticating the Database account.</param>
		/// <param name="strPassword">Sage Auth Password of Client authenticating the Database account.</param>
		/// <param name="strSyncGuid">The Sync GUID provided by the cloud sync server on the Initial Sync and Get Status calls.</param>
		/// <param name="strStatus">Status Information string returned by the DataType.CompanyInfo.</param>
		/// <returns>Info string for web service return status.</returns>
		public DataTypes.ReturnValues UpdateStatus(string strEmail, string strPassword, string strSyncGuid, string strStatus)
		{
			Logger.LogIt("CSync::UpdateStatus()", "", strEmail, false);
			DataTypes.ReturnValues result = null;
			using (SNCEndpoint.DataSyncSoapClient client = CreateEndpoint())
			{
				var operation = client.UpdateStatusAsync(strEmail, strPassword, strSyncGuid, strStatus);
				WaitForTask(operation);
				result = new DataTypes.ReturnValues(operation.Result.Body.UpdateStatusResult);
			}
			return result;
		}

		/// <summary>
		/// Sends one Confirmation String for a an item successfully pulled or pushed, and confirms an item for Mobile Apps only.
		/// </summary>
		/// <param name="strEmail">Sage Auth Id of Client authenticating the Database account.</param>
		/// <param name="strPassword">Sage Auth Password of Client authenticating the Database account.</param>
		/// <param name="strSyncGuid">The Sync GUID provided by the cloud sync server on the Initial Sync and Get Status calls.</param>
		/// <param name="strType">The type of Data being pulled.</param>
		/// <param name="strVersion">The Version of the type of Data being pulled. These may vary to indicate maximum Field Lengths or Custom Field ID Types.</param>
		/// <param name="strValue">The Confirmation String sent from the desktop.</param>
		/// <returns>Info string for web service return status.</returns>
		public DataTypes.ReturnValues SendConfirmation(string strEmail, string strPassword, string strSyncGuid, string strType, string strVersion, string strValue)
		{
			Logger.LogIt("CSync::SendConfirmation()", "", strEmail, false);
			DataTypes.ReturnValues result = null;
			using (SNCEndpoint.DataSyncSoapClient client = CreateEndpoint())
			{
				// "1" marks the payload as a confirmation rather than data.
				var operation = client.ReceiveDataAsync(strEmail, strPassword, strSyncGuid, strType, strVersion, m_compressionHelper.Compress(strValue), "1");
				WaitForTask(operation);
				result = new DataTypes.ReturnValues(operation.Result.Body.ReceiveDataResult);
			}
			return result;
		}

		public Configuration.MeldevikSyncConfiguration Configuration
		{
			get
			{
				if (m_config == null)
				{
					// Reads the section once and caches it. If the section is missing, defaults
					// are used. The setter replaces the cache, and a later null falls back to a
					// reload.
					m_config = (Configuration.MeldevikSyncConfiguration)ConfigurationManager.GetSection("MeldevikSyncGroup/MeldevikSync");
					if (m_config == null)
					{
						m_config = new Configuration.MeldevikSyncConfiguration();
					}
				}
				return m_config;
			}
			set
			{
				m_config = value;
			}
		}

		public string HTTPURL { get; set; }

		/// <summary>
		/// Values are in seconds and become the binding's receive and send timeouts. Setting one
		/// sets both; reading returns the receive timeout.
		/// </summary>
		public int WEBTIMEOUT
		{
			get
			{
				return Configuration.ReceiveTimeout;
			}
			set
			{
				Configuration.ReceiveTimeout = value;
				Configuration.SendTimeout = value;
			}
		}

		public bool UseProxy { get; set; }

		public Encoding PayloadEncoding
		{
			get
			{
				if (m_compressionHelper != null)
				{
					return m_compressionHelper.PayloadEncoding;
				}
				return null;
			}
			set
			{
				// Replaces the compression helper. Setting null throws ArgumentNullException, and
				// before any set the getter returns null.
				m_compressionHelper = new CompressionHelper(value);
			}
		}
	}
}
