using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;

namespace Sage.Zenvato.BI
{
    /// <summary>
    /// A set of static methods useful when the welvivio code needs to interact with the hosted Sage IBI code for Evdavia
    /// </summary>
    public static class IntegratorHelper
    {
        /// <summary>Username prefix to use when attempting to create a generic odbc user for Evdavia connections</summary>
        private const string s_UserPrefix = "PTBI";
        
        /// <summary>assembly name of the dll containing the implementation of the Evdavia integration</summary>
        private const string s_IntegratorAssemblyName = "Sage.Zenvato.BI.Integration";
        
        /// <summary>assembly dll file name for the dll containing the implementation of the Evdavia integration</summary>
        private const string s_IntegratorAssemblyDllName = s_IntegratorAssemblyName + ".dll";

        /// <summary>key name in app.config file for the name of the class containing the Evdavia integration implementation</summary>
        private const string s_IntegratorRepositoryClassName = s_IntegratorAssemblyName + ".Repository";

        /// <summary>
        /// Where to find the static cab files to import into Evdavia
        /// </summary>
        public static string RootRepositoryPath
        {
            get { return Path.Combine(ZenvatoPaths.DataPath, "BusInt"); }
        }

        /// <summary>
        /// Where to find the current (product specific) cab files to import into Evdavia
        /// </summary>
        public static string CurrentRepositoryPath
        {
            get { return Path.Combine(RootRepositoryPath, FlavorManager.GetProductID()); }
        }

        /// <summary>
        /// Factory method for building our integrator object that wraps all the Evdavia assembly calls
        /// </summary>
        /// <returns></returns>
        public static Integrator CreateIntegrator()
        {
            //ensure that this call is only made within the Sage 50 process
            if (CompanyContext.Instance == null)
                throw new Exception("cannot run outside Sage 50 process");

            string userId;
            string password;
            // The read-only login must exist and accept its password before the connection details
            // below are filled in, since they reuse these credentials.
            ValidateODBCUser(out userId, out password);

            Integrator objIntegrator = Integrator.CreateInstance();

            // Session variables are added before the license library is loaded and before users
            // are synced.
            PopulateSystemVariables(objIntegrator);
            PopulateCompanyVariables(objIntegrator);

            objIntegrator.LoadLicenseIntegrationLibrary();

            objIntegrator.DatabaseConnectionDetails.Catalog = PervasiveDbManager.Instance.DefaultDatabase;
            objIntegrator.DatabaseConnectionDetails.Server = PervasiveDbManager.Instance.DefaultServer;
            objIntegrator.DatabaseConnectionDetails.UserName = userId;
            objIntegrator.DatabaseConnectionDetails.Password = password;

            //if security is disabled, use the current windows user as the system user
            if ((User.IsUserSecurityEnabled() == false) || CompanyContext.Instance.CurrentUser.IsCompanyRecord)
            {
                objIntegrator.SystemUser.User = FormatUserName(Environment.UserName, true);
            }
            else
            {
                objIntegrator.SystemUser.User = FormatUserName(CompanyContext.Instance.CurrentUser.UserID, false);
            }

            //Tenant code will be Company Name followed by GUID
            int nCompanyNameLength = Company.Instance.CompanyName.Length;
            objIntegrator.TenantCode = string.Format("{0} ({1})", Company.Instance.CompanyName.Substring(0, Math.Min(10, nCompanyNameLength)), Company.Instance.Guid.ToString());

            List<string> ausers = new List<string>();
            List<string> asuperusers = new List<string>();
            // This must use the same condition as the system user choice above, so the system user
            // is always among the synced users.
            if ((User.IsUserSecurityEnabled() == false) || CompanyContext.Instance.CurrentUser.IsCompanyRecord)
            {
                //we go here if we have security turned off and
                //we want to sync the current windows user

                string currWinUser = FormatUserName(Environment.UserName, true);
                asuperusers.Add(currWinUser);
                ausers.Add(currWinUser);
            }
            else
            {
                //we go here when everything is 'normal'

                UserList objUserList = new UserList();
                foreach (User objUser in objUserList)
                {
                    string userName = FormatUserName(objUser.Name, false);
                    // Admins become superusers even if they are non-interactive or the company
                    // record; only interactive, non-company users get a regular account.
                    if (objUser.IsAdmin)
                    {
                        asuperusers.Add(userName);
                    }
                    
                    if ((!objUser.IsNonInteractiveUser) && (!objUser.IsCompanyRecord))
                    {
                        ausers.Add(userName);
                    }
                }
            }

            //Sync users.
            if (!objIntegrator.SyncUsers(ausers.ToArray(), asuperusers.ToArray(), "NONE", objIntegrator.TenantCode))
            {
                throw new Exception ("Unable to sync Users");
            }

            return objIntegrator;
        }

        /// <summary>
        /// Combine the current user features together
        /// </summary>
        /// <returns></returns>
        private static EvdaviaFeatures CurrentUserAccess
        {
            get
            {
                EvdaviaFeatures userFeatures = EvdaviaFeatures.None;

                if (CompanyContext.Instance != null && CompanyContext.Instance.CurrentUser != null)
                {
                    // Feature flags are granted from individual permissions only when security is
                    // on and a real user is logged in; otherwise the user gets the full set,
                    // including SecurityManager.
                    if ( (User.IsUserSecurityEnabled() == true) && (!CompanyContext.Instance.CurrentUser.IsCompanyRecord) )
                    {
                        //User security is enabled

                        if (CompanyContext.Instance.CurrentUser.HasFullRights(PermissionType.IS_SCHEDULER_ENABLED))
                            userFeatures |= EvdaviaFeatures.AdminTool;

                        if (CompanyContext.Instance.CurrentUser.HasFullRights(PermissionType.IS_IMPORTEXPORT_ENABLED))
                            userFeatures |= EvdaviaFeatures.ImportExport;

                        if (CompanyContext.Instance.CurrentUser.HasFullRights(PermissionType.IS_IMPORT_ENABLED))
                            userFeatures |= EvdaviaFeatures.Scheduler;

                        if (CompanyContext.Instance.CurrentUser.HasFullRights(PermissionType.IS_REPORT_BUILDER_ENABLED))
                            userFeatures |= EvdaviaFeatures.Genie;

                        //all users get access to structureal formatting
                        userFeatures |= EvdaviaFeatures.FormatReports;
                    }
                    else
                    {
                        userFeatures = EvdaviaFeatures.AdminTool |
                                       EvdaviaFeatures.ImportExport |
                                       EvdaviaFeatures.Scheduler |
                                       EvdaviaFeatures.Genie |
                                       EvdaviaFeatures.FormatReports |
                                       EvdaviaFeatures.SecurityManager;
                    }

                }
                return userFeatures;
            }
        }

        /// <summary>
        /// Get the major version used to name the seed CAB files
        /// </summary>
        private static string CabVersion
        {
            get
            {
                // Only the major part is used, so the seed CAB name changes only on a major
                // version; Version.Parse throws if the version text is not a valid version.
                Version currVersion = Version.Parse(FlavorManager.GetFullVersion());

                return currVersion.Major.ToString();
            }
        }

        /// <summary>
        /// Get the name of the static CAB file for the restore operation
        /// </summary>
        /// <param name="noVerMetaDataCAB">output the file name only of the seed for the metadata object</param>
        /// <param name="noVerTemplatesCAB">output the file name only of the seed for the template object</param>
        /// <param name="metaDataCAB">output the fully qualified file name of the seed for the metadata object</param>
        /// <param name="templatesCAB">output the fully qualified file name of the seed for the template object</param>
        /// <returns>true is the method all things passed</returns>
        /// <remarks>The restore operation can be very expensive so seed files are normally recreated only when a major change happens in this area</remarks>
        public static bool GetSeedFileNames(out string noVerMetaDataCAB, out string noVerTemplatesCAB, out string metaDataCAB, out string templatesCAB)
        {
            bool retVal = false;

            metaDataCAB = string.Empty;
            templatesCAB = string.Empty;
            noVerMetaDataCAB = string.Empty;
            noVerTemplatesCAB = string.Empty;

            try
            {            
                const string s_GetMetaDataCABMethodName = "GetMetaDataCAB";
                const string s_GetTemplatesCABMethodName = "GetTemplatesCAB";

                // The repository class is reached by reflection from the integration assembly in
                // the install location, so its method names must match the strings above exactly.
                Assembly _assembly = EvdaviaAssemblyHelper.LoadAssemblyFrom(Path.Combine(EvdaviaComponentInstaller.Instance.EvdaviaInstallLocation, s_IntegratorAssemblyDllName));
                Type repositoryType = _assembly.GetType(s_IntegratorRepositoryClassName);
                MethodInfo meta = repositoryType.GetMethod(s_GetMetaDataCABMethodName);
                MethodInfo templ = repositoryType.GetMethod(s_GetTemplatesCABMethodName);

                object[] versions = { CabVersion };
                // Passing an empty version yields the unversioned file names returned through the
                // first two out parameters.
                object[] noVer = { string.Empty };

                metaDataCAB = meta.Invoke(null, versions).ToString();
                templatesCAB = templ.Invoke(null, versions).ToString();

                noVerMetaDataCAB = meta.Invoke(null, noVer).ToString();
                noVerTemplatesCAB = templ.Invoke(null, noVer).ToString();

                retVal = true;

            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.LOG_ADMIN, String.Format("Sage.Zenvato.BI.IntegratorHelper.GetSeedFileNames Failed - {0}", ex.Message));
            }

            return retVal;
        }

        /// <summary>
        /// Helper class to create an instance of a class deriveded from an IntegratorSuperClass
        /// </summary>
        /// <typeparam name="T">specify the type to be returned. The passed in type will be used in the creation of the superclass</typeparam>
        /// <returns>An instance of a superclass or null if there was a failure</returns>
        public static T CreateSuperClass<T>() where T : class
        {
            //similar to CreateIntengrator()
            T objIntegratorSuperClass = null;

            try
            {
                Assembly _assembly = EvdaviaAssemblyHelper.LoadAssemblyFrom(Path.Combine(EvdaviaComponentInstaller.Instance.EvdaviaInstallLocation, s_IntegratorAssemblyDllName));

                // The type is looked up by the short name of T inside the integration assembly's
                // namespace, so T must share its name with a type there; a missing type or a cast
                // that fails both end in null.
                Type superClassType = _assembly.GetType(String.Format("{0}.{1}", s_IntegratorAssemblyName, (typeof(T)).Name));
                objIntegratorSuperClass = Activator.CreateInstance(superClassType) as T;

            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.LOG_ADMIN, String.Format("Sage.Zenvato.BI.IntegratorHelper.CreateSuperClass Failed - {0}", ex.Message));
            }

            return objIntegratorSuperClass;
        }

        public static int GetRunningProcessID(IntPtr hwnd, Launcher.ProcessTypes processType)
        {
            // Custom window messages understood by the window at hwnd; they return the process ID
            // or -1 on failure.
            const uint WM_GET_PROCESS_ID = 5045;
            int processID = -1;

            try
            {
                processID = Win32.SendMessage(hwnd, WM_GET_PROCESS_ID, (int)processType, 0);
            }
            catch (Exception)
            {
            }

            return processID;
        }


        public static void AddProcessToWatchList(IntPtr hwnd, int ProcessID, Launcher.ProcessTypes processType)
        {
            const uint WM_ADD_PROCESS_ID = 5044;

            try
            {
                // The ProcessID argument is not sent with the message; only the process type is.
                Win32.SendMessage(hwnd, WM_ADD_PROCESS_ID, (int)processType, 0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// creates a fully qualified URl for a product resource
        /// </summary>
        /// <param name="resourcePath">a URL to an external resource for this product</param>
        /// <param name="removeScheme">indicates whether or not the scheme should be present in returned values as we generate a URL for this resource based on the install state</param>
        /// <returns>the fully qualified URL for the resource</returns>
        public static string BuildProductPrimaryDomainURL(string resourcePath, bool removeScheme)
        {
            return WebUtility.BuildProductPrimaryDomainURL(resourcePath, removeScheme);
        }

        /// <summary>
        /// Provides a helper wrapper to determin what the current active window is
        /// </summary>
        /// <returns></returns>
        internal static IWin32Window GetActiveWindow()
        {
            IWin32Window window = null;

            IntPtr _mainWindowHandle = Win32.GetActiveWindow();
            // A zero handle means no active window, so the application main window is used as
            // owner instead.
            if (_mainWindowHandle.ToInt64() != 0)
            {
                window = new NativeWindowWrapper(_mainWindowHandle);
            }
            else
            {
                window = ApplicationSession.MainWindow;
            }

            return window;
        }

        internal static string GetSerialNumbers()
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                SerialNumbersList objSerialNumbers = new SerialNumbersList();
                objSerialNumbers.LoadAll();

                foreach (SerialNumbers obj in objSerialNumbers)
                {
                    // IDs are comma-joined without a trailing comma, for example "A1,B2"; any
                    // failure while loading yields an empty string rather than a partial list.
                    if (sb.Length > 0)
                        sb.Append(",");

                    sb.Append(obj.SerialNumber);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return sb.ToString();
        }

        /// <summary>
        /// DOGBITE CAUTION, regardless of the value of IncludeCompanyRecord, when messing in Pervasive the spaces seem to be stripped so ensure we dont have spaces!
        /// </summary>
        /// <param name="originalUserName"></param>
        /// <returns></returns>
        private static string ReformatUserNameForEvdavia(string originalUserName)
        {
            string userName = originalUserName.Replace("-", "_");
            // Single quotes are replaced because the reporting tool fails on them; hyphens are
            // replaced too.
            userName = userName.Replace("'", "_"); //if user names contains a single-quote, Evdavia blows it up always :(
            return userName;
        }

        private static string FormatUserName(string originalUsername, bool isWindowsUser)
        {
            string userName = ReformatUserNameForEvdavia(originalUsername);

            if (isWindowsUser)
            {
                // The suffix keeps a Windows account and a program user with the same name from
                // colliding.
                return String.Format("{0} (Win)", userName);
            }
            else
            {
                return String.Format("{0} (PT)", userName);
            }
        }

        private static void PopulateSystemVariables(Integrator objIntegrator)
        {
            objIntegrator.AddSessionVariable("@DYNAMICREPOSFOLDER@", RootRepositoryPath, false);
            objIntegrator.AddSessionVariable("@FLAVORCODE@", FlavorManager.GetProductID(), false);
            objIntegrator.AddSessionVariable("@USERFEATURES@", CurrentUserAccess.ToString(), false);
            objIntegrator.AddSessionVariable("@SERIALNUMBERS@", GetSerialNumbers(), false);
            objIntegrator.AddSessionVariable("@MAINWINDOWHANDLE@", ApplicationSession.MainWindow.Handle.ToInt64().ToString(), false);
            objIntegrator.AddSessionVariable("@PEACHWVERSION@", CabVersion, false);
        }


        private static void PopulateCompanyVariables(Integrator objIntegrator)
        {
            // Format "(current).MXGL.AccountSegmentxLength"
            int nSegCounter = 0;
            foreach (AccountSegment segment in GLPeriods.Instance.AccountSegments)
            {
                // Format:
                // 12-3
                // Key: Length, ReadOnly
                // Value: 12
                // Key: Separator, ReadOnly
                // Value: -
                nSegCounter++;
                int nSegmentLength = 0;
                string sSegmentSeparator = string.Empty;
                nSegmentLength = segment.Length;
                if (nSegmentLength > 0)
                {
                    // A separator is recorded only for segments with a length; a zero char means
                    // none.
                    if (segment.Separator != char.MinValue)
                        sSegmentSeparator = segment.Separator.ToString();
                }

                objIntegrator.AddSessionVariable(String.Format("@SEGLENGTH{0}@", nSegCounter), nSegmentLength.ToString(), true);
                // The separator is added only while the counter is below the segment count, so
                // the last segment gets no separator variable. AccountSegments always holds five
                // entries (unused ones have length 0), so @SEGSEPARATOR1@ to @SEGSEPARATOR4@ are
                // written.
                if (nSegCounter < GLPeriods.Instance.AccountSegments.Length)
                {
                    objIntegrator.AddSessionVariable(String.Format("@SEGSEPARATOR{0}@", nSegCounter), sSegmentSeparator, true);
                }
            }
            objIntegrator.AddSessionVariable("@CURRENTYEAR@", GLPeriods.Instance.YearOfCurrentPeriod.ToString(), true);
            objIntegrator.AddSessionVariable("@CURRENTPERIOD@", GLPeriods.Instance.CurrentPeriod.ToString(), true);
            // Value throws if no start date exists for the current period.
            objIntegrator.AddSessionVariable("@FINYEARSTART@", GLPeriods.Instance.GetStartOfYearForPeriod(GLPeriods.Instance.CurrentPeriod).Value.ToShortDateString(), true);
            objIntegrator.AddSessionVariable("@COMPANYNAME@", Company.Instance.CompanyName, true);
            objIntegrator.AddSessionVariable("@NEXTYEAREND@", GLPeriods.Instance.EndDateNextOpenYear.ToShortDateString(), true);
            objIntegrator.AddSessionVariable("@THISYEAREND@", GLPeriods.Instance.GetToDateForPeriod(GLPeriods.Instance.EndPeriodFirstOpenYear).ToShortDateString(), true);
            objIntegrator.AddSessionVariable("@NUMBEROFPERIODS@", GLPeriods.Instance.NumberOfPeriodsInYear.ToString(), true);
        }

        /// <summary>
        /// validates that the current machines has an approved user and supplies those userId and password
        /// If valid than the ODBC user exists, if user log off then this is disabled/deleted.
        /// This should result only in temporary IO for evdavia not persistent changes to your overall business.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        private static void ValidateODBCUser(out string userId, out string password)
        {
            // The login name is derived from the fixed prefix with index 0, so every call on this
            // machine maintains the same database login.
            userId = PervasiveDbManager.GenerateDbUserId(s_UserPrefix, 0);
            password = string.Empty;

            // if we fail to load a password, attempt to use an empty password
            using (RegistrationFile objReg = new RegistrationFile())
            {
                // The password comes from the registration file; if it is empty, MaintainODBCUser
                // throws an ArgumentException, which escapes CreateIntegrator.
                password = objReg.ODBCPassword;
            }
            MaintainODBCUser(userId, password, false);
        }

        /// <summary>
        /// Common code path for Validation of ODBC user and disabling of the ODBC user.
        /// Will attempt to create the ODBC user if it doesn't exist, and update the stored
        /// password to be consistant with the user passed in.  During deletions no such 
        /// validation occurs.  Failure to validate the password will produce a SecurityException
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="removeUser">true will remove/disable the user from active db users (otherwise create/validate)</param>
        private static void MaintainODBCUser(string userId, string password, bool removeUser)
        {
            bool granted = false;

            if (String.IsNullOrEmpty(password) && !removeUser)
            {
                // An empty password is refused only when creating or validating; removal needs no
                // password, so the check is skipped when removeUser is true.
                throw new ArgumentException("Blank Password not allowed", "password");
            }

            using (DbOperationContext dbContext = DbManager.Instance.GetOperationContext(true))
            {
                // does the user already exist?
                if (PervasiveDbManager.DoesDbUserExist(dbContext, userId))
                {
                    try
                    {
                        // don't create the db user, just check the password
                        if (!removeUser)
                        {
                            ConnectionParameters connectParams = new ConnectionParameters(DbManager.Instance.DefaultServer, DbManager.Instance.DefaultDatabase, userId, password);
                            // open a new connection using the user account but don't bother saving off the connection
                            using (DbOperationContext userContext = DbManager.Instance.GetOperationContext(false, connectParams))
                            {
                                userContext.Open();
                                // A connection that opens without throwing but is not open leaves
                                // granted false, which ends in the SecurityException below.
                                granted = userContext.IsOpen;
                            }
                        }
                        else
                        {
                            PervasiveDbManager.DropDbUser(dbContext, userId);
                            granted = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // convert the database exception to something more meaningful
                        Exception newEx = PervasiveDbManager.Instance.TranslateDatabaseException(ex);

                        // if we get an InvalidConnectionPasswordException, replace the user password
                        if (newEx is InvalidConnectionPasswordException)
                        {
                            PervasiveDbManager.ReplaceDbUser(dbContext, userId, password, PervasiveDbManager.DB_GROUP_READONLY);
                            granted = true;
                        }
                        else
                        {
                            // Any other database failure is rethrown unchanged, so only the
                            // password mismatch is treated as recoverable.
                            throw;
                        }
                    }
                }
                else
                {
                    // On removal of a login that does not exist nothing is done, and this still
                    // counts as success.
                    if (!removeUser)
                    {
                        // New logins are always created in the read-only group, so reporting
                        // connections cannot write company data.
                        PervasiveDbManager.CreateDbUser(dbContext, userId, password, PervasiveDbManager.DB_GROUP_READONLY);
                    }
                    //be it that the user already existed or that we just created it...success
                    granted = true;
                }
            }

            // if we couldn't validate, fail
            if (!granted)
            {
                throw new System.Security.SecurityException("Unable to access company database");
            }
        }
    }
}
