using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;

using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using MelmeNex.Old;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes.PropertyEnums;
using IsoStorage = Sage.Zenvato.Common.IsoStorage;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// Zenvato rule marker.
    /// </summary>
    public class IpaZenvatoRule : IIpaHostProductRules
    {
        /// <summary>
        /// The WindowListFilename registry key.
        /// </summary>
        protected const string _STR_WINDOWLIST = "PTEventHandlerWindowList";

        /// <summary>
        /// The location for the LGClosed.html and its images.
        /// </summary>
        protected const string _STR_MESSAGELOCATION = "PTEventHandlerMessageLocation";

        /// <summary>
        /// The Startup Button Image Subpathname. This assumes there is one in the same location
        /// for both Windows instances.
        /// </summary>
        protected const string _STR_BUTTON_IMAGE_SUBPATH = "PTResources\\LSClosed.html";

        /// <summary>
        /// The Startup Message Top Border Image Subpathname. This assumes there is one in the same location
        /// for both Windows instances.
        /// </summary>
        protected const string _STR_TOP_BORDER_IMAGE_SUBPATH = "PTResources\\TopBorder.htm";

        /// <summary>
        /// The Startup Message Top Border Image Subpathname. This assumes there is one in the same location
        /// for both Windows instances.
        /// </summary>
        protected const string _STR_BOTTOM_BORDER_IMAGE_SUBPATH = "PTResources\\BottomBorder.htm";

        /// <summary>
        /// Number of pixels height of the title bar segment of the window of message and button.
        /// </summary>
        private const int TOP_AND_BOTTOM_BORDER_HEIGH = 11;

        /// <summary>
        /// Button window width is the same for all platforms.
        /// </summary>
        private const int _BUTTONWINDOW_WIDTH = 22;

        /// <summary>
        /// Desktop message width (300 pixels).
        /// </summary>
        private const int _MESSAGE_WIDTH = 300;

        /// <summary>
        /// Lower thresholds when the screen resolution is below 1024. (Similarly, smaller screens have higher thresholds.)
        /// </summary>
        private const int MIN_HR_SCREEN_RESOLUTION_WIDTH = 1024;

        /// <summary>
        /// Lower thresholds when the screen resolution is below 1024. (Similarly, smaller screens have higher thresholds.)
        /// </summary>
        private const int _LOW_RES_MESSAGE_WIDTH = 210;

        /// <summary>
        /// Used for different image paths for Desktop and Tablet.
        /// </summary>
        internal static WindowInfoDataS WindowInfoS { get; private set; }

        /// <summary>
        /// External message width is fixed.
        /// </summary>
        internal int MessageWidth
        {
            get { return _MESSAGE_WIDTH; }
        }

        internal int LowResolutionMessageWidth
        {
            get { return _LOW_RES_MESSAGE_WIDTH; }
        }

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public IpaZenvatoRule()
        {
        }

        #endregion

        #region Advisor Active Persistence (Windows Start as Button or Message)

        /// <summary>
        /// Returns whether or not the specified top window starts as a button in Advisor.
        /// </summary>
        /// <returns>
        /// True, if the top window starts as a button (i.e. the message is not displayed initially but instead only the button
        /// to show the message is shown); otherwise, false.
        /// </returns>
        public bool GetWindowStartsAsButtonSetting(string windowIdentifier)
        {
            // See if persistent settings are loaded
            if (IsoStorage.LearningGuideSettings.Instance.Loaded)
            {
                // See if setting exists
                if (IsoStorage.LearningGuideSettings.Instance.ContainsKey(windowIdentifier))
                {
                    // The stored value is used only when the settings are loaded and hold an entry
                    // for this window.
                    return IsoStorage.LearningGuideSettings.Instance[windowIdentifier].ShowAsButtonAtStart;
                }
            }
            return false; // start as a message (default setting)
        }

        /// <summary>
        /// Sets whether or not the specified top window starts as a button in Advisor.
        /// </summary>
        public void SetWindowStartsAsButtonSetting(string windowIdentifier, bool startAsButton)
        {
            // Writes are dropped while the settings are not loaded. That includes any time after
            // SaveUsageDataAll resets Loaded, so such changes are never persisted.
            if (IsoStorage.LearningGuideSettings.Instance.Loaded)
            {
                IsoStorage.LearningGuideWindowSetting setting = new IsoStorage.LearningGuideWindowSetting();
                setting.WindowIdentifier = windowIdentifier;
                setting.ShowAsButtonAtStart = startAsButton;
                // This replaces any existing entry for the same identifier.
                IsoStorage.LearningGuideSettings.Instance[windowIdentifier] = setting;
            }
        }

        #endregion

        #region IIpaHostProductRules Members

        /// <summary>
        /// Returns whether or not the specified top window has a rule associated with it.  If not false
        /// is returned and the In Product Advisor will not trigger the rule state change.
        /// </summary>
        /// <param name="windowIdentifier">This is a string value that is generated from the Top Window
        /// Identification number and the Top Window Instance (i.e number of times that top window should have
        /// been opened).</param> 
        /// <returns>false if no rule exists for the passed in windowIdentifier (the string combination
        /// of topWindowIdentification and topWindowInstance),
        /// true otherwise.</returns>
        public bool RuleExistsForInProductAdvisor(string windowIdentifier)
        {
            // WindowInfoS is null until Initialize has run, so Initialize must be called first.
            // This returns false when the window list did not load.
            return (WindowInfoS.WindowListLookupAvailable &&
                WindowInfoS.WindowListLookup.ContainsKey(windowIdentifier));
        }

        /// <summary>
        /// Get the full page name for the startup button.
        /// </summary>
        /// <param name="imgPath"></param>  
        /// <param name="width"></param>  
        public void GetIpaStartupButtonImgPath(out string imgPath, out int width)
        {
            imgPath = StartupButtonImgPath();
            width = _BUTTONWINDOW_WIDTH;
        }

        /// <summary>
        /// Get the message background image, width, and scale height.
        /// It is specifically called when IPA does not find the appropriate message in WindowInfoS.
        /// </summary>
        public void GetIpaStartupMessageImgPath(out string imgPath,
                    out int width, out string topBorderPath, out int topBorderHeight, out string bottomBorderPath, out int bottomBorderHeight,
                    out int lowScreenResolutionThreshold, out int lowResolutionWidth, 
                        out string lowResTopBorderPath, out string lowResbottomBorderPath)
        {
            // This fallback has no message image. Its low-resolution threshold and width are zero
            // and its low-resolution paths are empty, unlike GetMessagePathname, which sets 1024
            // and 210.
            imgPath = string.Empty;
            width = MessageWidth;
            topBorderPath = TopBorderImgPath();
            topBorderHeight = TOP_AND_BOTTOM_BORDER_HEIGH;
            bottomBorderPath = BottomBorderImgPath();
            bottomBorderHeight = TOP_AND_BOTTOM_BORDER_HEIGH;
            lowScreenResolutionThreshold = 0;
            lowResolutionWidth = 0;
            lowResTopBorderPath = string.Empty;
            lowResbottomBorderPath = string.Empty;
        }

        /// <summary>
        /// After see that version is 13, this method becomes more funcitoning.
        /// </summary>
        /// <param name="topWindowIdentifier">This is a string value that is generated from the Top Window
        /// Identification number and the Top Window Instance (i.e number of times that top window should have
        /// been opened).</param> 
        /// <param name="windowElement"></param>
        /// <param name="messagePathname"></param>
        /// <param name="width"></param>
        /// <param name="topBorderPath"></param>
        /// <param name="topBorderHeight"></param>
        /// <param name="bottomBorderPath"></param>
        /// <param name="bottomBorderHeight"></param>
        /// <param name="lowScreenResolutionThreshold"></param>
        /// <param name="lowResolutionWidth"></param>
        /// <param name="lowResTopBorderPath"></param>
        /// <param name="lowResbottomBorderPath"></param>
        public void GetMessagePathname(string topWindowIdentifier, IFieldWindowIdentification windowElement,
    out string messagePathname, out int width, out string topBorderPath,
    out int topBorderHeight, out string bottomBorderPath, out int bottomBorderHeight,
    out int lowScreenResolutionThreshold, out int lowResolutionWidth,
        out string lowResTopBorderPath, out string lowResbottomBorderPath)
        {
            // Out parameters must be assigned on every path. These empty and zero values are what
            // the caller gets when no message matches.
            messagePathname = string.Empty;
            width = 0;
            topBorderPath = string.Empty;
            topBorderHeight = 0;
            bottomBorderPath = string.Empty;
            bottomBorderHeight = 0;
            lowScreenResolutionThreshold = 0;
            lowResolutionWidth = 0;
            lowResTopBorderPath = string.Empty;
            lowResbottomBorderPath = string.Empty;

            // The lookup uses the flavor with any education suffix removed (see
            // GetProductFlavorToUse), so education installs match the base flavor's entries.
            WindowInfoDataS.FieldMessage fm = WindowInfoS.GetFieldMessageRelationship(
                    topWindowIdentifier,
                     windowElement.TopWindowIdentification,
                     windowElement.WindowIdentifier,  // Sometimes Top Window, so then same as Top Window identifier. Other times, it is Field window here.
                     string.Empty, GetProductFlavorToUse());

            // With no matching relationship, every output keeps the empty or zero default set
            // above.
            if (fm != null)
            {
                // GetRegistryInfoFromHKLM returns null when the key exists but the value is
                // absent, and Path.Combine throws on a null argument.
                string messageLocation = GetRegistryInfoFromHKLM(_STR_MESSAGELOCATION);
                messagePathname = Path.Combine(messageLocation, fm.MessagePathfname);
                width = MessageWidth;
                lowResolutionWidth = LowResolutionMessageWidth;
                // The message is 300 pixels wide, or 210 when the screen is narrower than 1024.
                // For example, an 800-pixel-wide screen gets 210.
                lowScreenResolutionThreshold = MIN_HR_SCREEN_RESOLUTION_WIDTH;
                topBorderPath = TopBorderImgPath();
                topBorderHeight = TOP_AND_BOTTOM_BORDER_HEIGH;
                bottomBorderPath = BottomBorderImgPath();
                bottomBorderHeight = TOP_AND_BOTTOM_BORDER_HEIGH;
            }
        }

        /// <summary>
        /// Method called after the InPorductAdvisor Form is created.  Useful to override since we may
        /// want to perform informational changes in the InPorductAdvisor form.
        /// </summary>
        public void InProductAdvisorCreated()
        {
        }

        /// <summary>
        /// Called when InProductAdvisor is closing.
        /// </summary>
        public void InProductAdvisorClose()
        {
        }
        #endregion

        #region IpaZenvatoRule Public Methods

        //*********************************************************************
        /// <summary>
        /// Initializes the Zenvato entities for this InProductAdvisor instance to interact with.
        /// </summary>
        public static bool Initialize()
        {
            // Only the first call can return true. A later call returns false even when the list
            // has already loaded.
            bool initializationSucceeded = false;
            if (WindowInfoS == null) // Adding this with Trial Balance crash. We erracticaly get back-to-back calls to Initialize while InProducAdvisor is in the middle of its own Form_Loaded cycle.
            {
                string windowListFileName = GetWindowListFilenamePath();
                // WindowInfoS is assigned before LoadFromFile, so a re-entrant call sees it as
                // non-null and does not load again. An empty path leaves an empty instance whose
                // lookup is unavailable.
                WindowInfoS = new WindowInfoDataS();

                if (!string.IsNullOrEmpty(windowListFileName))
                {
                    WindowInfoS.LoadFromFile(windowListFileName);
                    if (WindowInfoS.WindowListLookupAvailable)
                    {
                        initializationSucceeded = true;
                    }
                }
            }
            return initializationSucceeded;
        }

        #endregion

        #region IpaZenvatoRule Local Methods

        /// <summary>
        /// Get the WindowList full pathname from Registry (called on startup)
        /// </summary>
        /// <returns>Filename path.</returns>
        public static string GetWindowListFilenamePath()
        {
            return GetRegistryInfoFromHKLM(_STR_WINDOWLIST);
        }

        /// <summary>
        /// Gets the full path of the startup button.
        /// </summary>
        /// <returns>Combination of startup/button folder and Button image file basename.</returns>
        public static string StartupButtonImgPath()
        {
            // The button and both border images all resolve against the same message location
            // value.
            return Path.Combine(GetRegistryInfoFromHKLM(_STR_MESSAGELOCATION), _STR_BUTTON_IMAGE_SUBPATH);
        }

        /// <summary>
        /// Called on startup.
        /// </summary>
        /// <returns>Combination of image folder and image file basename.</returns>
        public static string TopBorderImgPath()
        {
            return Path.Combine(GetRegistryInfoFromHKLM(_STR_MESSAGELOCATION), _STR_TOP_BORDER_IMAGE_SUBPATH);
        }

        /// <summary>
        /// Called on startup.
        /// </summary>
        /// <returns>Combination of image folder and image file basename.</returns>
        public static string BottomBorderImgPath()
        {
            return Path.Combine(GetRegistryInfoFromHKLM(_STR_MESSAGELOCATION), _STR_BOTTOM_BORDER_IMAGE_SUBPATH);
        }

        /// <summary>
        /// Checks registryKeyValueName HKLM location and gets the path from there. 
        /// This is done after HKCU is checked only
        /// </summary>
        /// <param name="registryKeyValueName">The Registry property value of the relevant setting.</param>
        /// <returns>The string registry value which is relevant to the caller.</returns>
        public static string GetRegistryInfoFromHKLM(string registryKeyValueName)
        {
            string registryKeyValue = string.Empty;
            try
            {
                string keyPath = GetRegKey();
                using(RegistryKey rk = Registry.LocalMachine.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (rk != null)
                    {
                        // A missing value comes back as null. A value that is not a string throws
                        // on the cast, is caught, and leaves the empty default.
                        registryKeyValue = (string)rk.GetValue(registryKeyValueName);
                    }
                }
            }
            catch (ApplicationException)
            {
            }
            catch (Exception)
            {
            }
            return registryKeyValue;
        }

        /// <summary>
        /// Get the appropriate registry key.
        /// </summary>
        public static string GetRegKey()
        {
            // For version ID {id} the key is SOFTWARE\Zenvato\Version\{id}\Learning Systems, so
            // each version reads its own settings.
            return @"SOFTWARE\Zenvato\Version\" + FlavorManager.GetVersionID() + @"\Learning Systems";
        }

        /// <summary>
        /// Gets the appropriate product flavor to use
        /// </summary>
        /// <returns></returns>
        public static string GetProductFlavorToUse()
        {
            // This could contain "EDU" if this is an education install.
            string productFlavor = FlavorManager.GetFlavorShortName();

            // Education installs use the base flavor's short name, so window list lookups match
            // the base flavor's entries.
            if (FlavorManager.IsEducationFlavor(productFlavor))
            {
                // We need to exclude the EDU portion.
                productFlavor = FlavorManager.EducationFlavorBaseShortName;
            }

            return productFlavor;
        }
        #endregion

        #region Thread Stuff

        private static Thread s_loadUsageThread = null;
        private static object s_loadUsageThreadLock = new object();

        /// <summary>
        /// This is run on Zenvato Main Form start. It kicks off usage data load thread.
        /// </summary>
        /// <param name="_ourPTSpecific"></param>
        /// <param name="ruleEngine"></param>
        public static void StartLoadUsageDataThread(IpaZenvatoRule _ourPTSpecific, RuleEngine ruleEngine)
        {
            try
            {
                Thread loadUsageThread = new Thread(LoadUsageDataThreadProc);
                // The thread runs one step below the current thread's priority.
                // We do not hurry regarding the thread execution (initializing ODBC connections and use of records are not needed during startup.
                loadUsageThread.Priority = ControlThreadPriority(Thread.CurrentThread.Priority);

                // LoadUsageDataThreadProc reads index 0 as the rule and index 1 as the RuleEngine,
                // so this order must be kept.
                List<object> paramList = new List<object> () { _ourPTSpecific, ruleEngine };
                loadUsageThread.Start(paramList);
                // The thread is published only after Start. If it finishes first, its finally
                // clears the field and this stores a finished thread. SaveUsageDataAll checks
                // IsAlive, so that case falls through to a normal save.
                lock (s_loadUsageThreadLock)
                {
                    s_loadUsageThread = loadUsageThread;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// If s_loadUsageThread is alive, tells it to stop and waits synchronously until it ends.
        /// If not, saves the usage data.
        /// </summary>
        /// <param name="_ourPTSpecific"></param>
        public static void SaveUsageDataAll(IpaZenvatoRule _ourPTSpecific, RuleStore ruleStore)
        {
            try
            {
                Thread loadUsageThread = null;
                // The reference is copied under the lock because the worker's finally block may
                // clear the field at any moment.
                lock (s_loadUsageThreadLock)
                {

                    loadUsageThread = s_loadUsageThread;
                }

                if ((loadUsageThread != null) && (loadUsageThread.IsAlive))
                {
                    // tell the thread to stop and wait for it. 
                    // it would be a race condition if we kept it alive because it is going to keep loading until it loads all, which we do not have time to wait.
                    Rule.s_abortLoad = true;
                    // The worker checks s_abortLoad only after the DB load returns, so Join waits
                    // for that load to complete.
                    loadUsageThread.Join();
                    // The worker's finally block also clears the flag. Clearing it here as well
                    // leaves it false for any later load.
                    Rule.s_abortLoad = false;
                    // When the load had to be stopped, nothing is saved and Loaded is left
                    // unchanged.
                    return;
                }
                else // no race condition
                {
                    SaveLearningGuideUsageSettings(_ourPTSpecific);
                    SaveAdvisorUsagesToDB(ruleStore);
                }
            }
            catch (Exception)
            {
            }
            // This is reached after a save or a caught exception. Later Set calls are then
            // ignored, and the next load re-reads storage.
            IsoStorage.LearningGuideSettings.Instance.Loaded = false;
        }

        /// <summary>
        /// Thread procedure
        /// </summary>
        /// <param name="param"></param>
        private static void LoadUsageDataThreadProc(object param)
        {
            try
            {
                
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Event, "Started loading usage data ...");
                // param must be the two-item list built by StartLoadUsageDataThread. Anything else
                // throws a NullReferenceException, which is caught below.
                List<object> paramList = param as List<object>;

                IpaZenvatoRule _ourPTSpecific = paramList[0] as IpaZenvatoRule;

                // Load Advisor usage data from DB...
                RuleSource.LoadAdvisorUsageSettingsFromDB(paramList[1] as RuleEngine);
                // The Learning Guide settings below are loaded whether or not the Advisor load was
                // aborted.
                if (!Rule.s_abortLoad)
                {
                    // Notify InProductAdvisor that the usage data was loaded and ready to use
                    InProductAdvisor.Instance.SavedMessageNotifier.NotifyThatUsageDataHasBeenLoaded();
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Event, "Finished loading Advisor usage data ...");
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Event,
                            "Advisor usage data load was aborted ...");
                }

                // Student/FCT/CPA Accountant Learning Guide usage data...
                LoadLearningGuideUsageSettings(_ourPTSpecific);
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Event, "Finished loading LG data ...");
            }
            catch (Exception rex)
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Caught unexpected exception in the thread loading UsageData: \n" + rex.ToString());
            }
            finally
            {
                // Clearing both the flag and the published thread lets a later SaveUsageDataAll
                // save directly instead of joining.
                Rule.s_abortLoad = false;
                lock (s_loadUsageThreadLock)
                {
                    s_loadUsageThread = null;
                }
            }
        }

        /// <summary>
        /// Sets the priority for the thread used to load usage data.
        /// </summary>
        /// <param name="priority">The priority of the LearningGuide invocation thread.</param>
        /// <returns>An appropriate ThreadPriority for loading usage data.</returns>
        private static ThreadPriority ControlThreadPriority(ThreadPriority priority)
        {
            // The result is one step below the caller's priority, bottoming out at Lowest. For
            // example, Normal gives BelowNormal and Lowest stays Lowest. Any unlisted value also
            // gives Lowest.
            ThreadPriority desiredThreadPriority = ThreadPriority.Lowest;
            switch (priority)
            {
                case ThreadPriority.Highest:
                    desiredThreadPriority = ThreadPriority.AboveNormal;
                    break;
                case ThreadPriority.AboveNormal:
                    desiredThreadPriority = ThreadPriority.Normal;
                    break;
                case ThreadPriority.Normal:
                    desiredThreadPriority = ThreadPriority.BelowNormal;
                    break;
                case ThreadPriority.BelowNormal:
                    desiredThreadPriority = ThreadPriority.Lowest;
                    break;
                case ThreadPriority.Lowest:
                    desiredThreadPriority = ThreadPriority.Lowest;
                    break;
            }
            return desiredThreadPriority;
        }
        #endregion

        #region Advisor persisted option settings

        /// <summary>
        /// Loads the Learning Guide usage settings from file (only applicable to persisting usage for Student, FCT, CPA)
        /// </summary>
        public static bool LoadLearningGuideUsageSettings(IpaZenvatoRule _ourPTSpecific)
        {
            bool success = false;
            // Load persistent settings if not loaded yet.
            if (!IsoStorage.LearningGuideSettings.Instance.Loaded)
            {
                // Loading happens once until Loaded is reset. The method returns false both when
                // the settings were already loaded and when the load yields no entries.
                IsoStorage.LearningGuideSettings.Instance.Load();
                if (IsoStorage.LearningGuideSettings.Instance.Count == 0)
                {
                    success = false;
                }
                else
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Save the Learning Guide usage settings from file (only applicable to persisting usage for Student, FCT, CPA)
        /// </summary>
        public static bool SaveLearningGuideUsageSettings(IpaZenvatoRule _ourPTSpecific)
        {
            bool success = false;

            // If settings are loaded, save them
            if (IsoStorage.LearningGuideSettings.Instance.Loaded)
            {
                // Nothing is written unless the settings were loaded first, so an unloaded store
                // cannot overwrite saved settings.
                IsoStorage.LearningGuideSettings.Instance.Save();
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Saves Advisor usage data from in-memory rules to DB for the current company and current person (rather than a specific company).
        /// </summary>
        /// <param name="ruleStore"></param>
        public static void SaveAdvisorUsagesToDB(RuleStore ruleStore)
        {
            if (ruleStore == null) // no saves if the learning system failed
            {
                // With no store or no rules, GetUsageDataAndClear is never called and the
                // in-memory usage is left untouched.
                return;
            }

            // The learning system failed. 
            // OR it initialized but we have no rules?
            if (ruleStore.Rules.Count == 0) // no saves if the learning system failed
            {
                return;
            }


            List<UsageRecord> usageRecords = ruleStore.GetUsageDataAndClear();

            // With no records, the user's existing DB rows are kept as they are.
            if (usageRecords.Count > 0)
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Event, "Advisor usage data in DB was emptied.");

                // All of the current user's rows are deleted before inserting, so the DB holds a
                // full replacement set rather than increments.
                AdviceUserData.DeleteUserData(CompanyContext.Instance.CurrentUser.Guid);

                // This check only writes to the error log. Its exceptions are swallowed and cannot
                // stop the save.
                VerifyAdvisorUsageCountAfterDeletion(); // to debug possible delete errors

                // Save since there are still records
                AdviceUserDataList usageData = new AdviceUserDataList();
                foreach (UsageRecord record in usageRecords)
                {
                    AdviceUserData usageEntity = new AdviceUserData();
                    usageEntity.UserGuid = CompanyContext.Instance.CurrentUser.Guid;
                    usageEntity.RuleGuid = record.RuleGuid;
                    usageEntity.ExpressionGuid = record.ExpressionGuid;
                    // The value is stored as its ToString text.
                    usageEntity.Value = record.Value.ToString();
                    usageEntity.Count = record.Count;
                    usageEntity.Timestamp = record.Timestamp;

                    usageData.Add(usageEntity);
                }
                usageData.Save();
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Event,
                    string.Format("{0} usage records were saved to DB.", usageRecords.Count));
            }
        }


        /// <summary>
        /// Just testing to see if deletion issue still happens after rules are modified.
        /// </summary>
        private static void VerifyAdvisorUsageCountAfterDeletion()
        {
            try
            {
                int count = AdvisorUsageCountFoCurrentUser;

                // Any nonzero count right after the delete is logged. The entry has the form
                // "AdvisorDeleteUsageError: |time|company|user|count|Usage count is not 0 after
                // delete".
                if (count != 0)
                {
                    StringBuilder errorMessage = new StringBuilder();
                    errorMessage.Append("AdvisorDeleteUsageError: ")
                    .Append("|").Append(DateTime.Now.ToString())
                    .Append("|").Append(CompanyContext.Instance.CompanyGuid)
                    .Append("|").Append(CompanyContext.Instance.CurrentUser.Guid)
                    .Append("|").Append(count)
                    .Append("|").Append("Usage count is not 0 after delete");
                    ZenvatoErrorLog.StoreMessageXMLInterop(0, errorMessage.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets matching rows from NRULEADVICEUSER with specified columns for current COMPANY and USER.
        /// </summary>
        private static int AdvisorUsageCountFoCurrentUser
        {
            get
            {
                // There is a single equality filter on UserGuid. The matching rows are loaded in
                // full and then counted.
                PropertyFilterGroup whereFilterGroup = new PropertyFilterGroup();
                whereFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;

                // Will return only rows matching the current user.
                whereFilterGroup.Operands.Add(new PropertyFilter(AdviceUserDataProperty.UserGuid, PropertyFilter.ComparisonOperator.EqualTo, CompanyContext.Instance.CurrentUser.Guid));

                // Initiate DB load...
                AdviceUserDataList m_adviceUserData = new Sage.Zenvato.BusinessLogic.Collections.AdviceUserDataList();
                m_adviceUserData.LoadAll(whereFilterGroup);

                return m_adviceUserData.Count;
            }
        }
        #endregion
    }
}
