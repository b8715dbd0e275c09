/*
 * Runs a desktop-to-server sync session on top of a Sync client object, which every URL, timeout,
 * proxy, configuration and encoding property reads and writes through. Sync starts a session on
 * the server and parses the returned driver list. For each driver it opens a COM invoker by
 * ProgId, asks the client for its version, and then either pulls server data into the client (Get)
 * or pushes client data to the server (Send). LastResult is the shared state: each public call
 * replaces it, and ResultInfo, Severity, GetXML, GetResult, GetResultInfoXML and GetSeverity read
 * it back. The Processing and Canceling flags tie Sync to Cancel. Status events call
 * Application.DoEvents, so pending window messages, such as a handler that calls Cancel, can run
 * while Sync is in progress.
 */
#region Using Statements

using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.Sync.Meldevik.Helpers;
using Sage.Sync.Meldevik.Xml;

#endregion

namespace Sage.Sync.Meldevik.Implementations
{
    using Sage.Sync.Meldevik.DataTypes;
    using Sage.Sync.Meldevik.Interfaces;
    using Sage.Sync.Meldevik.Configuration;

    /// <summary>
    /// Provides a private implementation for the ISyncDriver interface.
    /// </summary>
    internal class SyncDriver : ISyncDriver, _ISyncDriverEvents
    {
        /// <summary>
        /// Encoding handed to the Sync client by the constructor; assigning PayloadEncoding later
        /// replaces it on that client.
        /// </summary>
        private const string DefaultEncodingName = "iso-8859-1";

        #region Delegates

        /// <summary>
        /// Occurs when sync status is updated.
        /// </summary>
        public event UpdateStatusHandler UpdateStatus;

        /// <summary>
        /// Occurs when sync steps is updated.
        /// </summary>
        public event SyncStepsHandler SyncSteps;
        #endregion

        #region Private Properties

        /// <summary>
        /// Client used for every server call; the constructor creates it, so the forwarding
        /// properties below can be used right after construction.
        /// </summary>
        private Sync SyncInstance { get; set; }

        /// <summary>
        /// Result of the most recent operation. Each public operation overwrites it, and the result
        /// getters read from it, so their values describe only the last call.
        /// </summary>
        private ReturnValues LastResult { get; set; }

        /// <summary>
        /// Set by Cancel and cleared at the start of each Sync run. It is checked before each
        /// driver step and after the loop, and decides whether the session is closed as Cancelled
        /// or as Error.
        /// </summary>
        private bool Canceling { get; set; }

        /// <summary>
        /// True while a Sync run is in progress; a second Sync call made during that time returns
        /// false at once.
        /// </summary>
        private bool Processing { get; set; }

        /// <summary>
        /// Reference to current logger.
        /// </summary>
        Logger Log = new Logger();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string URL
        {
            get { return SyncInstance.HTTPURL; }
            set { SyncInstance.HTTPURL = value; }
        }

        /// <summary>
        /// Gets or sets the time out in seconds.
        /// </summary>
        /// <value>The time out.</value>
        public int TimeOut
        {
            get { return SyncInstance.WEBTIMEOUT; }
            set { SyncInstance.WEBTIMEOUT = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines if Meldevik SyncDriver will use a proxy server.
        /// </summary>
        public bool UseProxy
        {
            get { return SyncInstance.UseProxy; }
            set { SyncInstance.UseProxy = value; }
        }

        /// <summary>
        /// Gets the Result object associated with the last call.
        /// </summary>
        /// <value>The <see cref="ResultInfo"/> object.</value>
        public ResultInfo ResultInfo
        {
            // After a Sync run this holds the result of whichever step ended the run, not a
            // summary of all steps.
            get { return LastResult.ResultInfo; }
        }

        /// <summary>
        /// Gets the severity of the last call.
        /// </summary>
        /// <value>The <see cref="ResultSeverity"/> of the last call.</value>
        public ResultSeverity Severity
        {
            get { return LastResult.ResultInfo.GetSeverity(); }
        }

        /// <summary>
        /// Gets or sets the meldevik sync configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public MeldevikSyncConfiguration Configuration
        {
            get { return SyncInstance.Configuration; }
            set { SyncInstance.Configuration = value; }
        }

        /// <summary>
        /// Encoding the Sync client uses for payloads; it starts as iso-8859-1 from the
        /// constructor.
        /// </summary>
        public Encoding PayloadEncoding
        {
            get { return SyncInstance.PayloadEncoding; }
            set { SyncInstance.PayloadEncoding = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncDriver"/> class.
        /// </summary>
        public SyncDriver()
        {
            Processing = false;
            Canceling = false;
            // The client is built with the default encoding, and LastResult starts as an empty
            // result so the getters have something to read before any call.
            SyncInstance = new Sync(Encoding.GetEncoding(DefaultEncodingName));
            LastResult = new ReturnValues();
        }
        #endregion

        /// <summary>
        /// Only the email goes into the log text; the password is never passed to these helpers.
        /// </summary>
        private string BuildEmailInfoForLog(string strEmail)
        {
            return string.Format("Email={0}", strEmail); 
         }

        private string BuildSyncInfoForLog(string strEmail, string strCoId, string strDesktopProductId)
        {
            return string.Format("{0} CoId={1} DesktopProductId={2}", BuildEmailInfoForLog(strEmail), strCoId, strDesktopProductId);
         }

        /// <summary>
        /// Sets the proxy server.
        /// </summary>
        /// <param name="strProxy">Proxy server address (server:port)</param>
        /// <param name="Port">Proxy port</param>
        /// <param name="strUser">Authorized user name</param>
        /// <param name="strPassword">Authorized password</param>
        public void SetProxy(string strProxy, Int16 Port, string strUser, string strPassword)
        {
            // Sets the proxy address and port first, then the credentials, both on the shared
            // client.
            SyncInstance.SetProxy(strProxy, Port);
            SyncInstance.SetProxySecurity(strUser, strPassword);
        }

        #region Core section operations

        /// <summary>
        /// Authenticates the user against a valid Meldevik Live or Meldevik ASP AccountID.
        /// </summary>
        /// <param name="strEmail">Account email address</param>
        /// <param name="strPassword">Account password</param>
        /// <returns>true if account information is valid; otherwise, false.</returns>
        public bool AuthenticatePassport(string strEmail, string strPassword)
        {
            // Stores the full server result, so after this call GetXML and GetResultInfoXML return
            // this call's data and messages.
            LastResult = SyncInstance.AuthenticatePassport(strEmail, strPassword);
            return (LastResult.ResultInfo.GetStatus() == ResultStatus.Success);
        }

        /// <summary>
        /// Gets the company information available on Meldevik Live.
        /// </summary>
        /// <param name="strEmail">Account email address</param>
        /// <param name="strPassword">Account password</param>
        /// <param name="strExternalCoId">Company database ID</param>
        /// <param name="strDesktopProductId">Company database type id.</param>
        /// <returns>true if company information is located; otherwise, false.</returns>
        public bool GetCompanyInfo(string strEmail, string strPassword, string strExternalCoId, string strDesktopProductId)
        {
            LastResult = SyncInstance.GetCompanyInfo(strEmail, strPassword, strExternalCoId, strDesktopProductId);
            return (LastResult.ResultInfo.GetStatus() == ResultStatus.Success);
        }

        /// <summary>
        /// Returns inner XML specific to the ISyncDriver method called.
        /// </summary>
        /// <returns>Inner XML</returns>
        public string GetXML()
        {
            // After Sync this is the data of the last server reply kept in LastResult, for example
            // the confirmation reply of a Get step.
            return LastResult.ReturnedData;
        }

        #endregion

        #region Sync section operations

        /// <summary>
        /// Performs a Sync operation.
        /// </summary>
        /// <param name="strEmail">Account email address</param>
        /// <param name="strPassword">Account password</param>
        /// <param name="strCoId">Account company id</param>
        /// <param name="strDesktopProductId">Desktop products id</param>
        /// <param name="strExternalCoId">Company database path</param>
        /// <param name="strUserDefined">User defined, used by desktop application</param>
        /// <returns><c>true</c> if Sync succeeded; otherwise, <c>false</c>.</returns>
        public bool Sync(string strEmail, string strPassword, string strCoId, string strDesktopProductId, string strExternalCoId, string strUserDefined)
        {
            // LastResult is reset before the reentrance check, so even a rejected call leaves an
            // empty result.
            LastResult = new ReturnValues();
            
            try
            {
                if (Processing)
                    return false;

                Processing = true;
                Canceling = false;

                // The password is left out of the logged session details.
                Log.LogIt("CSyncDriver::Sync()", "", BuildSyncInfoForLog(strEmail, strCoId, strDesktopProductId), true);

                OnUpdateStatus(0, 0, "Getting sync driver information");

                // On success, ReturnedData carries the driver list XML parsed below.
                LastResult = SyncInstance.InitializeSync(strEmail, strPassword, strCoId, strDesktopProductId, strExternalCoId);

                if (LastResult.ResultInfo.GetStatus() == ResultStatus.Success)
                {
                    Log.LogIt("CSyncDriver::Sync()", "Parsing driver xml", LastResult.ReturnedData);

                    DriverInfo driverInfo = null;
                    try
                    {
                        // Any of three failures adds an error, which makes the status check below
                        // skip every driver step: a null result, an ArgumentNullException from
                        // Validate (whose ParamName names the missing element), or any other
                        // exception from parsing or validation, which the outer catch records.
                        driverInfo = SerializationHelper.Deserialize<DriverInfo>(LastResult.ReturnedData);
                        if (driverInfo == null)
                            LastResult.ResultInfo.AddError(-1, "Could not parse the sync driver xml.", string.Empty);
                        else
                        {
                            try
                            {
                                driverInfo.Validate();
                            }
                            catch (ArgumentNullException argEx)
                            {
                                LastResult.ResultInfo.AddError(-1, string.Format("Could not locate {0} in sync driver xml.", argEx.ParamName), string.Empty);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        LastResult.ResultInfo.AddError(-1, "Could not parse the sync driver xml.", string.Empty);
                        LastResult.ResultInfo.AddException(ex);
                    }

                    // if parse of driver succeeded, continue
                    if (LastResult.ResultInfo.GetStatus() == ResultStatus.Success)
                    {
                        // Starts the step phase with an empty result. If Drivers is empty, or
                        // every driver is skipped, this result decides the outcome at the final
                        // status check.
                        LastResult = new ReturnValues();

                        // Reports the total step count before any step runs, so listeners can size
                        // their progress display.
                        OnUpdateSyncSteps(driverInfo.Drivers.Count);

                        try
                        {
                            for (int i = 0; i < driverInfo.Drivers.Count; i++)
                            {
                                // Cancel is checked only here, before each driver. A cancel that
                                // arrives during a driver step takes effect at the next driver or
                                // at the final status check.
                                if (CheckForCancel())
                                    break;

                                Driver driver = driverInfo.Drivers[i];

                                // Step numbers are 1-based; for three drivers the status events
                                // report steps 1, 2 and 3.
                                ProcessStatus(i + 1, driver);

                                Log.LogIt("CSyncDriver::Sync()", "Processing sync", driver.ToString());

                                // The invoker is disposed at the end of each iteration, including
                                // iterations that end with continue or break.
                                using (COMInvokeSync syncInvoker = new COMInvokeSync(driver.ProgId))
                                {
                                    int iClientVersion = -1;

                                    // A driver is skipped if the client rejects it or reports
                                    // version 0 or less. LastResult keeps the previous step's
                                    // result, so with three drivers and the second skipped, step 3
                                    // still runs.
                                    if (syncInvoker.GetVersion(driver.Type, strUserDefined, out iClientVersion) == false || iClientVersion <= 0)
                                    {
                                        Log.LogIt("CSyncDriver::Sync()", "Sync type not supported by client.", driver.ToString());
                                        continue;
                                    }

                                    // The client's version replaces the one from the server and is
                                    // sent with the GetData, SendData and confirmation calls.
                                    driver.Version = iClientVersion.ToString();

                                    // Get runs three calls in order: fetch from the server, hand
                                    // the data to the client with DataIn, then confirm to the
                                    // server. Any failure stops the loop.
                                    if (driver.Action == SyncAction.Get)
                                    {
                                        LastResult = SyncInstance.GetData(strEmail, strPassword, driverInfo.SyncGuid, driver.Type, driver.Version);

                                        if (LastResult.ResultInfo.GetStatus() == ResultStatus.Success)
                                        {
                                            if (syncInvoker.DataIn(driver.Type, strExternalCoId, strUserDefined, LastResult.ReturnedData))
                                            {
                                                // The confirmation sends back the same data that
                                                // DataIn just accepted.
                                                LastResult = SyncInstance.SendConfirmation(strEmail, strPassword, driverInfo.SyncGuid, driver.Type, driver.Version, LastResult.ReturnedData);
                                                if (LastResult.ResultInfo.GetStatus() != ResultStatus.Success)
                                                {
                                                    Log.LogIt("CSyncDriver::Sync()", "Sync confirmation FAILED!", driver.ToString());
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Discards the successful GetData result so that the
                                                // DataIn error is the only message recorded.
                                                LastResult = new ReturnValues();
                                                Log.LogIt("CSyncDriver::Sync()", "Client sync adapter call DataIn failed.", driver.ToString());
                                                LastResult.ResultInfo.AddError(-1, "Client sync adapter call DataIn failed." + driver.ToString(), string.Empty);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            Log.LogIt("CSyncDriver::Sync()", "Sync FAILED!", driver.ToString());
                                            break;
                                        }

                                    }
                                    else if (driver.Action == SyncAction.Send)
                                    {
                                        // Send reads the client's data with DataOut and uploads
                                        // it. A failed upload is caught by the shared status check
                                        // after this branch.
                                        string strData;
                                        LastResult = new ReturnValues();
                                        if (syncInvoker.DataOut(driver.Type, strExternalCoId, strUserDefined, out strData))
                                            LastResult = SyncInstance.SendData(strEmail, strPassword, driverInfo.SyncGuid, driver.Type, driver.Version, strData);
                                        else
                                        {
                                            LastResult.ResultInfo.AddError(-1, "Client sync adapter call DataOut failed." + driver.ToString(), string.Empty);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        LastResult = new ReturnValues();
                                        LastResult.ResultInfo.AddError(-1, "Sync driver action is invalid." + driver.ToString(), string.Empty);
                                        break;
                                    }

                                    // Shared check after a Get or Send step; for Get, LastResult
                                    // here is the confirmation result.
                                    if (LastResult.ResultInfo.GetStatus() != ResultStatus.Success)
                                    {
                                        Log.LogIt("CSyncDriver::Sync()", "Sync FAILED!", driver.ToString());
                                        break;
                                    }

                                    Log.LogIt("CSyncDriver::Sync()", "Sync Succeeded!", driver.ToString());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // LastResult can be null here only if a client call returned null; a
                            // fresh result is created so the error can be recorded.
                            if (LastResult == null)
                                LastResult = new ReturnValues();

                            // Exceptions thrown by any step, including the int.Parse in
                            // ProcessStatus, end the loop and are recorded here.
                            LastResult.ResultInfo.AddError(-1, "Error during sync steps.", string.Empty);
                            LastResult.ResultInfo.AddException(ex); ;
                        }
                    }

                    // The session is marked Complete only if the last result is success and no
                    // cancel was requested. A cancel exits the loop while LastResult still holds
                    // the previous step's success, which is why Canceling is tested as well.
                    if (LastResult.ResultInfo.GetStatus() == ResultStatus.Success && !Canceling)
                    {
                        LastResult = SyncInstance.UpdateStatus(strEmail, strPassword, driverInfo.SyncGuid, SyncStatus.Complete);

                        if (LastResult.ResultInfo.GetStatus() == ResultStatus.Success)
                            Log.LogIt("CSyncDriver::Sync()", "SUCCESS!");
                        else
                            Log.LogIt("CSyncDriver::Sync()", "FAILED!");
                    }
                    else
                    {
                        // The session can only be closed if the driver list was parsed and has a
                        // SyncGuid. The close uses a separate Sync object built from SyncInstance
                        // and ignores its result, so LastResult keeps the error that ended the
                        // run. A failure while closing is only logged.
                        if (driverInfo != null && !String.IsNullOrWhiteSpace(driverInfo.SyncGuid))
                        {
                            try
                            {
                                Sync sync = new Sync(this.SyncInstance);
                                sync.UpdateStatus(strEmail, strPassword, driverInfo.SyncGuid, Canceling ? SyncStatus.Cancelled : SyncStatus.Error);
                            }
                            catch
                            {
                                Log.LogIt("CSyncDriver::Sync()", "Error closing Sync Session on failed exit");
                            }
                        }
                        if (Canceling)
                            Log.LogIt("CSyncDriver::Sync()", "CANCELLED!");
                        else
                            Log.LogIt("CSyncDriver::Sync()", "FAILED!");
                    }
                }

                // Reached both after a full run and after a failed InitializeSync. It returns true
                // only for success without a cancel.
                Processing = false;
                return (LastResult.ResultInfo.GetStatus() == ResultStatus.Success && !Canceling);
            }
            catch (Exception ex)
            {
                // An unexpected exception is only logged; LastResult keeps whatever it held when
                // the exception was thrown.
                Log.LogIt("CSyncDriver::Sync()", "FAILED with unexpected exception!", ex.ToString());
            }

            Processing = false;
            return false;
        }

        /// <summary>
        /// Raises a status event with step and type 0 each time it finds the flag set, then returns
        /// the flag.
        /// </summary>
        private bool CheckForCancel()
        {
            if (Canceling)
            {
                Log.LogIt("CheckForCancel()", "Sync canceled!");
                OnUpdateStatus(0, 0, "Sync canceled!");
            }
            return Canceling;
        }

        private void ProcessStatus(int Step, Driver driver)
        {
            string strMsg = string.Empty;
            if (driver.Action == SyncAction.Get)
                strMsg = "Receiving ";
            else if (driver.Action == SyncAction.Send)
                strMsg = "Sending ";
            else
                strMsg = "Processing ";

            strMsg += driver.Description;

            // Type must parse as an integer; a non-numeric Type throws FormatException, which ends
            // the sync steps through the catch in Sync.
            OnUpdateStatus(Step, int.Parse(driver.Type), strMsg);
        }

        private void OnUpdateStatus(int lngCurStep, int lngSyncType, string strStatus)
        {
            UpdateStatusHandler handler = UpdateStatus;
            if (handler != null)
                handler(lngCurStep, lngSyncType, strStatus);

            // Pumps pending window messages after each notification, so the UI can update and user
            // input can be handled during a run.
            Application.DoEvents();
        }

        private void OnUpdateSyncSteps(int lngSteps)
        {
            SyncStepsHandler handler = SyncSteps;
            if (handler != null)
                handler(lngSteps);

            Application.DoEvents();
        }

        #endregion

        #region Other operations

        /// <summary>
        /// Returns the result object XML.
        /// </summary>
        /// <returns>Inner Result XML</returns>
        public string GetResultInfoXML()
        {
            Log.LogIt("CSyncDriver::GetResultInfoXML()");
            // Serializes only the ResultInfo part of the last result, not its returned data.
            return SerializationHelper.Serialize(LastResult.ResultInfo);
        }

        /// <summary>
        /// Returns the result bool.
        /// </summary>
        /// <returns>true if result was successful; otherwise, false.</returns>
        public bool GetResult()
        {
            Log.LogIt("CSyncDriver::GetResult()");
            return (LastResult.ResultInfo.GetStatus() == ResultStatus.Success);
        }

        /// <summary>
        /// Cancels the current operation.
        /// </summary>
        public void Cancel()
        {
            Log.LogIt("CSyncDriver::Cancel()");

            // Only raises the flag; a remote or COM call already in progress is not interrupted.
            Canceling = true;
        }

        #endregion

        /// <summary>
        /// Gets the severity.
        /// </summary>
        /// <returns>
        /// The severity of the last call.
        /// </returns>
        public int GetSeverity()
        {
            // Returns the raw Severity number, while the Severity property returns the value of
            // GetSeverity().
            return LastResult.ResultInfo.Severity;
        }
    }
}
