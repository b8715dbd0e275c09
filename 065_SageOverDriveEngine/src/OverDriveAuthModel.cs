/*
 * Keeps the Microsoft Graph sign-in state for the data exchange engine: it loads and saves the
 * connectivity adapter's JSON configuration on background tasks, keeps the serialized token cache
 * inside that configuration, and tracks a token expiration date in the machine registry and a data
 * file. The getters for the configuration and the authentication helper first call RefreshConfig,
 * which may start a reload and then blocks until the running load or save task has finished. A
 * lock-guarded isTaskRunning flag stops a second load or save from starting while one runs. Backup
 * and data sync requests become engine launches on thread-pool tasks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Security;

using Sage.Core;
using Sage.Core.Common.Client.Security.OAuth;
using Sage.Core.Microsoft.Graph.Client;
using Sage.Core.Microsoft.Graph.Entities;
using Sage.Core.Security;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

using Newtonsoft.Json;
using Sage.Collaboration;

namespace Sage.OverDrive.Engine
{
    public class OverDriveAuthModel
    {
        private AuthenticationHelper authHelper;
        private Config currentConfiguration;
        private const string ConnectivityAdapterId = "Sage.Data.Exchange.GraphExcelAPI";
        private const string AppAdapterId = "Sage.Data.Exchange.SyveVik.AppAdapter";
        /// <summary>
        /// Each token save moves the stored expiration date this many days ahead; a save on day 0
        /// stores day 90.
        /// </summary>
        private const int NUMBER_OF_DAYS_TOKEN_VALID = 90;
        /// <summary>
        /// IsTokenExpired counts a token as expired this many days before its stored date.
        /// </summary>
        public const int TOKEN_BUFFER_DAYS = 15;
        private static string TOKEN_EXPIRATION_DATE_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// Shared by all instances; filled on the first read and changed afterwards only by the
        /// setter.
        /// </summary>
        private static DateTime? _TokenExpirationDate = null;
        private static string OVERDRIVE_INSTALL_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), "sage data exchange");
        public static string OVERDRIVE_DATA_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"sage\sage data exchange");
        private static readonly TimeSpan RefreshConfigTimeSpan = new TimeSpan(0, 0, 10); // 10 seconds
        private static readonly string TokenCacheDirectoryPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage"), "AAD");
        private const string OVER_DRIVE_TOKEN_EXPIRATION_DATE_FILE_NAME = "OverDriveTokenExpirationDate.txt";

        /// <summary>
        /// Only the writes to isTaskRunning take this lock; the checks in RunSetupTask and
        /// RunConfigSetTask read the flag without it.
        /// </summary>
        private object thisLock = new object();

        public OverDriveAuthModel()
        {
            isTaskRunning = false;

            // When the data path is not local, nothing loads here; the first read of the
            // configuration or helper starts the load, because CurrentTask is still null.
            if (HasLocalDataPath)
                RunSetupTask();
        }

        public bool IsTokenExpired()
        {
            // Example: with the stored date 10 days away, now plus 15 days lies past it, so the
            // result is true. The getter always yields a value, so a missing date (MinValue) also
            // counts as expired.
            DateTime tokenCheckTime = DateTime.Now.AddDays(TOKEN_BUFFER_DAYS);
            return TokenExpirationDate.HasValue && tokenCheckTime > TokenExpirationDate;
        }

        public static int GetDaysBeforeTokenExpiration()
        {
            // MinValue means no date was stored or the stored text failed to parse.
            if (TokenExpirationDate == DateTime.MinValue)
                return -1;
            if (DateTime.Now >= TokenExpirationDate)
                return 0;
            // TimeSpan.Days truncates, so 2 days and 20 hours left returns 2.
            return TokenExpirationDate.Value.Subtract(DateTime.Now).Days;
        }

        private static DateTime? TokenExpirationDate
        {
            get
            {
                if (!_TokenExpirationDate.HasValue)
                {
                    DateTime retVal = DateTime.MinValue;
                    string tokenExpirationStr = DateTime.MinValue.ToString(TOKEN_EXPIRATION_DATE_FORMAT);
                    // A local data path reads the date from the registry; otherwise it comes from
                    // the data file.
                    if (HasLocalDataPath)
                    {
                        using (MachineUserPreferences arrangementManager = new MachineUserPreferences())
                        {
                            arrangementManager.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);
                            tokenExpirationStr = arrangementManager.GetValue(Preference.OverDrive_Token_Expiration, tokenExpirationStr);
                            // If the text does not parse, TryParse sets retVal to MinValue.
                            DateTime.TryParse(tokenExpirationStr, out retVal);
                        }
                    }
                    else
                    {
                        OverDriveDataFile schedulesFile = new OverDriveDataFile();
                        retVal = schedulesFile.FileContents.TokenExpiration;
                    }

                    // Stored even when it is MinValue, so later reads never touch the registry or
                    // file again.
                    _TokenExpirationDate = retVal;
                }
                return _TokenExpirationDate;
            }
            set
            {
                // When the data path is not local, the setter writes nothing and the cached date
                // keeps its old value.
                if (HasLocalDataPath)
                {
                    string tokenExpiration = value.Value.ToString(TOKEN_EXPIRATION_DATE_FORMAT);
                    using (MachineUserPreferences arrangementManager = new MachineUserPreferences())
                    {
                        arrangementManager.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Write);
                        arrangementManager.SetValue(Preference.OverDrive_Token_Expiration, tokenExpiration);
                    }


                    OverDriveDataFile schedulesFile = new OverDriveDataFile();
                    // The date goes to both the registry and the data file, so either source gives
                    // the same date on the next load.
                    schedulesFile.FileContents.TokenExpiration = value ?? DateTime.MinValue;
                    schedulesFile.SaveContents();
                    _TokenExpirationDate = value;
                }
            }
        }
        private AuthenticationHelper AuthHelper 
        { 
            get 
            {
                // Callers get the helper only after any pending config load or save has finished.
                RefreshConfig();
                return authHelper; 
            }
            set { authHelper = value; } 
        }

        private Config CurrentConfiguration
        {
            get
            {
                RefreshConfig();
                return currentConfiguration;
            }
            set { currentConfiguration = value; }
        }

        private DateTime ConfigLastCheckDate { get; set; }
        private Task CurrentTask { get; set; }

        private bool isTaskRunning { get; set; }

        private void GetCurrentConfig()
        {
            try
            {
                string configAsJSON = EngineLauncher.GetConnectivityAdapterConfigAsJson(ConnectivityAdapterId);
                // Assigned through the property setter, which does not call RefreshConfig, so the
                // load does not wait on itself.
                CurrentConfiguration = JsonConvert.DeserializeObject<Sage.Core.Microsoft.Graph.Entities.Config>(configAsJSON);
                SetAuthenticationHelper();
                // Initialized reports whether the last load succeeded; on failure the previous
                // configuration and helper stay in place.
                Initialized = true;
            } 
            catch (Exception ex) 
            { // Not initialized
                Initialized = false;
                WriteLogError(ex.Message);
            }
             
        }

        private void SetConfig()
        {
            try
            {
                // The field is read rather than the property, since the property getter would wait
                // on CurrentTask, the task this code runs in.
                string configAsJSON = JsonConvert.SerializeObject(currentConfiguration, Formatting.Indented);
                EngineLauncher.SetConnectivityAdapterConfigAsJson(ConnectivityAdapterId, configAsJSON);
                SetAuthenticationHelper();
            }
            catch (Exception ex)
            { WriteLogError(ex.Message); } 
        }

        private void SetAuthenticationHelper()
        {
            // A new helper is built after every load and save, so it always uses the Graph
            // settings of the latest configuration.
            AuthHelper = new AuthenticationHelper(GraphConfig.GraphApiUri, GraphConfig.AzureAdUri,
            GraphConfig.ClientId, new Uri(GraphConfig.ClientIdRedirectUri));
        }
        
        private void RunSetupTask()
        {         
            if (!isTaskRunning)
            {
                lock (thisLock)
                {
                    isTaskRunning = true;
                }
               
                CurrentTask = RunGetConfigTaskAsync();
            }
        }

        private void RunConfigSetTask(string token)
        {
            if (!isTaskRunning)
            {
                lock (thisLock)
                {
                    isTaskRunning = true;
                }

                // The token and the new 90-day expiration are set on the calling thread before the
                // background save begins.
                currentConfiguration.TokenCache = token;
                TokenExpirationDate = DateTime.Now.AddDays(NUMBER_OF_DAYS_TOKEN_VALID);
                CurrentTask = RunSetConfigTaskAsync();
            }
            else
            {
               // When a task is already running, the token is only logged as skipped and is not
               // saved.
               WriteLogError(CurrentTask.Id.ToString() + " is already running.");
            }
        }

        private void RefreshConfig()
        {
            // Reloads at most once every 10 seconds when the data path is local, and loads once
            // when no config task has been started yet.
            if (CurrentTask == null || (((DateTime.Now - ConfigLastCheckDate) > RefreshConfigTimeSpan) && HasLocalDataPath))
            {
                RunSetupTask();
            }

            // Blocks the calling thread until the current config load or save has finished, so
            // readers never see a half-written configuration.
            if (CurrentTask != null)
                Task.WaitAll(CurrentTask);
        }

        private async Task RunGetConfigTaskAsync()
        {
            await Task.Run(() =>
            {
                GetCurrentConfig();
                // Stamped before the flag clears, so the next RefreshConfig measures its 10
                // seconds from the end of this load.
                ConfigLastCheckDate = DateTime.Now;

                lock (thisLock)
                {
                    isTaskRunning = false;
                }
            }).ConfigureAwait(false);
        }

        private async Task RunSetConfigTaskAsync()
        {
            await Task.Run(() =>
            {
                SetConfig();

                lock (thisLock)
                {
                    isTaskRunning = false;
                }

                ConfigLastCheckDate = DateTime.Now;          
            }).ConfigureAwait(false);
        }

        private void Backup(string dataSetId, string dataPath)
        {
            EngineLauncher engineLauncher = new EngineLauncher(EngineType.TargetEngine, EngineOperation.GetData, AppAdapterId);
            engineLauncher.Arguments.ConnectivityAdapter = ConnectivityAdapterId;
            // The dataset identifier combines the dataset id and its data path.
            engineLauncher.Arguments.Dataset = OverDriveEngine.GetDataSourceIdentifier(dataSetId, dataPath);

            engineLauncher.Launch(true);
        }

        private void DataSync(string dataSetId, string dataPath, EngineOperation engineOp)
        {
            EngineLauncher engineLauncher = new EngineLauncher(EngineType.SourceEngine, engineOp, AppAdapterId);
            engineLauncher.Arguments.ConnectivityAdapter = ConnectivityAdapterId;
            engineLauncher.Arguments.Dataset = OverDriveEngine.GetDataSourceIdentifier(dataSetId, dataPath);
            // Unlike Backup, this runs the source engine with the caller's operation and turns off
            // the monitored child.
            engineLauncher.Arguments.RunMonitoredChild = false;
            engineLauncher.Launch(true);
        }

        public async Task Authenticate(bool promptBehaviorAlways = false, bool isSageDriveInuse = false)
        {

            try
            {
                // The AuthHelper getter waits for any pending config task first;
                // promptBehaviorAlways is passed through to the token request.
                await AuthHelper.GetTokenForUser(promptBehaviorAlways);
                if (isSageDriveInuse)
                {
                    // Only when the caller says the drive is in use does it report the user as
                    // logged in.
                    CollaborationUtil.Instance.IsUserLoggedIn(true, null);
                }
                // Persists the refreshed cache and pushes the expiration date 90 days ahead.
                RetrieveAndSetTokenCache();
            }
            catch (Exception ex)
            { 
                WriteLogError(ex.Message);
                // Errors are logged and then rethrown to the caller.
                throw ex;
            }
        }

        private void RetrieveAndSetTokenCache()
        {
            // The secure token cache is turned into plain text because the configuration stores
            // TokenCache as a string.
            SecureString token = AuthHelper.GetTokenCache();
            RunConfigSetTask(SecureStringHelper.convertToUnSecureString(token));
        }

        public string GetCurrentToken()
        {
            // Returns the cache text from the configuration after any pending load or save has
            // completed.
            return CurrentConfiguration.TokenCache;
        }

        public bool HasTokenCache()
        {
            bool tokenCacheFolderExists = Directory.Exists(TokenCacheDirectoryPath);

            if (tokenCacheFolderExists)
            {
                // Any file or subfolder in the AAD folder under the user's roaming application
                // data counts as a cache.
                return Directory.EnumerateFileSystemEntries(TokenCacheDirectoryPath).Any();
            }

            return false;
        }

        public async Task<string> GetCurrentUser()
        {
            // Returns empty without calling Graph when the configuration is not the latest version
            // or the token is within its buffer days of expiry.
            if (!OverDriveConfiguration.IsLatestVersion || IsTokenExpired())
                return string.Empty;

            string result;
            try
            {
                // false is passed to request the user's result, unlike Authenticate, whose flag
                // the caller sets.
                SecureString authResult = await AuthHelper.GetAuthenticationResultForUser(false);
                AuthenticationResult authResultObj = JsonConvert.DeserializeObject<AuthenticationResult>(SecureStringHelper.convertToUnSecureString(authResult));

                // Each successful lookup also saves the cache and renews the 90-day expiration
                // date.
                RetrieveAndSetTokenCache();

                result = authResultObj.UserInfo.DisplayableId;
            }
            catch (Exception ex)
            {
                WriteLogError(ex.Message);
                // Any failure, including deserialization, gives an empty user name rather than an
                // exception.
                result = string.Empty;
            }

            return result;
        }

        public void ClearToken()
        {
            AuthHelper.ClearTokenCache();
            // With a local data path, the date becomes now, so IsTokenExpired returns true and
            // GetDaysBeforeTokenExpiration returns 0 afterwards.
            TokenExpirationDate = DateTime.Now;
        }

        public static bool IsInstalled
        {
            get
            {
                if (Directory.Exists(OVERDRIVE_INSTALL_PATH))
                    return true;

                return false;
            }
        }

        public static bool HasLocalDataPath
        {
            get
            {
                // Only a data path whose type is Local counts; this decides where the expiration
                // date is stored and whether the config reloads every 10 seconds.
                return (ZenvatoPaths.GetPathType(ZenvatoPaths.DataPath) == ZenvatoPaths.PathType.Local);
            }
        }

        /// <summary>
        /// Set by each config load: true after success, false after an exception.
        /// </summary>
        public bool Initialized { get; set; }

        public async Task RunBackupTaskAsync(string dataSetId, string dataPath)
        {
            // The engine launch runs on a thread-pool thread, so the caller's thread is not held
            // by it.
            await Task.Run(() =>
            {
                Backup(dataSetId, dataPath);               
            }).ConfigureAwait(false);
        }

        public async Task RunDataSyncTaskAsync(string dataSetId, string dataPath, EngineOperation engineOp = EngineOperation.GetData)
        {
            await Task.Run(() =>
            {
                DataSync(dataSetId, dataPath, engineOp);
            }).ConfigureAwait(false);
        }

        public static void WriteLogError(string text)
        {
            // Every error in this class is written under the OverDrive log category.
            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.OverDrive, text);
        }
    }
}
