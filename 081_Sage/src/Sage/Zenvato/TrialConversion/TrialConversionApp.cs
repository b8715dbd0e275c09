/*
 * A console program with two modes. If any argument contains BUILD_CAB, it packs every file under
 * the relative "Trial Support" folder except TrialConversion.exe into trial.cab and then deletes
 * the packed files. With exactly two arguments, a sales key and the source flavor code, it
 * converts an installed trial. It validates the key, waits for welvivio processes to end, and
 * extracts the cab's files to locations chosen by the target flavor. Then it rewrites registry
 * values, the ini serial number and shortcut names, restarts services and launches the program.
 * Initialize must run before the later steps, because they read the static flavor table, the
 * flavor codes and the ini paths it sets.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using System.Text;
using Mischel.CabDotNet;
using IWshRuntimeLibrary;

namespace Sage.Zenvato.TrialConversion
{
    /// <summary>
    /// Asserts view-and-modify registry rights on both hives, so permission demands from the
    /// registry calls below stop at this class.
    /// </summary>
    [RegistryPermission(SecurityAction.Assert, ViewAndModify = "HKEY_LOCAL_MACHINE")]
    [RegistryPermission(SecurityAction.Assert, ViewAndModify = "HKEY_CURRENT_USER")]
    class TrialConversionApp
    {
        #region Variables

        /// <summary>
        /// Shared services helper, used at the start and end of Main and for the network test.
        /// </summary>
        private static Pervasive10Install _pervasive10Install = new Pervasive10Install();

        /// <summary>
        /// Loaded in Initialize. It supplies ProgramPath and DataPath for every destination path,
        /// and takes the new serial number that SaveIniFile writes.
        /// </summary>
        private static ZenvatoIniFile _zenvatoIniFile = new ZenvatoIniFile();
        /// <summary>
        /// The same name is used twice: as the build output in the relative "Trial Support" folder,
        /// and as the extraction source under ProgramPath.
        /// </summary>
        private static string _cabFileName = "trial.cab";

        private static string _pchupDllFileName = "PchUp.dll";
        private static string _iniFileName = "230.ini";

        /// <summary>
        /// These read _pchupDllFileName and _iniFileName during static initialization, so those
        /// fields must stay declared above. Initialize prefixes the product ID, turning "PchUp.dll"
        /// into "PCWPchUp.dll" for flavor code PCW.
        /// </summary>
        private static StringBuilder _PAWPchupFile = new StringBuilder(_pchupDllFileName);
        private static StringBuilder _PAWIniFile = new StringBuilder(_iniFileName);

        /// <summary>
        /// Both remain None until Initialize. _PAWFlavor is the target flavor from the sales key,
        /// and _PAWSourceFlavor is the trial flavor named by args[1].
        /// </summary>
        private static FlavorManager.WelvivioProductTypeCode _PAWFlavor = FlavorManager.WelvivioProductTypeCode.None;
        private static FlavorManager.WelvivioProductTypeCode _PAWSourceFlavor = FlavorManager.WelvivioProductTypeCode.None;

        /// <summary>
        /// Null until Initialize. It is indexed by the numeric value of a product code.
        /// </summary>
        private static ExtendedFlavorIndexes[] _flavorIndexs = null;

        #endregion // End Variables

        #region Main and Main Methods

        private static void Main(string[] args)
        {
            // Runs before Initialize, so _PAWFlavor is still None here.
            StartZenvatoServices();

            // Build mode takes priority regardless of argument count.
            bool createCabFile = BuildCabFiles(args);
            if (createCabFile)
            {
                ThenBuildCabFiles();
            }
            else
            {
                // args[0] is the sales key and args[1] the source flavor code. With any other
                // count, nothing runs.
                if (args.Length == 2)
                {
                    // An exception in any step silently skips every later step. For example, a
                    // failure in UpdateRegistry means no ini save, no service restart and no
                    // launch.
                    try
                    {
                        Initialize(args);

                        // Blocks with no timeout until every welvivio process has ended, so its
                        // files are no longer in use.
                        WaitForZenvatoToExit();

                        PervasiveNetWorkTest();

                        // Returns after the library is writable or after 11 failed probes.
                        // Extraction runs either way.
                        CheckForPchupReady();
                        Thread.Sleep(1000); // wait for the pervasive files to write out.

                        // GetDestFileName depends on the flavor and ini state set by Initialize,
                        // so this must follow it.
                        CopyFilesFromCABFile();
                        UpdateRegistry();
                        SaveIniFile();
                        // Shortcut failures are kept separate so they never stop the service
                        // restart and launch.
                        try
                        {
                            UpdateShortCuts();
                        }
                        catch (Exception)
                        {
                        }
                        // Now runs with the converted flavor, unlike the call at the start of
                        // Main.
                        StartZenvatoServices();
                        Deinitialize();

                        // The launch waits until the user presses OK.
                        System.Windows.Forms.MessageBox.Show("Press OK to start Sage 50 Accounting.", "Sage 50 Accounting");

                        LaunchZenvato();
                    }
                    catch (Exception e)
                    {
                        //This is a "do nothing" block
                    }
                }
                else // Incorrect Usage
                {
                    foreach (string arg in args)
                    {

                    }
                }
            }
        }

        private static void StartZenvatoServices()
        {
            _pervasive10Install.StartZenvatoServices(_PAWFlavor);
        }

        #endregion // End Main and Main Methods

        #region CabDotNet Notifications

        /// <summary>
        /// Runs once per cab entry. The stored name is lowercased and mapped to a destination. A
        /// nonzero Result carries the handle of the new output file, and 0 is returned for entries
        /// that have no destination.
        /// </summary>
        public static void decomp_NotifyCopyFile(object sender, NotifyEventArgs e)
        {
            try
            {
                // Lowercasing lets GetDestFileName compare entry names with its lowercase expected
                // names.
                string destFileName = e.args.str1.ToLower();
                destFileName = GetDestFileName(destFileName);
                if (!string.IsNullOrEmpty(destFileName))
                {
                    // An existing target, which may be the read-only PchUp.dll from an earlier
                    // run, is made normal and deleted so it can be recreated.
                    FileInfo fi = new FileInfo(destFileName);
                    if (fi.Exists)
                    {
                        fi.Attributes = FileAttributes.Normal;
                        fi.Delete();
                    }

                    // Any exception in this method leaves Result at whatever it held before.
                    short err = 0;
                    IntPtr ptr = CabIO.FileOpen(destFileName, FileAccess.Write, FileShare.ReadWrite, FileMode.Create, ref err);
                    e.Result = (int)ptr;
                }
                else
                {
                    // Entries that match no rule in GetDestFileName end up here.
                    e.Result = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs after each extracted file is written. It closes the handle, then sets creation and
        /// write times from the cab's DOS date and time, and sets the file's attributes. Result is
        /// set to 1 only if all of that succeeds.
        /// </summary>
        public static void decomp_NotifyCloseFile(object sender, NotifyEventArgs e)
        {
            try
            {
                // At this point, we've got the file, so we start doing stuff to it
                string dest = e.args.str1.ToLower();
                dest = GetDestFileName(dest);

                short err = 0;
                // The handle is closed before the time and attribute calls, which act on the file
                // by path.
                CabIO.FileClose(e.args.FileHandle, ref err, null);

                DateTime dt;

                // Set correct file time/attributes

                dt = FCntl.DateTimeFromDosDateTime(e.args.FileDate, e.args.FileTime);
                System.IO.File.SetCreationTime(dest, dt);
                System.IO.File.SetLastWriteTime(dest, dt);

                // The cab's stored attributes, unless the check below replaces them.
                FileAttributes fa = FCntl.FileAttributesFromFAttrs(e.args.FileAttributes);
                // if this is pchup, lock it down
                if (dest.Contains(_pchupDllFileName))
                {
                    // Contains is case-sensitive. It matches because GetDestFileName rebuilds the
                    // PchUp path from _pchupDllFileName in its original case, whereas other
                    // destinations keep the lowercased entry name.
                    fa = FileAttributes.ReadOnly;
                }

                // If the file is locked, this will throw an error
                System.IO.File.SetAttributes(dest, fa);

                e.Result = 1;
            }
            catch (Exception)
            {
            }
        }
        #endregion // End CabDotNet Notifications

        #region Debug Methods

        /// <summary>
        /// These helpers carry Conditional("DEBUG"), so their calls, including argument evaluation,
        /// are dropped from non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private static void ProcessException(Exception e)
        {
            Console.ReadKey();
        }
        [Conditional("DEBUG")]
        private static void ProcessException(string e)
        {
            Console.ReadKey();
        }

        [Conditional("DEBUG")]
        static void ConsoleWriteMsg(string msg)
        {
            Console.WriteLine(msg);
        }

        [Conditional("DEBUG")]
        static void ConsoleWaitOnExit(string msg)
        {
            if (msg.Length > 0)
                Console.WriteLine(msg);
            Console.WriteLine("press any key for this program to exit");
            Console.ReadKey();
        }

        #endregion // End Debug Methods

        #region Make Trial.Cab

        // One method of creating the Trial.Cab file currently exists
        private static bool BuildCabFiles(string[] args)
        {
            bool result = false;
            args.ToString();
            // A case-sensitive substring test: an argument such as "/BUILD_CAB" also selects build
            // mode.
            foreach (string arg in args)
            {
                if (arg.Contains("BUILD_CAB"))
                {
                    result = true;
                    break;
                }

            }
            return result;
        }

        // Method is hard coded with a constant to build trial.cab
        private static void ThenBuildCabFiles()
        {
            // Stays null if an exception escapes before GetFiles, which skips the deletion loop
            // below.
            string[] fileNames = null;

            // Removes the previous cab first, so the GetFiles call below doesn't pack it into the
            // new one.
            if (System.IO.File.Exists(@"Trial Support\" + _cabFileName))
            {
                System.IO.File.Delete(@"Trial Support\" + _cabFileName);
            }

            // Disposing the compressor after FlushCabinet ends the build before any source file is
            // deleted.
            using (CabCompressor compressor = new CabCompressor())
            {
                compressor.CabInfo.CabName = _cabFileName;
                // With a cabinet limit of int.MaxValue and zero reserve areas, the settings leave
                // only the 900000 folder limit as a split point.
                compressor.CabInfo.MaxCabinetSize = int.MaxValue;
                compressor.CabInfo.MaxFolderSize = 900000;
                compressor.CabInfo.HeaderReserve = 0;
                compressor.CabInfo.FolderReserve = 0;
                compressor.CabInfo.DataReserve = 0;
                compressor.CabInfo.CabinetNumber = 1;
                compressor.CabInfo.DiskNumber = 0;
                compressor.CabInfo.SetId = 1101;
                compressor.CabInfo.DiskName = string.Empty;
                compressor.CabInfo.CabPath = @"Trial Support\";
                compressor.UserData = "";

                // Returns relative paths such as "Trial Support\PCWPchUp.dll", and each one
                // becomes both the source and the stored name.
                fileNames = Directory.GetFiles("Trial Support", "*.*", System.IO.SearchOption.AllDirectories);

                foreach (string fileName in fileNames)
                {
                    // Files are stored uncompressed. On extraction, GetDestFileName keeps only the
                    // last path segment of the stored name.
                    if(fileName.Contains("TrialConversion.exe") == false)
                        compressor.AddFile(fileName, fileName, false, FciCompression.None);
                }
                // Writes the cabinet before the source files are deleted below.
                compressor.FlushCabinet();
            }
            // The packed sources are deleted once the cab exists. The first failure ends the loop
            // silently and leaves the remaining files in place.
            if (null != fileNames)
            {
                try
                {
                    foreach (string fileName in fileNames)
                    {
                        if (fileName.Contains("TrialConversion.exe") == false)
                        {
                            FileInfo fi = new FileInfo(fileName);
                            if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                // XOR clears the flag here only because the test above confirmed
                                // it is set.
                                fi.Attributes ^= FileAttributes.ReadOnly;
                            }
                            fi.Delete();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Initialize and Deinitialize

        /// <summary>
        /// The order matters. The flavor table must be in place before GetFlavorTypeCode runs, and
        /// _PAWFlavor before PAWProductID and PAWSerialNumber.
        /// </summary>
        private static void Initialize(string[] args)
        {
            // The sales key is checked against the table from ConverterFlavorProvider.
            ProductKey salesKey = ProductKey.CreateSalesKey(args[0], new ConverterFlavorProvider());
            salesKey.Validate();

            // If AvailableFlavors isn't an ExtendedFlavorIndexes[] at runtime, this yields null.
            // The next line then throws, and the catch in Main skips the whole conversion.
            _flavorIndexs = salesKey.AvailableFlavors as ExtendedFlavorIndexes[];

            // The flavor code from the key becomes the target product code, and args[1] becomes
            // the source product code.
            _PAWFlavor = GetFlavorTypeCode(salesKey.Flavor);
            _PAWSourceFlavor = GetFlavorTypeCode(args[1]);

            // Each call inserts again, so this must run exactly once per process.
            _PAWPchupFile.Insert(0, PAWProductID);
            _PAWIniFile.Insert(0, PAWProductID);

            _zenvatoIniFile.LoadIniFile();
            // Only stored here. SaveIniFile writes it later.
            _zenvatoIniFile.SerialNumber = PAWSerialNumber;
        }


        private static void WaitForZenvatoToExit()
        {
            // Matches processes by name without the .exe extension.
            foreach (Process p in Process.GetProcessesByName("welvivio"))
            {
                // wait for Zenvato Window for Desktop process to end.
                p.WaitForExit();
            }
        }

        /// <summary>
        /// Probes whether the installed PchUp.dll can be opened for writing. A missing file counts
        /// as ready. Each failure waits 5 seconds, for up to 11 attempts, or about 55 seconds in
        /// all.
        /// </summary>
        private static void CheckForPchupReady()
        {
            int fileLockCheck = 0;
            bool fileNotLocked = false;
            // fileLockCheck runs from 0 to 10, allowing 11 attempts.
            while (fileNotLocked == false && fileLockCheck <= 10)
            {
                try
                {
                    FileInfo fi = new FileInfo(_zenvatoIniFile.ProgramPath + _pchupDllFileName);
                    if (fi.Exists)
                    {
                        // Clears the read-only flag set by an earlier extraction, so a write-open
                        // fails only when the file is actually locked.
                        fi.Attributes = FileAttributes.Normal;
                        // Opening and closing at once tests the lock without changing the
                        // contents.
                        fi.OpenWrite().Close();
                        fileNotLocked = true;
                    }
                    else
                    {
                        fileNotLocked = true;
                    }
                }
                catch (Exception)
                {
                    // Exceptions from the attribute change or the open both count as a locked
                    // file.
                    Thread.Sleep(5000);
                    ++fileLockCheck;
                }

            }
        }

        /// <summary>
        /// Extracts trial.cab through the two notify handlers above. Any exception is swallowed, so
        /// the registry and ini updates still run after a failed extraction.
        /// </summary>
        private static void CopyFilesFromCABFile()
        {
            try
            {
                //This method relies on the decomp_NotifyCopyFile and decomp_NotifyCloseFile
                //Mischel.CabDotNet sees these methods as delegates of
                using (CabDecompressor decompressor = new CabDecompressor())
                {
                    // The handlers must be attached before ExtractFiles, or entries would have no
                    // destination or close handling.
                    decompressor.NotifyCopyFile += new NotifyEventHandler(decomp_NotifyCopyFile);
                    decompressor.NotifyCloseFile += new NotifyEventHandler(decomp_NotifyCloseFile);
                    // Reads the cab from the installed program folder, not the relative build
                    // folder.
                    string filePath = _zenvatoIniFile.ProgramPath + @"Trial Support\" + _cabFileName;
                    decompressor.ExtractFiles(filePath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the Version value of the target flavor's application key, falling back to the
        /// version ID, and copies it into four update subkeys. It then removes the trial keys.
        /// </summary>
        private static void UpdateRegistry()
        {
            string IDVersion = FlavorManager.GetVersionID().ToString();
            string keyName = GetFlavorCode(_PAWSourceFlavor == FlavorManager.WelvivioProductTypeCode.QuantumAccountant ? 13 : (int)_PAWSourceFlavor) + " " + IDVersion;
            // The key is named after the target flavor's code, for example "PCW " plus the version
            // ID, under the Applications key.
            keyName = GetFlavorCode((int)_PAWFlavor) + " " + IDVersion;

            string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Zenvato\Applications";
            keyName = key + @"\" + keyName;

            // GetValue returns the "" default when the value is missing and null when the key is
            // missing. IsNullOrEmpty covers both cases.
            string Value = (string)Microsoft.Win32.Registry.GetValue(keyName, "Version", "");
            if (string.IsNullOrEmpty(Value))
            {
                Value = IDVersion;
            }

            // Registry.SetValue creates the subkey if it doesn't exist yet.
            Microsoft.Win32.Registry.SetValue(key + @"\Online Update 1 for Zenvato" + IDVersion, "Version", Value, Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(key + @"\Online Update 2 for Zenvato" + IDVersion, "Version", Value, Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(key + @"\Online Update 3 for Zenvato" + IDVersion, "Version", Value, Microsoft.Win32.RegistryValueKind.String);
            Microsoft.Win32.Registry.SetValue(key + @"\Online Update for PAW " + IDVersion, "Version", Value, Microsoft.Win32.RegistryValueKind.String);

            // Runs last, after the update subkeys have been written.
            RemoveTrialRunKey();
        }

        /// <summary>
        /// Called after a trial version is converted to the licensed version. Deletes the registry entries related 
        /// to the trial. Zenvato will no longer attempt to launch the TrialLicenseUtility.exe.
        /// </summary>
        private static void RemoveTrialRunKey()
        {
            // Remove saleskey from pregenerated registry
            try
            {
                // DeleteValue throws ArgumentException, a SystemException, when a value is
                // missing. So if SalesKey is absent, serialnumber is not deleted either.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Zenvato\\Version\\18", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (key != null)
                    {
                        key.DeleteValue("SalesKey");
                        key.DeleteValue("serialnumber");
                    }
                }
            }
            catch (SystemException)
            {
                // Encountered an error while attempting to modify the registry.
            }

            // Remove the Trial Run key added during the install process
            try
            {
                // A separate try block, so a failure above doesn't stop the removal of the Run
                // entry.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (key != null)
                    {
                        key.DeleteValue("TrialLicenseUtility");
                    }
                }
            }
            catch (SystemException)
            {
                // Do nothing, unable to delete the registry key and therefore 
                // Zenvato will attempt to continuously launch the TrialLicenseUtility.
            }
        }

        /// <summary>
        /// Indexed by the enum's numeric value, so table positions in ConverterFlavorProvider must
        /// equal WelvivioProductTypeCode values.
        /// </summary>
        private static string GetRegistryKey(int index)
        {
            return _flavorIndexs[index].RegKeyName;
        }

        /// <summary>
        /// A code outside the table's range throws IndexOutOfRangeException.
        /// </summary>
        private static string GetFlavorCode(int index)
        {
            return _flavorIndexs[index].FlavorCode;
        }

        /// <summary>
        /// Renames all-users shortcuts and their folders from the source flavor's shortcut text to
        /// the target's. For example, a link named "&lt;source text&gt;.lnk" in a folder whose name
        /// contains the source text is moved to a folder and file using the target text. Its
        /// description is then set to the target text.
        /// </summary>
        private static void UpdateShortCuts()
        {
            try
            {
                // Index 13 is the PTXT entry, the 14th in the table, so a QuantumAccountant source
                // always uses PTXT's shortcut text.
                string find = _flavorIndexs[_PAWSourceFlavor == FlavorManager.WelvivioProductTypeCode.QuantumAccountant ? 13 : (int)_PAWSourceFlavor].ShortCutText;
                string replace = _flavorIndexs[(int)_PAWFlavor].ShortCutText;

                // Lists every .lnk under ALLUSERSPROFILE, recursively, before any renames are
                // made.
                string[] list = Directory.GetFiles(Environment.GetEnvironmentVariable("ALLUSERSPROFILE"), @"*.lnk", System.IO.SearchOption.AllDirectories);

                foreach (string lnkFile in list)
                {
                    // A folder move in an earlier pass can make later entries in the list stale,
                    // so missing paths are skipped.
                    if (!System.IO.File.Exists(lnkFile))
                        continue;
                    try
                    {
                        WshShellClass wsh = new WshShellClass();
                        // The link must be named exactly after the source text, e.g.
                        // "...\<text>.lnk".
                        bool doChange = lnkFile.Contains(find + @".lnk");
                        if (doChange)
                        {
                            FileInfo fi = new FileInfo(lnkFile);
                            string newFileName = lnkFile.Replace(find, replace);
                            DirectoryInfo di = new DirectoryInfo(fi.DirectoryName);
                            // The folder is moved only if its full path contains the source text.
                            string newDirName = fi.DirectoryName.Replace(find, replace);
                            if (di.FullName.CompareTo(newDirName) != 0)
                                di.MoveTo(newDirName);
                            if (!Directory.Exists(newDirName))
                                Directory.CreateDirectory(newDirName);


                            // Every link in the folder named after the source text is renamed and
                            // gets the target text as its description.
                            foreach (string file in Directory.GetFiles(newDirName, find + @".lnk"))
                            {
                                newFileName = file.Replace(find, replace);
                                fi = new FileInfo(file);
                                fi.MoveTo(newFileName);
                                // Loads the link that was just moved, so Save writes the new
                                // description into it.
                                IWshShortcut link = (IWshShortcut)wsh.CreateShortcut(newFileName);
                                link.Description = replace;
                                link.Save();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Swallow this, it just means we couldn't read a shortcut file
                        // That's OK, we're just doing file name tweaking
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Persists the ini data, including the serial number set in Initialize.
        /// </summary>
        private static void SaveIniFile()
        {
            _zenvatoIniFile.SaveIniFile();
        }

        private static void RenameSampleCompanyDir()
        {
            string shortCutText = _flavorIndexs[(int)_PAWFlavor].ShortCutText;
            switch (_PAWFlavor)
            {
                default:
                    break;
                case FlavorManager.WelvivioProductTypeCode.Pro:
                    RenameDirectory("BCSA", "BCS");
                    break;
                case FlavorManager.WelvivioProductTypeCode.Complete:
                    RenameDirectory("BCSC", "BCS");
                    break;
                case FlavorManager.WelvivioProductTypeCode.Premium:
                case FlavorManager.WelvivioProductTypeCode.Care:
                    RenameDirectory("BCSP", "BCS");
                    break;
                case FlavorManager.WelvivioProductTypeCode.Distribution:
                    RenameDirectory("!_SBDD", "!_SBD");
                    break;
                case FlavorManager.WelvivioProductTypeCode.Manufacturing:
                    RenameDirectory("!_SBDM", "!_SBD");
                    break;
            }
        }

        private static void RenameDirectory(string dirName, string newDirName)
        {
            try
            {
                Directory.Move(ZenvatoPaths.DataPath + dirName, ZenvatoPaths.DataPath + newDirName);
            }
            catch (Exception)
            {
                // Directory move has failed (or directory did not exist).
            }
        }

        private static void InitData()
        {
            string pervasivePath = GetPervasivePath();
            Process process = new Process();
            try
            {
                Decoder decoder = new UTF8Encoding().GetDecoder();
                byte[] bytes = Convert.FromBase64String("LWEgNFRFQzJEWDlCUURBWjgySjNCTjM2TFRU");
                char[] chars = new char[decoder.GetCharCount(bytes, 0, bytes.Length)];
                decoder.GetChars(bytes, 0, bytes.Length, chars, 0);
                process.StartInfo.Arguments = new string(chars);

                bytes = Convert.FromBase64String("Y2xpbGNhZG0uZXhl");
                chars = new char[decoder.GetCharCount(bytes, 0, bytes.Length)];
                decoder.GetChars(bytes, 0, bytes.Length, chars, 0);
                process.StartInfo.FileName = pervasivePath + new string(chars);

            }
            catch (Exception)
            {
                
            }
            process.StartInfo.CreateNoWindow = true;
            process.Start();
        }
        private static string GetPervasivePath()
        {
            string installDir = "";
            string samplePath = @"Software\Pervasive Software\Products\";
            string workGroupDir = @"Pervasive.SQL Workgroup\InstallInfo";  // ClientServer
            string standAloneDir = @"Pervasive.SQL Client\InstallInfo"; // StandAlone version
            RegistryKey pathKey = Registry.LocalMachine.OpenSubKey(samplePath + @"\" + workGroupDir);
            if (null == pathKey)
            {
                pathKey = Registry.LocalMachine.OpenSubKey(samplePath + @"\" + standAloneDir);
            }
            if (null != pathKey)
            {
                installDir = pathKey.GetValue("InstallDir", "").ToString() + @"\bin\";
            }
            return installDir;
        }
        private static void Deinitialize()
        {
        }

        #endregion // End Initialize and Deinitialize

        #region Utility Methods

        /// <summary>
        /// Starts the program from the ini ProgramPath without waiting, so this tool exits right
        /// after.
        /// </summary>
        private static void LaunchZenvato()
        {
            Process process = new Process();
            process.StartInfo.FileName = _zenvatoIniFile.ProgramPath + @"\welvivio.exe";
            process.StartInfo.Verb = "Open";
            process.Start();
        }

        /// <summary>
        /// Maps a lowercased cab entry name to its install path, or returns null to skip the entry.
        /// Only the last path segment counts. For example, for a Manufacturing target, "trial
        /// support\peachmfg.chm" goes to HelpPath + "peachmfg.chm", while "welvivio.chm" returns
        /// null.
        /// </summary>
        private static string GetDestFileName(string fileName)
        {
            string outFileName = null;

            FileInfo fi = new FileInfo(fileName);
            // Uppercasing both sides makes the PchUp match ignore case.
            string fileExt = fi.Extension.ToUpper();
            string file = fi.Name.ToUpper();
            string pchup = _PAWPchupFile.ToString().ToUpper();
            string ini = _PAWIniFile.ToString().ToUpper();

            // Only the PchUp library carrying the target's prefix matches, and it is installed
            // without the prefix. For PCW, "PCWPCHUP.DLL" becomes ProgramPath + "PchUp.dll".
            if (String.Compare(file, pchup) == 0)
            {
                // Pchup.dll goes to programpath, always
                outFileName = _zenvatoIniFile.ProgramPath + @"" + _pchupDllFileName;
            }
            else
                if (string.Compare(".CHM", fileExt) == 0)
                {
                    // Most flavors accept only their own help file. Care and QuantumAccountant
                    // accept every .chm.
                    switch (_PAWFlavor)
                    {
                        default:
                            outFileName = ReturnCorrectHelpFile("welvivio.chm", fi.Name.ToLower());
                            break;
                        // Care and QuantumAccountant keep every help file under its own name.
                        case FlavorManager.WelvivioProductTypeCode.Care:
                        case FlavorManager.WelvivioProductTypeCode.QuantumAccountant:
                            outFileName = HelpPath + fi.Name;
                            break;
                        case FlavorManager.WelvivioProductTypeCode.Manufacturing:
                            outFileName = ReturnCorrectHelpFile("peachmfg.chm", fi.Name.ToLower());
                            break;
                        case FlavorManager.WelvivioProductTypeCode.Distribution:
                            outFileName = ReturnCorrectHelpFile("peachdis.chm", fi.Name.ToLower());
                            break;
                        case FlavorManager.WelvivioProductTypeCode.Construction:
                            outFileName = ReturnCorrectHelpFile("peachcon.chm", fi.Name.ToLower());
                            break;
                        case FlavorManager.WelvivioProductTypeCode.Manex:
                            outFileName = ReturnCorrectHelpFile("pchquan.chm", fi.Name.ToLower());
                            break;
                    }
                }
                else
                    if (string.Compare(".ZIP", fileExt) == 0)
                    {
                        // With no default case, flavors not listed here, such as First, leave
                        // report zips unextracted. Files with any other extension are skipped as
                        // well.
                        switch (_PAWFlavor)
                        {
                            case FlavorManager.WelvivioProductTypeCode.Care:
                            case FlavorManager.WelvivioProductTypeCode.QuantumAccountant:
                                outFileName = ReportsPath + fi.Name; ;
                                break;
                            case FlavorManager.WelvivioProductTypeCode.Pro:
                                outFileName = ReturnCorrectReportFile("pawreports.zip", fi.Name.ToLower());
                                break;
                            case FlavorManager.WelvivioProductTypeCode.Manufacturing:
                                outFileName = ReturnCorrectReportFile("ppamreports.zip", fi.Name.ToLower());
                                break;
                            case FlavorManager.WelvivioProductTypeCode.Distribution:
                                outFileName = ReturnCorrectReportFile("ppadreports.zip", fi.Name.ToLower());
                                break;
                            case FlavorManager.WelvivioProductTypeCode.Construction:
                                outFileName = ReturnCorrectReportFile("ppacreports.zip", fi.Name.ToLower());
                                break;
                            case FlavorManager.WelvivioProductTypeCode.Manex:
                                outFileName = ReturnCorrectReportFile("ptxreports.zip", fi.Name.ToLower());
                                break;
                            case FlavorManager.WelvivioProductTypeCode.Complete:
                                outFileName = ReturnCorrectReportFile("pcwreports.zip", fi.Name.ToLower());
                                break;
                            case FlavorManager.WelvivioProductTypeCode.Premium:
                                outFileName = ReturnCorrectReportFile("ppareports.zip", fi.Name.ToLower());
                                break;
                        }
                    }

            return outFileName;
        }

        /// <summary>
        /// Compares case-sensitively, so callers pass the lowercased name. A mismatch returns null,
        /// which makes the notify handler skip the entry.
        /// </summary>
        private static string ReturnCorrectFile(string expectedFile, string file, string path)
        {
            if (string.Compare(expectedFile, file) == 0)
            {
                return path + file;
            }
            return null;
        }

        private static string ReturnCorrectReportFile(string expectedFile, string file)
        {
            return ReturnCorrectFile(expectedFile, file, ReportsPath);
        }

        private static string ReturnCorrectHelpFile(string expectedFile, string file)
        {
            return ReturnCorrectFile(expectedFile, file, HelpPath);
        }

        /// <summary>
        /// Looks up a flavor code's product type with a case-sensitive match. The first match wins,
        /// so "PTXA" and "PTXT" both give QuantumAccountant. Unknown codes give None.
        /// </summary>
        private static FlavorManager.WelvivioProductTypeCode GetFlavorTypeCode(string flavorStr)
        {
            FlavorManager.WelvivioProductTypeCode result = FlavorManager.WelvivioProductTypeCode.None;

            // _flavorIndexs must already be set. A null table throws here.
            foreach (ExtendedFlavorIndexes index in _flavorIndexs)
            {
                if (index.FlavorCode.CompareTo(flavorStr) == 0)
                {
                    result = index.ProductCode;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Delegates the network check to the shared helper.
        /// </summary>
        private static void PervasiveNetWorkTest()
        {
            _pervasive10Install.PervasiveNetWorkTest();
        }

        /// <summary>
        /// The reports folder under the ini data path.
        /// </summary>
        private static string ReportsPath
        {
            get
            {
                if (_zenvatoIniFile != null)
                {
                    return _zenvatoIniFile.DataPath + @"Reports\";
                }
                return null;
            }
        }

        private static string HelpPath
        {
            get
            {
                if (_zenvatoIniFile != null)
                {
                    return _zenvatoIniFile.ProgramPath + @"Help\";
                }
                return null;
            }
        }

        /// <summary>
        /// The target's flavor code, taken from the table position equal to its product code. Null
        /// while the flavor is None.
        /// </summary>
        private static string PAWProductID
        {
            get
            {
                if (_PAWFlavor != FlavorManager.WelvivioProductTypeCode.None)
                {
                    return _flavorIndexs[(int)_PAWFlavor].FlavorCode;
                }

                return null;
            }
        }

        /// <summary>
        /// The target's serial number, or an empty string while the flavor is None.
        /// </summary>
        private static string PAWSerialNumber
        {
            get
            {
                if (_PAWFlavor != FlavorManager.WelvivioProductTypeCode.None)
                {
                    return _flavorIndexs[(int)_PAWFlavor].SerialNo;
                }

                return string.Empty;
            }
        }

        #endregion // End Utility Methods

        #region Public Methods

        /// <summary>
        /// Setting this changes only _iniFileName. _PAWIniFile was built from the old value during
        /// static initialization.
        /// </summary>
        public static string IniFile
        {
            get { return _iniFileName; }
            set { _iniFileName = value; }
        }

        public static ZenvatoIniFile ZenvatoIniFile
        {
            get { return _zenvatoIniFile; }
        }

        public static FlavorManager.WelvivioProductTypeCode PAWSourceFlavor
        {
            get { return _PAWSourceFlavor; }
        }

        public static FlavorManager.WelvivioProductTypeCode PAWFlavor
        {
            get { return _PAWFlavor; }
        }

        /// <summary>
        /// True only when the target's flavor code is PTX or PTXA. With no flavor set, PAWProductID
        /// is null and matches neither.
        /// </summary>
        internal static bool IsQuantumFlavor()
        {
            return PAWProductID == "PTX" || PAWProductID == "PTXA";
        }

        #endregion
    }
}
