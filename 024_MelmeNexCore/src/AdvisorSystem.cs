using MelmeNex.Security;
using MelmeNex.Security.Key.Interfaces;
using MelmeNex.Shared;
using MelmeNex.Shared.Configuration;
using MelmeNex.Shared.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using MelmeNex.Helpers;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace MelmeNex.Core
{
	/// <summary>
	/// Implements the MelmeNex system as a singleton and
	/// provides methods for interacting with the system.
	/// Supporting engines should look to AdvisorSystem for pipeline
	/// configuration.
	/// </summary>
	public class AdvisorSystem : AdvisorExtensibility, IDisposable
	{
		static string s_machineID = string.Empty;
		private static AdvisorSystem s_Instance;
		private DSAParameters? m_signatureKey;

		/// <summary>
		/// Represents the event of the end of the PreInitialize state
		/// of AdvisorSystem
		/// </summary>
		public event EventHandler PreInitializeComplete;
		/// <summary>
		/// Represents the event at the end of InitializePerform state
		/// </summary>
		public event EventHandler PerformInitializeComplete;
		/// <summary>
		/// represents the end of the configuration of the Advisor sytem
		/// </summary>
		public event EventHandler PostInitializeComplete;
		internal ApplicationEventThreadMgr AppThreadMgr = new ApplicationEventThreadMgr();
		/// <summary>
		/// Engines
		/// </summary>
		private List<AdvisorComponentBase> EngineList = new List<AdvisorComponentBase>();
		/// <summary>
		/// Services
		/// </summary>
		private Dictionary<string, IAdvisorService> ServiceList = new Dictionary<string, IAdvisorService>();
		private Dictionary<string, AdvisorTraceSource> m_traceSourceDic = new Dictionary<string, AdvisorTraceSource>();
		private List<AdvisorTraceListener> m_listeners = new List<AdvisorTraceListener>();

		/// <summary>
		/// is the heart beat located in admon
		/// </summary>
		public Heart AppHeart;
		/// <summary>
		/// is the Application Monitor for Advisor
		/// </summary>
		public ApplicationMonitor SystemAppMonitor { get; internal set; }
		/// <summary>
		/// is the Application Window Monitor for Advisor
		/// </summary>
		public AppWindowMessageMonitor ApplicationMonitor
		{
			get
			{
				return SystemAppMonitor.MsgMonitor;
			}
		}
		/// <summary>
		/// is the host application public key token
		/// </summary>
		public byte[] HostPublicKeyToken { get; private set; }
		/// <summary>
		/// is the host application certificate
		/// </summary>
		public X509Certificate HostCertificate { get; private set; }
		/// <summary>
		/// holds disposed state
		/// </summary>
		private bool m_disposed;
		/// <summary>
		/// LoadedServices.
		/// </summary>
		[ImportMany(typeof(IAdvisorService))]
		IEnumerable<IAdvisorService> LoadedServices;

		private AdvisorSystem()
		{
		}

		/// <summary>
		/// Gets an instance of Advisor System. Does not call Initialize() or
		/// ComposeExtensions()
		/// </summary>
		public static AdvisorSystem Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new AdvisorSystem();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// Resets the singleton Advisor instance if the application has to switch between clients at runtime
		/// </summary>
		public static void ResetAdvisorInstance()
		{
			s_Instance = null;
		}

		/// <summary>
		/// Engine Configuration.
		/// </summary>
		public IConfigurationProvider Configuration { get; set; }

		public bool SetSignatureKey(string encoded)
		{
			// Stays null when decoding throws InvalidOperationException, so a bad string returns
			// false and leaves the current key untouched.
			DSAParameters? dsap = null;
			bool retVal = false;
			try
			{
				dsap = EncodingHelper.DecodeDSA(encoded);
			}
			catch (InvalidOperationException ioe)
			{
				AdvisorTraceSource.Instance.TraceException(GetType().Name + ": Failed setting the signature key. Message: " + ioe.Message);
			}

			if (dsap != null)
			{
				retVal = SetSignatureKey(dsap.Value);
			}

			return retVal;
		}

		/// <summary>
		/// Sets the signature key.
		/// </summary>
		/// <param name="dsap">The dsap.</param>
		public bool SetSignatureKey(DSAParameters dsap)
		{
			// Only a public key is stored. Parameters that carry the private part X are refused,
			// logged as an error, and the stored key is kept as it was.
			bool retVal = false;
			// dsap.X is the private key
			if (dsap.X == null)
			{
				m_signatureKey = dsap;
				retVal = true;
			}
			else
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": From AdvisorSystem SetSignatureKey. A PRIVATE key is being loaded. AdvisorSystem should not use the private key.");
			}

			return retVal;
		}

		/// <summary>
		/// Gets the signature key.
		/// </summary>
		public DSAParameters GetSignatureKey()
		{
			// Falls back to the default key when none is set. If that default carried X it would
			// be refused and Value would throw on the null field.
			if (m_signatureKey == null)
			{
				ISignatureKey defaultKey = new AdvisorDefaultDSAKey();
				SetSignatureKey(defaultKey.SignatureKey);
			}
			return m_signatureKey.Value;
		}

		/// <summary>
		/// Clears the signature key.
		/// </summary>
		public void ClearSignatureKey()
		{
			// The next GetSignatureKey call reloads the default key.
			m_signatureKey = null;
		}

		/// <summary>
		/// Does initialization of the AdvisorSystem.
		/// </summary>
		public void Initialize()
		{
			// The order matters: settings must exist before CheckDefaults and logging read them,
			// and services are composed only after the monitor is up. Each phase fires its event
			// once it has finished.
			PreInitialize();
			FirePreIntitializeEvent();
			PerformInitialize();
			FirePerformIntitializeEvent();
			PostInitialize();
			FirePostIntitializeEvent();
		}

		/// <summary>
		/// Part of initialization intrerface. This Part does the configuration setup.
		/// </summary>
		private void PreInitialize()
		{
			// Replaces any earlier provider, so calling Initialize again drops context pushed
			// through SetContext.
			Configuration = new ConfigurationProvider();
			Configuration.DeserializeDefaultSettings();
			AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": PreInitialize ended.");
		}

		/// <summary>
		/// CheckDefaults.
		/// InitializeAppMonitor.
		/// </summary>
		private void PerformInitialize()
		{
			// Throws InvalidOperationException when no ProductIdentification is set. That aborts
			// Initialize before the monitor, services and heart are created.
			CheckDefaults();
			InitializeAppMonitor();
			AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": PerformInitialize ended.");
		}

		/// <summary>
		/// ComposeExtensionsInternal. Shows exit and timing messages.
		/// </summary>
		private void PostInitialize()
		{
			ComposeExtensionsInternal();
			LoadWebCommunicationService();
			// If PulseRate does not parse, TryParse leaves pulse at 0 and the heart is built with
			// that value. The default string is 900000.
			int pulse = 0;
			Int32.TryParse(Configuration.GetValue("System", "PulseRate", "900000"), out pulse);
			AppHeart = new Heart(pulse, AppThreadMgr);
			AdvisorTraceSource.Instance.TraceDebug(GetType().Name + ": Pulse is: " + pulse.ToString());
			AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": PostInitialize ended.");
		}

		/// <summary>
		/// Fire pre initialization event.
		/// </summary>
		private void FirePreIntitializeEvent()
		{
			try
			{
				EventArgs e = EventArgs.Empty;
				// Copies the delegate so a handler removed on another thread cannot null it
				// between the check and the call.
				var handler = PreInitializeComplete;
				if (handler != null)
				{
					handler(this, e);
				}
			}
			catch (Exception ex)
			{
				string exMsg = ex.Message;
			}
		}

		/// <summary>
		/// Fire Perform initialization event.
		/// </summary>
		private void FirePerformIntitializeEvent()
		{
			try
			{
				EventArgs e = EventArgs.Empty;
				var handler = PerformInitializeComplete;
				if (handler != null)
				{
					handler(this, e);
				}
			}
			catch (Exception ex)
			{
				string exMsg = ex.Message;
			}
		}

		/// <summary>
		/// Fire post initialization event.
		/// </summary>
		private void FirePostIntitializeEvent()
		{
			try
			{
				EventArgs e = EventArgs.Empty;
				var handler = PostInitializeComplete;
				if (handler != null)
				{
					handler(this, e);
				}
			}
			catch (Exception ex)
			{
				string exMsg = ex.Message;
			}
		}

		/// <summary>
		/// Sets the Advisor System context state, including contextId, userId, and applicationId
		/// </summary>
		/// <param name="contextId">Context name/id</param>
		/// <param name="userId">User name/id</param>
		public void SetContext(string contextId, string userId)
		{
			// Null IDs are treated as empty strings. Each must be at most 128 characters, and a
			// longer one throws before anything is pushed.
			if (contextId == null)
				contextId = string.Empty;
			if (userId == null)
				userId = string.Empty;
			if (contextId.Length > 128 || userId.Length > 128)
				throw new ArgumentException("Advisor System: The ContextId and UserId must be less than 128 characters long.");

			string machineId = "";
			bool bTrackMachineId = false;

			// When the setting is absent, or is not a valid boolean, machine tracking stays off
			// and an empty machine ID is pushed.
			IConfigurationSetting trackMachId = Configuration.GetConfigSetting("System", "TrackMachineId");
			if (trackMachId != null)
			{
				try
				{
					bTrackMachineId = Convert.ToBoolean(trackMachId.Value);
				}
				catch (FormatException)
				{
					AdvisorTraceSource.Instance.TraceError(GetType().Name + ": TrackMachineId must be set to either True or False in the configuration.");
					bTrackMachineId = false;
				}
			}

			if (bTrackMachineId)
				machineId = GetMachineID();

			// Pushes onto the singleton's configuration. This is a different object from this one
			// when the instance has been reset since.
			Instance.Configuration.PushContext(contextId, userId, machineId);
		}

		/// <summary>
		/// Returns the machine ID that Advisor will use for reporting, and caches it.
		/// </summary>
		private static string GetMachineID()
		{
			// The result is cached for the process in a static, so it survives
			// ResetAdvisorInstance and is queried from WMI only once.
			if (!string.IsNullOrEmpty(s_machineID))
			{
				return s_machineID;
			}

			string machineGuid = string.Empty;

			try
			{
				var wmiComputerSystemProduct = new SelectQuery("Win32_ComputerSystemProduct");
				using (var searcher = new ManagementObjectSearcher(wmiComputerSystemProduct))
				{
					// Only the first returned product row is used.
					foreach (ManagementObject queryObj in searcher.Get())
					{
						machineGuid = (string)queryObj["uuid"];
						break;
					}
				}
			}
			catch (Exception)
			{

			}

			//If we couldn't get a hardware UUID (for example, virtual machine), use the MAC address
			//If we can't get the MAC address, just use a GUID
			if (string.IsNullOrEmpty(machineGuid))
			{
				// The 12 hex digits of the MAC fill the last GUID group, as in
				// 00000000-0000-0000-0000-001122334455. Because the fallback uses a random GUID,
				// that value differs each run but stays cached.
				string hardwareId = GetMACAddress();
				if (string.IsNullOrEmpty(hardwareId))
					machineGuid = Guid.NewGuid().ToString();
				else
					//Just making this look like a guid with the fake prefix.
					//We know it's not actually a machine UUID, since this is just a MAC.
					machineGuid = "00000000-0000-0000-0000-" + hardwareId;
			}
			s_machineID = machineGuid;
			return s_machineID;
		}

		/// <summary>
		/// Fun little column for gettign the mac address.
		/// </summary>
		private static string GetMACAddress()
		{
			String macAddress = string.Empty;
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'True'"))
				{
					// Takes the first IP-enabled adapter, so the result depends on WMI enumeration
					// order. The colons are removed from its MAC address.
					foreach (ManagementObject queryObj in searcher.Get())
					{
						macAddress = queryObj["MacAddress"].ToString();
						macAddress = macAddress.Replace(":", "");
						break;
					}
				}
			}
			catch (Exception ex)
			{
				AdvisorTraceSource.Instance.TraceError("AdvisorSystem: Could not obtain MAC Address: " + ex.Message);
			}
			return macAddress;
		}

		public AdvisorTraceSource GetTraceSource(string sourceName)
		{
			AdvisorTraceSource source = null;

			// Caches one source per name. A new source receives the file listeners known at the
			// time it is created, so sources created before StartLogging get none.
			if (m_traceSourceDic.ContainsKey(sourceName))
			{
				source = m_traceSourceDic[sourceName];
			}
			else
			{
				m_traceSourceDic[sourceName] = new AdvisorTraceSource(sourceName);
				source = m_traceSourceDic[sourceName];
				foreach (TraceListener listener in m_listeners)
				{
					source.Listeners.Add(listener);
				}
			}
			return source;
		}

		/// <summary>
		/// starts logging to logging file, using config file logging level and filters
		/// </summary>
		private void StartLogging()
		{
			string filePath = "";

			try
			{
				//Get the log file info.
				string logFileName = Configuration.GetValue("System", "DefaultLogName");
				// GetFullPath resolves a relative configured path against the current working
				// directory.
				filePath = Path.Combine(Path.GetFullPath(Configuration.GetValue("System", "DefaultLogPath")), logFileName);

				AdvisorTraceListener fileListener = new AdvisorTraceListener(filePath, (GetType().Name ?? ""));

				//Set the level and filters, if set.
				string fileLevel = Configuration.GetValue("System", "FileLoggingLevel");
				string filterSources = Configuration.GetValue("System", "FileLoggingFilter");
				fileListener.Filter = new MultiSourceFilter(filterSources, fileLevel);

				//Hook the listener to the main AdvisorTraceSource.
				//(Since AdvisorTracesource isn't static, I don't have an easy way to push the settings to all instances).
				AdvisorTraceSource.Instance.Listeners.Add(fileListener);

				//Keep control of the added trace listener.
				m_listeners.Add(fileListener);
			}
			catch (Exception e)
			{
				AdvisorTraceSource.Instance.TraceInfo("Default logging listner configuration failed with exception: " + e.Message);
			}

			AdvisorTraceSource.Instance.TraceInfo("###### Logging using the path " + filePath + " . ######");
			AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": Setup of default logging configuration ended.");
		}

		/// <summary>
		/// Check Advisor System configuration for default paths and x. Uses the product identification value
		/// for default paths.
		/// </summary>
		private void CheckDefaults()
		{
			// ProductIdentification is required. Every default path is built under
			// CommonApplicationData\<product>\Advisor.
			if (!string.IsNullOrEmpty(Configuration.GetValue("System", "ProductIdentification")))
			{
				string cdp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Instance.Configuration.GetValue("System", "ProductIdentification"), @"Advisor\Content\");
				string cfp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Instance.Configuration.GetValue("System", "ProductIdentification"), @"Advisor\");

				string logFileName = "AdvisorLog.txt";
				string defaultLogFilePath = Path.Combine(cfp, logFileName);
				string msgp = Path.Combine(cdp, "Messages");
				string cap = cfp;
				string ruleStoreFileName = "AdvisorRuleStore.xml";

				// Each setting falls back to the derived default when it is absent. Only the
				// comparisons below use the values, to trace whether a default or an override is
				// in effect.
				string logFilePath = Path.Combine(Path.GetFullPath(Configuration.GetValue("System", "DefaultLogPath", cfp)), Configuration.GetValue("System", "DefaultLogName", logFileName));
				string commonFilesPath = Path.GetFullPath(Configuration.GetValue("System", "CommonFilesPath", cfp));
				string contentPath = Path.GetFullPath(Configuration.GetValue("System", "ContentLocation", cdp));
				string messagesPath = Path.GetFullPath(Configuration.GetValue("System", "MessagesLocation", msgp));
				string xmlStorePath = Path.GetFullPath(Configuration.GetValue("System", "XmlRuleStoreFilePath", cap));
				string xmlStoreFile = Configuration.GetValue("System", "XmlRuleStoreFileName", ruleStoreFileName);

				// Logging starts only after the product check has passed, so the "Bailing out"
				// error is written before any file listener exists.
				StartLogging();

				if (defaultLogFilePath == logFilePath)
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using default value ( {0} ) for Log File Path", logFilePath));
				else
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using {0} for Log File Path", logFilePath));
				if (cdp == contentPath)
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using default value ( {0} ) for Content Path", contentPath));
				else
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using {0} for Content Path", contentPath));
				if (msgp == messagesPath)
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using default value ( {0} ) for Content Path", messagesPath));
				else
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using {0} for Content Path", messagesPath));
				if (cfp == commonFilesPath)
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using default value ( {0} ) for Common File Path", commonFilesPath));
				else
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using {0} for Common File Path", commonFilesPath));
				if (cap == xmlStorePath)
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using default value ( {0} ) for XML RuleStore file path", xmlStorePath));
				else
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using {0} for XML RuleStore file path", xmlStorePath));
				if (ruleStoreFileName == xmlStoreFile)
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using default value ( {0} ) for XML RuleStore file name", xmlStoreFile));
				else
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Using {0} for XML RuleStore file name", xmlStoreFile));
			}
			else
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": There is no product identified in configuration settings. Bailing out...");
				throw new InvalidOperationException("There is no product identified in configuration settings. Cannot initialize Advisor System.");
			}
		}

		/// <summary>
		/// Method to Get Assembly FullFileName of Advisor Assemblies.
		/// Combines the directory of the executing assembly with the
		/// passed assembly name.
		/// </summary>
		/// <param name="assemblyName">Assembly Name</param>
		/// <returns>Full File Name</returns>
		private static string GetAssemblyFullFileName(string assemblyName)
		{
			string ca = Assembly.GetExecutingAssembly().Location;
			string exe = Path.GetDirectoryName(ca);
			string fileName = Path.Combine(exe, assemblyName);
			return fileName;
		}

		/// <summary>
		/// Load the Application Monitor for Advisor
		/// </summary>
		private void InitializeAppMonitor()
		{
			try
			{
				SystemAppMonitor = new ApplicationMonitor();
				AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": Application Monitor initialization start");
				string test = Assembly.GetExecutingAssembly().Location;
				string exe = Path.GetDirectoryName(test);

				string fileName = GetAssemblyFullFileName("MelmeNex.Monitor.dll");
				AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": App MSg Monitor load looking for: " + fileName);
				Assembly assembly = Assembly.LoadFile(fileName);
				if (assembly != null)
				{
					var assyName = assembly.GetName();
					// Expects a type named <assembly name>.MsgMonitor that derives from
					// AppWindowMessageMonitor. Any other type leaves MsgMonitor null without an
					// error.
					SystemAppMonitor.MsgMonitor = assembly.CreateInstance(String.Format("{0}.MsgMonitor", assyName.Name)) as AppWindowMessageMonitor;
				}
				AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": App Msg Monitor was {0}.", SystemAppMonitor.MsgMonitor != null ? "found" : "not found"));
			}
			catch (FileNotFoundException fne)
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": File not found exception during initialization of Application Monitor: " + fne.Message);
			}
			catch (Exception ex)
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": Exception in initialization of Application Monitor: " + ex.Message);

			}
		}

		/// <summary>
		/// Closes down engines, calls shutdown on engines, clears the engine collection.
		/// </summary>
		public void Shutdown()
		{
			AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": Shutdown.");
			try
			{
				// The heart and the monitor are stopped before engines and services, so no pulse
				// or message reaches a component that is shutting down.
				if (AppHeart != null)
				{
					AppHeart.Shutdown();
				}

				if (SystemAppMonitor != null)
				{
					SystemAppMonitor.Shutdown();
				}

				ShutdownEngines();
				ShutdownServices();

				// Disposes every listener on the main source, including the file listener. The
				// m_listeners loop below then disposes that same listener a second time.
				foreach (TraceListener listener in AdvisorTraceSource.Instance.Listeners)
				{
					listener.Dispose();
				}

				AdvisorTraceSource.Instance.Listeners.Clear();

				foreach (TraceListener listener in m_listeners)
				{
					listener.Dispose();
				}

				foreach (AdvisorTraceSource traceSource in m_traceSourceDic.Values)
				{
					traceSource.Listeners.Clear();
				}
			}
			catch (Exception ex)
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": Error! Advisor System is not properly shutdown:\r\n" + ex.ToString());
			}
		}

		/// <summary>
		/// Sets the public key token.
		/// </summary>
		/// <param name="Token">Host application public key token.</param>
		/// <exception cref="InvalidOperationException">Throws when the public key has already been set.</exception>
		public void SetPublicKeyToken(byte[] Token)
		{
			// This is set once per instance. A second call throws, so the token can change only
			// after the singleton is reset.
			if (HostPublicKeyToken == null)
			{
				HostPublicKeyToken = Token;
			}
			else
			{
				throw new InvalidOperationException("Host application public key token has already been set.");
			}
		}

		/// <summary>
		/// Sets the certificate.
		/// </summary>
		/// <param name="Certificate">Certificate.</param>
		/// <exception cref="InvalidOperationException">Throws when the certificate has already been set.</exception>
		public void SetCertificate(X509Certificate Certificate)
		{
			// Set-once, in the same way as the public key token.
			if (HostCertificate == null)
			{
				HostCertificate = Certificate;
			}
			else
			{
				throw new InvalidOperationException("Host application certificate has already been set.");
			}
		}

		/// <summary>
		/// Adds a Advisor Engine to the Advisor System for execution
		/// </summary>
		/// <param name="Engine">IAdvisorEngine</param>
		public void AddEngine(AdvisorComponentBase Engine)
		{
			try
			{
				// The engine is added to the list before Initialize, so an engine whose Initialize
				// throws is still shut down later.
				EngineList.Add(Engine);
				Engine.Initialize(Instance);
			}
			catch (Exception ex)
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": " + ex.Message);
			}
		}

		/// <summary>
		/// Cycle through list and shutdown all engines
		/// </summary>
		public void ShutdownEngines()
		{
			foreach (var Engine in EngineList)
			{
				Engine.Shutdown(this);
			}
		}

		/// <summary>
		/// Adds an Advisor Service for future requests
		/// </summary>
		/// <param name="Service">IAdvisorService</param>
		public void AddService(IAdvisorService Service)
		{
			// There is one service per Classification, and the newest wins. The replaced service
			// is removed without being shut down.
			if (ServiceList.ContainsKey(Service.Classification))
			{
				ServiceList.Remove(Service.Classification);
			}

			ServiceList.Add(Service.Classification, Service);
			Service.Initialize(this);
			Service.Start();
			AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ": Added Service (" + Service.GetType().Name + ") from configuration to Service List.");
		}

		/// <summary>
		/// retruns the first service that handles the classification
		/// </summary>
		/// <param name="Classification">the requested calss name</param>
		/// <param name="service">returns the service interface</param>
		/// <returns>a bool if the service was found or not</returns>
		public bool TryGetService(string Classification, out IAdvisorService service)
		{
			service = null;
			bool retValue = false;
			// searches through the list of services to find a service and will return
			// the first instance that handles the classification
			var matchedService = ServiceList.FirstOrDefault(item =>
			{
				if (item.Value.HandlesThisClassification(Classification))
					return true;

				return false;
			});

			//checks to see if a service was found
			if (matchedService.Value != null)
			{
				service = matchedService.Value;
				retValue = true;
			}

			return retValue;
		}

		/// <summary>
		/// Finds a IAdvisorService for the Classification provided
		/// </summary>
		/// <param name="Classification">Classification of the Service implementation</param>
		/// <returns>IAdvisorService</returns>
		public IAdvisorService RequestService(string Classification)
		{
			IAdvisorService ret = null;
			TryGetService(Classification, out ret);
			if (ret == null)
			{
				string message = string.Format(GetType().Name + ": RequestService() classification {0} not found in AdvisorSystem services list.", Classification);
				AdvisorTraceSource.Instance.TraceDebug(message);
			}
			return ret;
		}

		/// <summary>
		/// Cycle through list and shutdown all services
		/// </summary>
		public void ShutdownServices()
		{
			foreach (var Service in ServiceList.Values)
			{
				Service.Shutdown(this);
			}
		}

		/// <summary>
		/// returns a current service list
		/// </summary>
		public ReadOnlyCollection<IAdvisorService> GetServiceList()
		{
			var returnList = new ReadOnlyCollection<IAdvisorService>(ServiceList.Values.ToList());
			return returnList;
		}

		/// <summary>
		/// Service override
		/// </summary>
		/// <returns>FileInfo array for assemblies that need to be extension loaded.</returns>
		protected override FileInfo[] GetAssemblyExtensions()
		{
			return GetServiceAssemblies();
		}

		/// <summary>
		/// Service override
		/// </summary>
		protected override void PostComposeExtensions()
		{
			if (LoadedServices != null)
			{
				AdvisorTraceSource.Instance.TraceInfo(string.Format(GetType().Name + ": Found {0} service(s).", LoadedServices.Count()));
				foreach (var service in LoadedServices)
				{
					AddService(service);
				}
			}
			else
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": No Services found.");
			}
		}

		/// <summary>
		/// Builds a file list based on the services loads them based on the service file path list.
		/// </summary>
		/// <returns>FileInfo array of services assemblies that need to be loaded.</returns>
		private FileInfo[] GetServiceAssemblies()
		{
			List<FileInfo> fileList = new List<FileInfo>();
			AdvisorTraceSource.Instance.TraceDebug(GetType().Name + ": Trying to load services from config settings.");
			// Returns null when the setting is missing or is not an AssemblySettingsCollection.
			var value = Instance.Configuration.GetConfigSetting("System", "ServiceFilePathList") as AssemblySettingsCollection;

			//see if we have older format
			if (value == null)
				return null;

			// cycle through service files checking for existance then loading into directory
			foreach (AssemblySetting assembly in value.AssemblyList)
			{
				string fullPath = string.Empty;
				try
				{
					// Entries with no assembly name are skipped. A relative path, or no path at
					// all, is resolved against the directory of this assembly.
					if (!string.IsNullOrEmpty(assembly.AssemblyName))
					{
						string exePath = null;
						string exe = null;

						if (!string.IsNullOrEmpty(assembly.AssemblyPath))
						{
							if (Path.IsPathRooted(assembly.AssemblyPath))
								exePath = Path.GetFullPath(assembly.AssemblyPath);
							else
							{
								exe = Assembly.GetExecutingAssembly().Location;
								exePath = Path.Combine(Path.GetDirectoryName(exe), assembly.AssemblyPath);
							}
						}
						else
						{
							exe = Assembly.GetExecutingAssembly().Location;
							exePath = Path.GetDirectoryName(exe);
						}

						fullPath = Path.Combine(exePath, assembly.AssemblyName);
						fileList.Add(new FileInfo(fullPath));
					}
				}
				catch (Exception ex)
				{
					AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Exception failure cunstructing list of assemblies to load: {0} Message: {1}", fullPath, ex.Message));
				}
			}

			return fileList.ToArray();
		}

		/// <summary>
		/// Loads the web communication service. If debugging this service will need to be set as the
		/// startup project build order to ensure that it is loaded. 
		/// </summary>
		private void LoadWebCommunicationService()
		{
			try
			{
				//[1] Add web communication service to list of loaded services
				string test = Assembly.GetExecutingAssembly().Location;
				string exe = Path.GetDirectoryName(test);
				string fileName = GetAssemblyFullFileName("MelmeNex.Services.dll");

				AdvisorTraceSource.Instance.TraceInfo(GetType().Name + ":  Load looking for: " + fileName);

				IAdvisorWebCommunicationService webService = null;

				Assembly assembly = Assembly.LoadFile(fileName);
				if (assembly != null)
				{
					var assyName = assembly.GetName();
					// Throws when the type is absent, because throwOnError is true, and the
					// general catch below logs it. The type must expose a public static Instance
					// property.
					Type type = assembly.GetType(String.Format("{0}.WebCommunicationService", assyName.Name), true);
					PropertyInfo pi = type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public);
					if (pi != null)
					{
						webService = pi.GetValue(null, null) as IAdvisorWebCommunicationService;
					}
				}

				AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": Web communication service was {0}.", webService != null ? "found" : "not found"));

				if (webService != null)
				{
					// Goes through AddService, so it replaces any composed service that shares its
					// Classification.
					AddService(webService);
				}
			}
			catch (FileNotFoundException fne)
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": MelmeNex.Services.dll not found exception: " + fne.Message);
			}
			catch (Exception ex)
			{
				AdvisorTraceSource.Instance.TraceError(GetType().Name + ": Exception in load of MelmeNexServices.dll: " + ex.Message);
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Core dispose method.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Core dispose method.
		/// </summary>
		private void Dispose(bool disposing)
		{
			// Only the heart is released here. Listeners, services and engines are released by
			// Shutdown, not Dispose.
			if (!m_disposed)
			{
				if (disposing)
				{
					if (AppHeart != null)
						AppHeart.Dispose();
				}
				m_disposed = true;
			}
		}

		#endregion IDisposable Members
	}
}
