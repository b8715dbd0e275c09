/*
 * Entry point that either shows the interactive activation window or runs a command-line mode
 * chosen by CommandLineArguments.Parse. A command-line run can open the remote activation window,
 * apply a Pervasive key directly, or record a pending activation in the client XML under the given
 * data path. The integer returned from Main is the process exit code. It comes from
 * DorveNixAppResult, except for the fixed 0 returned after a window closes.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows.Forms;
using System.Net;

using Sage.Zenvato.DataAccess;
using Sage.Zenvato.BusinessLogic.Liscensing;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Tools;
using Sage.Zenvato.Licensing;
using Sage.Zenvato.UI.Activation;

namespace Sage.Zenvato.DorveNix
{
    static class PeachRegApp
    {
        #region Private Constants
        private static string ZenvatoSoftwareID = @"Sage.US.SBS.Zenvato.Zenvato";
        #endregion

        #region Static Main Method
        /// <summary>
        /// HandleProcessCorruptedStateExceptions together with SecurityCritical lets the bare catch
        /// below also trap corrupted-state exceptions such as access violations. STAThread is
        /// required for the WinForms windows.
        /// </summary>
        [STAThread]
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static int Main(string[] argumentList)
        {
            // Restricting ServicePointManager to TLS 1.1 and 1.2 first means the setting applies
            // to web requests made later in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            try
            {
                if (argumentList.Length > 0)
                {
                    return CommandLineStartup(argumentList);
                }
                else
                {
                    // Set assembly resolver
					Sage50IniInfo info = new Sage50IniInfo();
                    // Installing the resolver before the form is constructed means assemblies that
                    // fail to load normally are probed in the INI program folder.
                    AssemblyResolver.Resolve(info.ProgramPath);

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Activation());
                    return 0;
                }
            }
            catch
            {
                // Oops! And unknown exception occured.
                return (int)DorveNixAppResult.ErrorApplicationFailure;
            }
        }
        #endregion

        #region Command Line Method

        /// <summary>
        /// Returns the exit code for a command-line run. When no mode flag was given, the six
        /// required arguments drive a pending-activation record.
        /// </summary>
        public static int CommandLineStartup(string[] argumentList)
        {

            CommandLineArguments commandLineArguments = new CommandLineArguments();
            DorveNixAppResult result = commandLineArguments.Parse(argumentList);

            if (result == DorveNixAppResult.RemoteProcessExec)
            {
                // must be a remote process start up activation 
                if (commandLineArguments.RemoteProcessExecution)
                {
					// Set assembly resolver
					Sage50IniInfo info = new Sage50IniInfo();
                    AssemblyResolver.Resolve(info.ProgramPath);

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new RemoteProcessActivation());
                    // RemoteProcessActivation normally ends the process itself with
                    // Environment.Exit, so this 0 is returned only when its window closes some
                    // other way.
                    return 0;
                }
            }
            else if (result == DorveNixAppResult.ApplyPervasiveKey)
            {
                if(commandLineArguments.ApplyPervasiveKey )
                {
                    // Replaces the parse result, so the exit code becomes 0, 1 or 3 from
                    // ApplyPVKeyHelper.
                    result = ApplyPVKeyHelper(commandLineArguments);                  
                }
                
            }
            else if (result != DorveNixAppResult.Successful)
            {
                // Parse errors are shown in a message box only when VERBOSE is given; otherwise
                // the numeric code, 1 or 2, is the only signal.
                if (commandLineArguments.Verbose)
                {
                    MessageBox.Show("Error parsing the command line arguments: " + result.ToString(), "PeachReg");
                }
                return (int)result;
            }
            else
            {
                // Handle our registration process
                // Always clear out the waiting to be activated section on a local activation
                ClientInfoXml clientInfo = new ClientInfoXml(commandLineArguments.DataPath);
                // Only a local data path clears the existing pending activations before the new
                // one is inserted.
                if (commandLineArguments.IsLocalDataPath)
                {
                    clientInfo.RemoveAllPendingActivations();
                }

                // Create our pending activation
                PendingActivation pendingActivation = new PendingActivation();
                pendingActivation.Version = commandLineArguments.Version;
                pendingActivation.Product = commandLineArguments.Product;
                pendingActivation.SerialNumber = commandLineArguments.SerialNumber;
                pendingActivation.IsLocalDataPath = commandLineArguments.IsLocalDataPath;

                // Fill in the rest of the information
                ClientSystemInformation sysInfo = new ClientSystemInformation();
                pendingActivation.ComputerName = sysInfo.MachineName;
                pendingActivation.HardwareSignature = Sage50ActivationService.GetHardwareSignatureForActivation(sysInfo);
                pendingActivation.SoftwareID = ZenvatoSoftwareID;
                pendingActivation.InstallationDateTime = System.DateTime.Now;
                pendingActivation.MACAddress = sysInfo.FirstMACAddress;
                pendingActivation.MachineManufacturer = sysInfo.Manufacturer;
                pendingActivation.MachineModel = sysInfo.Model;

                // Write it into the DLC XML
                if (clientInfo.InsertPendingActivationNode(pendingActivation, false) == false)
                {
                    result = DorveNixAppResult.ErrorApplicationFailure;
                }
            }

            // The exit code is the numeric DorveNixAppResult value, so Successful is 0.
            return (int) result;
        }

        /// <summary>
        /// Returns ErrorMissingCommandLineArguments when the DB_SERVER or SERIALNUMBER value is
        /// missing or blank, Successful when the direct key application reports true, and
        /// ErrorApplicationFailure otherwise. Both values arrive upper-cased from Parse.
        /// </summary>
        public static DorveNixAppResult ApplyPVKeyHelper(CommandLineArguments argList)
        {
            DorveNixAppResult result = DorveNixAppResult.ErrorApplicationFailure;
            if ((String.IsNullOrWhiteSpace(argList.DB_Server_String)) || (String.IsNullOrWhiteSpace(argList.SerialNumber)))
            {
                result = DorveNixAppResult.ErrorMissingCommandLineArguments;
            }
            else if (Sage50Licensing.DirectApplyPervasiveKey(argList.SerialNumber, argList.DB_Server_String, (ProfileLogger)null))
            {
                result = DorveNixAppResult.Successful;
            }
            return result;
        }

        #endregion


    }
}
