namespace Sage.Zenvato.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Mail;
    using System.Xml.Serialization;
    using Microsoft.Win32;

    /// <summary>
    /// Class to Read/Write from Outlook Registry keys to determine whether Outlook is 64 bit.
    /// </summary>
    public class OutlookRegKeys
    {
        /// <summary>
        /// Name of Outlook Registry sub-key
        /// </summary>
        public string SubKey;

        /// <summary>
        /// Name of Outlook Registry value key
        /// </summary>
        public string ValueKey;

        /// <summary>
        /// Ctor to set both subkey and value key
        /// </summary>
        public OutlookRegKeys(string sKey, string vKey)
        {
            SubKey = sKey;
            ValueKey = vKey;
        }

        /// <summary>
        /// Ctor that sets key values to string.empty;
        /// </summary>
        public OutlookRegKeys()
        {
            SubKey = string.Empty;
            ValueKey = string.Empty;
        }
    }

    /// <summary>
    /// Collection of Outlook registry subkeys and keys to read key values
    /// </summary>
    public class OutlookRegKeysStore
    {
        /// <summary>
        /// Collection of outlook subkeys
        /// </summary>
        public List<OutlookRegKeys> keyStore;

        /// <summary>
        /// ctor to construct keyStore list
        /// </summary>
        public OutlookRegKeysStore() 
        {
            keyStore = new List<OutlookRegKeys>();
        }
    }

    /// <summary>
    /// Class used for interfacing with the mail helper program.  Provides methods for constructing 
    /// email messages and attachments and passes them to the helper as an XML file
    /// </summary>
    public class SendMailCmd
    {

        #region Member constants and statics
        /// <summary>
        /// Each entry in this file names a registry subkey and a value under the 64-bit local
        /// machine hive. The value must read "x64" for Outlook to count as 64-bit.
        /// </summary>
        private const string OutlookRegKeysFileStore = "OutlookX64keys.xml";
        static OutlookRegKeysStore outlookSubkeys = null;
        const int eMAPIEmail_Error_General = 4;
        const string Mail64ExeFilename = "PeachMail64.exe";
        static string ProgramPath = string.Empty;
        /// <summary>
        /// The check runs once per process. Every later call returns the cached result, even when
        /// the first call found no key file or failed to read it.
        /// </summary>
        static bool m_x64MailClientInstallTested = false;
        static bool m_outlook2010x64OrHigherInstalled = false;
        #endregion Member constants and statics

        #region Properties

        /// <summary>
        /// Gets or sets the mail data.
        /// </summary>
        /// <value>The mail data.</value>
        public static MailContainer MailData { get; set; }

        #endregion Properties

        /// <summary>
        /// Reports whether any registry entry listed in the key file says "x64". The tested flag is
        /// set before any check, so an early return on a 32-bit OS is also final for the process.
        /// </summary>
        public static bool IsOutlook64Installed()
        {
            if (m_x64MailClientInstallTested == false)
            {
                m_x64MailClientInstallTested = true;
                if (Environment.Is64BitOperatingSystem == false)
                    return false;

                // The program path is filled lazily and shared with SendMailXml. An empty string
                // here means "not looked up yet".
                if (ProgramPath == string.Empty)
                    ProgramPath = ZenvatoPaths.ProgramPath;

                var fullPath = Path.Combine(ProgramPath, OutlookRegKeysFileStore);
                if (File.Exists(fullPath))  //Getting outlook registry key values fromfile OutlookX64Keys.xml
                {
                    try
                    {
                        using (TextReader reader = new StreamReader(fullPath))
                        {
                            XmlSerializer deserializer = new XmlSerializer(typeof(OutlookRegKeysStore));
                            outlookSubkeys = deserializer.Deserialize(reader) as OutlookRegKeysStore;
                        }
                    }
                    catch
                    {
                        m_outlook2010x64OrHigherInstalled = false;  //This bool doesn't get set back to true for this call
                        //Inconclusive on how to determine if Outlook is 32 or 64 bit
                    }

                    // This stays null when the file is missing, cannot be read or does not
                    // deserialize, and the method then reports false.
                    if (outlookSubkeys != null && outlookSubkeys.keyStore != null)
                    {
                        foreach (OutlookRegKeys keys in outlookSubkeys.keyStore)
                        {
                            try
                            {
                                // The 64-bit view is opened explicitly so a 32-bit process reads
                                // the real 64-bit keys rather than the redirected 32-bit ones.
                                var registry64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                                using (var regKey = registry64.OpenSubKey(keys.SubKey))
                                {
                                    // A missing subkey yields a null key, and the catch below
                                    // absorbs the error. The compare is case-sensitive, and one
                                    // matching entry is enough to report true.
                                    if (String.Compare((string)regKey.GetValue(keys.ValueKey), "x64") == 0)
                                    {
                                        m_outlook2010x64OrHigherInstalled = true;                                   
                                    }
                                }
                            }
                            catch (Exception) { } //Fail softly, continue with the next key
                        }
                    }
                }
            }
            return m_outlook2010x64OrHigherInstalled;
        }

        /// <summary>
        /// Serializes MailData to a temp file and runs the helper with that file's path as its only
        /// argument. Returns the helper's exit code, or 4 if the helper never started, including
        /// when CreateMail was not called first.
        /// </summary>
        public static int SendMailXml(bool SendDirect)
        {
            string xmlPath = string.Empty;
            Process mailProcess = null;

            try
            {
                // GetTempFileName already creates the file, so the finally block has something to
                // remove even if serialization fails.
                xmlPath = System.IO.Path.GetTempFileName();
                MailData.UseSendMailDirect = SendDirect;
                using (TextWriter writer = new StreamWriter(xmlPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(MailContainer));
                    serializer.Serialize(writer, MailData);
                }

                ProcessStartInfo startInfo = new ProcessStartInfo();
                if (ProgramPath == string.Empty)
                    ProgramPath = ZenvatoPaths.ProgramPath;
                startInfo = new ProcessStartInfo(System.IO.Path.Combine(ProgramPath, Mail64ExeFilename));
                // Setup launched Process                
                startInfo.ErrorDialog = true;
                // ErrorDialog only takes effect when the process is started through the shell.
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Normal;
                startInfo.Arguments = xmlPath;

                //Start Process
                mailProcess = Process.Start(startInfo);

                //Wait for the process to exit before continuing
                do
                {
                } while (mailProcess.Responding && !mailProcess.WaitForExit(5000));

                // ExitCode can be read only after the process has exited. The wait loop also ends
                // early if the helper stops responding.
                return mailProcess.HasExited ? mailProcess.ExitCode : eMAPIEmail_Error_General;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);

                if (mailProcess == null)
                {
                    Trace.WriteLine("mailProcess is null");
                    return eMAPIEmail_Error_General;
                }

                return mailProcess.HasExited ? mailProcess.ExitCode : eMAPIEmail_Error_General;
            }
            finally
            {
                try {
                    // Delete the temp file
                    if (!string.IsNullOrEmpty(xmlPath) && File.Exists(xmlPath))
                        File.Delete(xmlPath);
                }
                catch (Exception) {
                    Trace.WriteLine("Couldn't delete temporary XML file {0}", xmlPath);
                }
            }
        }

        /// <summary>
        /// Creates the mail.
        /// </summary>
        public static void CreateMail()
        {          
            // MailData is static and shared by all callers. An existing container is cleared and
            // reused rather than replaced.
            if (MailData == null)
            {
                MailData = new MailContainer();
            }
            else
                CleanMail();
        }

        /// <summary>
        /// Adds to.
        /// </summary>
        /// <param name="toAddress">To address.</param>
        public static void AddTo(string toAddress)
        {
            // CreateMail must run first; until then MailData is null.
            MailData.MailTo.Add(toAddress);
        }

        /// <summary>
        /// Adds the cc.
        /// </summary>
        /// <param name="ccAddress">CC address.</param>
        public static void AddCc(string ccAddress)
        {
            MailData.MailCc.Add(ccAddress);
        }

        /// <summary>
        /// Adds the BCC.
        /// </summary>
        /// <param name="bccAddress">BCC address.</param>
        public static void AddBcc(string bccAddress)
        {
            MailData.MailBcc.Add(bccAddress);
        }

        /// <summary>
        /// Adds the attach.
        /// </summary>
        /// <param name="attachmentFullFileName">Name of the attachment full file.</param>
        /// <param name="attachName">Name of the attach.</param>
        public static void AddAttach(string attachmentFullFileName, string attachName)
        {
            // A path that does not exist is skipped without any error, so the mail goes out
            // without that attachment.
            if (System.IO.File.Exists(attachmentFullFileName))
            {
                var mailAttach = new MailContainer.MailAttachment();
                mailAttach.AttachPathFileName = attachmentFullFileName;
                mailAttach.AttachName = attachName;
                MailData.MailAttach.Add(mailAttach);
            }
        }

        /// <summary>
        /// Adds the subject.
        /// </summary>
        /// <param name="subject">The subject.</param>
        public static void AddSubject(string subject)
        {
            MailData.MailSubject = subject;
        }

        /// <summary>
        /// Adds the body.
        /// </summary>
        /// <param name="Message">The message.</param>
        public static void AddBody(string Message)
        {
            MailData.MailBody = Message;
        }

        /// <summary>
        /// Cleans the mail.
        /// </summary>
        public static void CleanMail()
        {
            if (MailData != null)
            {
                MailData.Clean();
            }
        }
    }
}
