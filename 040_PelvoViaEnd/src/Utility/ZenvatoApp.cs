using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace PelvoVia.End.Utility
{
    /// <summary>
    /// Base for the installed trial editions; the subclass picked by the VERSION value fixes the
    /// edition code and the closing page file name.
    /// </summary>
    public abstract class ZenvatoApp
    {
        #region Public Constants
        /// <summary>
        /// Edition codes are compared against the ini VERSION value with case ignored, so "ppaat"
        /// also selects the core edition.
        /// </summary>
        public const string PPAA_TRIAL = "PPAAT";
        public const string QUANTUM_TRIAL = "PTXT";
        #endregion

        #region Interop API
        /// <summary>
        /// Field order and types must match the native structure exactly, because it is marshalled
        /// by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHELLEXECUTEINFO
        {
            /// <summary>
            /// Initializes an instance of the SHELLEXECUTEINFO structure.
            /// </summary>
            /// <param name="filename"></param>
            public SHELLEXECUTEINFO(string filename)
            {
                // The shell checks cbSize against the size it expects, so it must be the
                // marshalled size and not the managed one.
                this.cbSize = Marshal.SizeOf(typeof(SHELLEXECUTEINFO));
                this.fMask = 0;
                this.hwnd = new IntPtr();
                this.Verb = String.Empty;
                this.File = filename;
                this.Parameters = String.Empty;
                this.Directory = String.Empty;
                this.Show = 0;
                this.InstApp = new IntPtr();
                this.IDList = new IntPtr();
                this.Class = String.Empty;
                this.hkeyClass = new IntPtr();
                this.HotKey = 0;
                this.hIcon = new IntPtr();
                this.hProcess = new IntPtr();
            }

            /// <summary>
            /// The size of this structure, in bytes.
            /// </summary>
            public int cbSize;
            /// <summary>
            /// An unsigned long value that indicates exceptions under certain conditions.
            /// </summary>
            public UInt32 fMask;
            /// <summary>
            /// A value used for error dialog boxes.
            /// </summary>
            public IntPtr hwnd;
            /// <summary>
            /// A null-terminated string, referred to as a verb, that specifies the action to be performed.
            /// If this member is NULL, the default verb, “open’, is used.
            /// </summary>
            public string Verb;
            /// <summary>
            /// A null-terminated string that specifies the name of a file, object, or folder.
            /// </summary>
            public string File;
            /// <summary>
            /// A null-terminated string that contains application-defined parameters. If the lpFile
            /// member specifies a document file, lpParameters should be NULL.
            /// </summary>
            public string Parameters;
            /// <summary>
            /// A null-terminated string that specifies the name of the working directory.
            /// </summary>
            public string Directory;
            /// <summary>
            /// An int value that indicates how an application is to be shown when it is opened.
            /// </summary>
            public Int32 Show;
            /// <summary>
            /// This member is reserved for internal use; do not use it.
            /// </summary>
            public IntPtr InstApp;
            /// <summary>
            /// Address of an ITEMIDLIST structure (PIDL) that identifies the item to execute.
            /// </summary>
            public IntPtr IDList;
            /// <summary>
            /// Name of the pszClass structure.
            /// </summary>
            public string Class;
            /// <summary>
            /// Handle to a registry key. The key specified by hkeyClass or pszClass. 
            /// </summary>
            public IntPtr hkeyClass;
            /// <summary>
            /// Keyboard shortcut to associate with the application.
            /// The low-order word is the virtual key code, and the high-order word is a modifier flag
            /// </summary>
            public uint HotKey;
            /// <summary>
            /// Icon to be used for the application
            /// </summary>
            public IntPtr hIcon;
            /// <summary>
            /// A handle to the newly started application.
            /// </summary>
            public IntPtr hProcess;
        }

        /// <summary>
        /// Interop API method
        /// </summary>
        [DllImport("Shell32.dll", CharSet = CharSet.Auto)]
        public static extern int ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);
        #endregion privates
        
        #region Privates
        /// <summary>
        /// Cached values read from the ini file on first use; an empty value is read again on every
        /// access.
        /// </summary>
        string _iniPathFilename;
        string _productCode;
        string _programPath;
        #endregion properties
        
        #region Public Getters and Setters
        /// <summary>
        /// String as read from ini file that identifies the flavor (CoreTrial, PervasiveTrial etc.)
        /// </summary>
        public abstract string Flavor { get; }

        /// <summary>
        /// HTML File to use in Pgm Termination page.  This name is the name only and will have the
        /// Pgm HTMLPath prefixed on it for use.
        /// </summary>
        public abstract string HTMLFilename { get; }

        /// <summary>
        /// Returns null when VERSION is empty or missing, and also when it names neither known
        /// edition; callers must check for null.
        /// </summary>
        public static ZenvatoApp GetZenvatoApp(string iniPathName)
        {
            StringBuilder tmp = new StringBuilder(255);
            // 255 is both the buffer capacity and the size passed to the API, so longer values
            // come back cut short.
            CommandParameters.GetPrivateProfileString("Install", "VERSION", "", tmp, 255, iniPathName);
            String flavor =  tmp.ToString();

            if(String.IsNullOrEmpty(flavor))
            {
                return null;    
            }

            ZenvatoApp p = null;
            if (ZenvatoApp.IsQuantum(flavor))
            {
                // IniPathname has a protected setter, so the cast to the concrete type is needed
                // to set it from here.
                p = new QuantumApp();
                ((QuantumApp)p).IniPathname = iniPathName;
            }
            else if (ZenvatoApp.IsCore(flavor))
            {
                p = new CoreApp();
                ((CoreApp)p).IniPathname = iniPathName;
            }

            return p;
        }

        /// <summary>
        /// Absolute windows file path of the version.ini file for this application. 
        /// This should also be the folder for the user to have write access..
        /// </summary>
        public virtual string IniPathname 
        {
            get
            {
                return _iniPathFilename;
            }

            protected set
            {
                _iniPathFilename = value;
            }
        }

        /// <summary>
        /// String representing the Component Guid of this application so it can be uninstalled if needed.
        /// </summary>
        public string ProductCode
        {
            get
            {
                // An empty result is not cached, so a missing InstallGuid is read from the file
                // again on every call.
                if (String.IsNullOrEmpty(_productCode))
                {
                    _productCode = GetZenvatoInstallationProductCode(this.IniPathname);
                }

                return _productCode;
            }
        }
        
        /// <summary>
        /// Path to the Pgm data directoy.  Also used for the HTML destination for the termination page.
        /// </summary>
        public string ProgramPath
        {
            get
            {
                if (String.IsNullOrEmpty(_programPath))
                {
                    _programPath = GetZenvatoProgramPath(this.IniPathname);
                }

                return _programPath;
            }
        }

   
        /// <summary>
        /// Complete path where the Program termination page will reside.
        /// </summary>
        public string HTMLPath
        {
            // With ProgramPath "C:\Pgm" this gives "C:\Pgm\PTToday\Start"; an empty ProgramPath
            // gives "\PTToday\Start".
            get
            {
                // Append the subfolder where the termination page resides
                return AppendBackslash(this.ProgramPath) + HTMLSubFoldername;
            }
        }

        /// <summary>
        /// Name of subfolder where termination pages reside
        /// </summary>
        protected virtual string HTMLSubFoldername
        {
            get { return "PTToday\\Start"; }
        }

        /// <summary>
        /// HTML Path plus File name to the Program termination page
        /// </summary>
        public virtual string HTMLPathname
        {
            get
            {
                // With HTMLPath "C:\Pgm\PTToday\Start" and the core page this gives
                // "C:\Pgm\PTToday\Start\CoreTrial_ProductEnd.html".
                return this.HTMLPath + @"\" + HTMLFilename;
            }
        }
        
        
        #endregion Getters and Setters

        #region Helper Functions
        /// <summary>
        /// Add a trailing backslash if there isn't one already
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected static string AppendBackslash(string path)
        {
            // Throws if path is null; an empty path becomes a lone backslash.
            if (path.EndsWith(@"\") == false)
            {
                // Add a trailing backslash
                return path + @"\";
            }

            // already has a return so return path as is
            return path;
        }
        #endregion Helper Functions
                
        #region Static Helper Functions
        public static string GetZenvatoInstallationProductCode(string iniPathName)
        {
            // 65 characters leave room for a braced 38 character GUID plus the terminator.
            StringBuilder tmp = new StringBuilder(65); // A Guid is 8-4-4-16-12 + 5 for formatting
            CommandParameters.GetPrivateProfileString("Install", "InstallGuid", "", tmp, 65, iniPathName);
            return tmp.ToString();
        }

        public static string GetZenvatoProgramPath(string iniPathName)
        {
            StringBuilder tmp = new StringBuilder(255);
            CommandParameters.GetPrivateProfileString("Install", "PROGRAMPATH", "", tmp, 255, iniPathName);
            return tmp.ToString();
        }


        #region Uninstall
        /// <summary>
        /// Uninstall the given product, with the assistance of Zenvato's uninstall module.
        /// </summary>
        /// <param name="productCode"></param>
        protected static void CallZenvatoUninstall(string productCode)
        {
            // --Input Validation---
            if (String.IsNullOrEmpty(productCode))
            {
                return; // We're unable to do this without the program Guid.
            }

            // Compute the uninstall executable path
            string os;
            // An 8 byte pointer means a 64-bit process, where the installer information sits under
            // the 32-bit Program Files folder, for example "C:\Program Files (x86)\".
            if (IntPtr.Size == 8)
            {
                os = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) +
                    " (x86)" + @"\";
            }
            else
            {
                os = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\";
            }

            // Gives "<Program Files>\InstallShield Installation Information\<productCode>\" with a
            // trailing backslash, so the file name can be added directly.
            string path = os + InstallshieldInfo.InstallationInformation + productCode + @"\";

            // Append the file name
            string filename = path + InstallshieldInfo.ExecutableName;


            // Setup to call uninstaller
            SHELLEXECUTEINFO ei = new SHELLEXECUTEINFO(filename);
            ei.Directory = path;
            // 5 is the show command passed to the shell for the launched window.
            ei.Show = 5; // Showing???  1= normal, 5=! activate to front on launch

            // On Windows 6.0 and later the "runas" verb asks for elevation, so the uninstaller
            // gets admin rights.
            if (IsVistaOS() == true)
            {     // stuff to check OS and pass runas data through and then execute as admin
                ei.Verb = "runas";
            }

            try
            {
                // The return value is not checked, and the call does not wait for the uninstaller
                // to finish.
                ShellExecuteEx(ref ei);
            }
            catch (SystemException)
            {
                // If things go poorly, we will eat the exception..
            }
        }
        #endregion Uninstall Helper Functions


        /// <summary>
        /// Function from Zenvato. Use in program code to check for Vista...
        /// </summary>
        /// <returns></returns>
        public static bool IsVistaOS()
        {
            Version ver = System.Environment.OSVersion.Version;
            // Any major version of 6 or higher counts, so newer Windows releases also return true.
            if (ver.Major < 6) // check for major We only need to know major 5.0 == xp, 6.0 = vista
            {   // if we haven't returned by now, you aren't using Vista
                return false;
            }

            return true;
        }

        public static bool IsQuantum(string flavor)
        {
            if (String.Compare(flavor, ZenvatoApp.QUANTUM_TRIAL, true) == 0)
            {
                return true;
            }

            return false;
        }

        public static bool IsCore(string flavor)
        {
            if (String.Compare(flavor, ZenvatoApp.PPAA_TRIAL, true) == 0)
            {
                return true;
            }

            return false;
        }
        #endregion Static Helper Functions

        #region Public Functions
        public virtual void Uninstall()
        {
            // Reads the ini file directly instead of using the cached ProductCode; an empty code
            // makes the uninstall silently do nothing.
            String productCode = GetZenvatoInstallationProductCode(this.IniPathname);
            ZenvatoApp.CallZenvatoUninstall(productCode);
        }
        #endregion Public Functions
    }
}
