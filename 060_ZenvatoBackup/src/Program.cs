using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace ZenvatoBackup
{
    class Program
    {
        /// <summary>
        /// Used to detach the console before GUI actions, so windowed modes show no console window.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int FreeConsole();

        [STAThread]
        static int Main(string[] args)
        {
            InitializeSageDriveInstances();

            //set default
            BackupStatus errorLevel = BackupStatus.STATUS_OK;
            BackupAction action = BackupAction.Unknown;
            string target = string.Empty;
            try
            {
                //needed because Backup is designed to be loaded by other Zenvato apps as winform.
                Application.EnableVisualStyles();

                // The engine login that the company is opened with, where the program keeps it: the
                // product INI's [Database] section.
                IniFile productIni = new IniFile(FlavorManager.GetIniFileName());
                CompanyContext.Instance.SetupConnectionStringInfo(productIni.ReadValue("Database", "Server", "localhost"), string.Empty,
                    productIni.ReadValue("Database", "User", ""), productIni.ReadValue("Database", "Password", ""), "DEFAULT");

                // process the arguments
                if (args != null)
                {
                    ParseArgs(args, ref action, ref target);
                }
                if (action == BackupAction.NoAction)
                {
                    return 0;
                }

                // if no target passed or file doesn't exist with action start, create new config.
                if ((String.IsNullOrEmpty(target) || !File.Exists(target)))
                {
                    // A missing target becomes a placeholder label, except for StartWith, which
                    // keeps the path that was given.
                    if (action != BackupAction.StartWith)
                        target = "New backup configuration";
                }

                // at this point action should be set.
                if (action == BackupAction.Help)
                {
                    // Help does not return. Execution falls through to create a controller, but no
                    // further action branch matches Help.
                    FreeConsole();
                    BackupController.DisplayAbout();
                }
                BackupController backupok = new BackupController();

                if (action == BackupAction.Backup)
                {
                    errorLevel = backupok.RunBackup(target);
                }

                if (action == BackupAction.Edit)
                {
                    FreeConsole();
                    backupok.EditConfig(target);
                    // exits w/o return code
                }

                if (action == BackupAction.StartWith)
                {
                    FreeConsole();
                    backupok.StartWithPartial(target);
                    // exits w/o return code
                }
                    
            }
            catch (Exception e)
            {
                // report the error, even if fail and try to log it.
                errorLevel = BackupStatus.STATUS_ERR_EXCEPTION;

                string errorMessage = e.Message;

                //swallow logging errors as process is consoleless app.
                
                string logMessage = string.Format(
                    "Unknown error occurred in Sage 50 Automatic Backup.\n{0}", errorMessage);
                
                // log it
                try
                {
                    BackupController.WriteApplicationEventLog(logMessage,
                        System.Diagnostics.EventLogEntryType.Error);
                }
                catch
                { }

            }
            // An exception in any action gives STATUS_ERR_EXCEPTION. Writing to the event log is
            // attempted, and a failure there is ignored.
            return (int)errorLevel;
        }

        /// <summary>
        /// ParseArgs takes command line arguments
        /// </summary>
        /// <param name="args">args taken from startup</param>
        /// <param name="action">action to take from the args</param>
        /// <param name="target">companyID or Company GloballyUniqueID</param>
        public static void ParseArgs(string[] args, ref BackupAction action, ref string target)
        {
            string argString = string.Empty;
            string argCommand = string.Empty;
            action = BackupAction.Unknown;
            target = string.Empty;
            try 
            {
                // ////////////// re-arrange arg strings ////////////////
                argString = string.Join(" ", args).Trim();

                //if there was nothing passed
                if (String.IsNullOrEmpty(argString))
                {
                    //run default action
                    action = BackupAction.Unknown;
                }
                
                int i = argString.IndexOf('=');

                // Without "=" the whole string after the dash is the command. An empty argument
                // string throws here and falls into the catch.
                if (i < 0)
                {
                    //case where 
                    // ie ZenvatoBackup -Backup or PBackup -backup

                    argCommand = argString.Substring(1, argString.Length - 1).ToUpper();

                }
                else
                {
                    // ie ZenvatoBackup -Backup=1234567890
                    // don't expect more than single equals.
                    argCommand = argString.Substring(1, i - 1).ToUpper();

                    // Everything after the first "=", spaces included, is the target.
                    target = argString.Substring(i + 1, argString.Length - i - 1);
                }

                // Case-insensitive enum parse. An unknown command throws and ends up as Unknown.
                action = (BackupAction)Enum.Parse(typeof(BackupAction), argCommand, true);

            }
            catch
            {
                //fail-quiet.  Windows Installer doesn't like to be interruped by dialogs, not a good enough reason to 
                // stack-up exception logic.
                // silence.
                action = BackupAction.Unknown; 
                target = string.Empty;
            }
        }

        /// <summary>
        /// Runs before argument parsing on every start, including Help and NoAction. Any exception
        /// here is outside Main's try, so it is not turned into an exit code.
        /// </summary>
        private static void InitializeSageDriveInstances()
        {
            Sage.Zenvato.Collaboration.CollaborationBackOffice backOffice = new Sage.Zenvato.Collaboration.CollaborationBackOffice();
            Sage.Collaboration.CollaborationService CBaseService = new Sage.Collaboration.CollaborationService();

            backOffice.InitializeCloudService(CBaseService, true);

            Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient auth = Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient.Instance;

            Sage.Collaboration.CollaborationUtil.Instance.InitializeInstances(
                    backOffice,
                    CBaseService,
                    auth.AuthModel
                );
        }
    }
}
