/*
 * Runs a WPF support window for a forms program. Its buttons open the program's folders and INI
 * files in Explorer or Notepad, copy its logs to the clipboard, zip and upload support files, and
 * build a desktop shortcut with an INI that starts a form in a chosen mode. Most buttons stay
 * disabled unless the process was started with /cfg, or until Reload finds a config. Gathering
 * runs on a worker thread that zips files through GetFile and then calls UploadFile, which sends
 * dialogs and progress-bar updates back through the Dispatcher. A failed upload falls back to
 * opening the zip in Explorer and a support page in a browser.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Linq;
using System.Collections.Specialized;
using IWshRuntimeLibrary;
using File = System.IO.File;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System.Threading;
using System.ComponentModel;

namespace ErrorReport
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window


    {
        /// <summary>
        /// Shared source of every path, company value, vendor code and config check used below;
        /// each handler asks it again rather than caching results.
        /// </summary>
        FilePathsFunction FilePath = new FilePathsFunction();
        /// <summary>
        /// Fills the zip in GatherFiles; it receives the progress bar so it can report progress
        /// while it runs.
        /// </summary>
        GatherFiles GetFile = new GatherFiles();

        public MainWindow()
        {

            // Named controls do not exist until InitializeComponent runs, so this call must come
            // before NoConfigOptions touches any button.
            InitializeComponent();
            // When an update is forced, the window only runs FixUpdate with every button disabled;
            // none of the argument or config handling below takes place.
            if (FilePath.forceUpdate)
            {
                NoConfigOptions();
                FilePath.LogToFile("Forcing Update");
                FilePath.FixUpdate();
            }
            else
            {
                String[] arguments = Environment.GetCommandLineArgs();
                // Argument matching ignores case, so /CFG and /cfg both count; without this switch
                // the buttons start disabled even if a config exists, and Reload is the only way
                // to enable them.
                if (Array.FindIndex(arguments, p => p.Equals("/cfg", StringComparison.CurrentCultureIgnoreCase)) == -1)
                {
                    NoConfigOptions();
                }

                if (FilePath.ConfigAvailable())
                {
                    // Deletes any archive left in the temp folder by an earlier gather, so the
                    // next gather starts from a fresh file at the same path.
                    string filePath = Path.Combine(Path.GetTempPath(), FilePath.CSDataASD());
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    // With /permissions the process only shows the requirements dialog and then
                    // shuts down; the main window's buttons are never used.
                    if (Array.FindIndex(arguments, p => p.Equals("/permissions", StringComparison.CurrentCultureIgnoreCase)) != -1)
                    {
                        OpenRequirements();
                        Application.Current.Shutdown();
                    }
                }
            }
        }

        /// <summary>
        /// Puts the window into its locked state: every action button is disabled, and Reload is
        /// shown in the Log button's place. BtnReload_Click is the exact reverse.
        /// </summary>
        private void NoConfigOptions()
        {
            this.btnProgramData.IsEnabled = false;
            this.btnCompany.IsEnabled = false;
            this.btnGather.IsEnabled = false;
            this.btnLocalAppData.IsEnabled = false;
            this.btnLog.IsEnabled = false;
            this.btnProgramFiles.IsEnabled = false;
            this.btnSettings.IsEnabled = false;
            this.btnRemoveBanner.IsEnabled = false;
            this.btnSupport.IsEnabled = false;
            this.btnBratalinTemp.IsEnabled = false;
            this.btnPermissions.IsEnabled = false;
            this.btnHistory.IsEnabled = false;

            this.btnUpload.IsEnabled = false;
            this.btnReload.IsEnabled = false;
            // Reload is visible but still disabled here; only Window_KeyDown enables it.
            this.btnReload.Visibility = Visibility.Visible;
            this.btnLog.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Builds a desktop shortcut and a matching INI under
        /// Desktop\BratalinHistory\&lt;Country&gt;\&lt;EIN without hyphens&gt;. The shortcut starts
        /// aatrixforms.exe with /V, /CFG and /key arguments. Nothing is written if the country
        /// dialog is cancelled or no vendor code is chosen.
        /// </summary>
        private void BtnHistory_Click(object sender, RoutedEventArgs e)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "BratalinHistory");
            CountrySelector country = new CountrySelector();
            country.ShowDialog();
            if (country.DialogResult.HasValue)
            {
                if (country.DialogResult.Value)
                {
                    // Later steps read the keys Country, FilingType, FormName and AUF from this
                    // dictionary, so the selector must supply all four.
                    Dictionary<string, string> users = country.getResults();

                    // Hyphens are removed so the EIN can serve as a folder name and as the digit
                    // source for the MCC050 key below.
                    string einNumber = FilePath.CompanyEIN().Replace("-", "");
                    path = Path.Combine(path, users["Country"], einNumber);
                    Directory.CreateDirectory(path);

                    string key = "";
                    string vendorcode = FilePath.VendorCode;
                    // The VendorCodeNotFound sentinel sends the code to the VC_* files in the
                    // current directory to find a vendor code.
                    if (vendorcode == "VendorCodeNotFound")
                    {
                        VendorCodeSeletor vendorSeletor = new VendorCodeSeletor();
                        // Each VC_* file name without its extension gives the six characters after
                        // its third one, e.g. VC_ABC123.ini gives ABC123.
                        var multipleVendorCodes = Directory.EnumerateFiles(Directory.GetCurrentDirectory(), "VC_*.*").Select(Path.GetFileNameWithoutExtension).Select(v => v.Substring(3, 6)).ToArray();
                        // With zero or several candidates the user picks from a list; cancelling
                        // or closing that list sets the code to empty, which skips shortcut
                        // creation. A single match is used without asking.
                        if (multipleVendorCodes.Length != 1)
                        {
                            vendorSeletor.VendorList(multipleVendorCodes);
                            vendorSeletor.ShowDialog();
                            if (vendorSeletor.DialogResult.HasValue)
                            {
                                if (vendorSeletor.DialogResult.Value)
                                {
                                    vendorcode = vendorSeletor.getVendorCode();
                                }
                                else
                                {
                                    vendorcode = "";
                                }
                            }
                            else
                            {
                                vendorcode = "";
                            }
                        }
                        else
                        {
                            vendorcode = multipleVendorCodes[0];
                        }
                    }

                    if (vendorcode != "")
                    {
                        // Chooses the /key argument. Some codes share a key stored in the
                        // resources, PTW008 asks the user for one, MCC050 derives one from the
                        // EIN, and any other code gets code + EIN + a run of asterisks.
                        switch (vendorcode)
                        {
                            case "STL032":
                            case "SNP031":
                                key = Properties.Resources.ResourceManager.GetString("STLKey");
                                break;

                            case "SUR041":
                            case "SCW044":
                            case "SDW046":
                                key = Properties.Resources.ResourceManager.GetString("DUMBKey");
                                break;

                            case "MAS026":
                                key = Properties.Resources.ResourceManager.GetString("MASKey");
                                break;

                            case "SMB029":
                                key = Properties.Resources.ResourceManager.GetString("SMBKey");
                                break;

                            case "PTW008":
                                VendorKeyEntry vendor = new VendorKeyEntry();
                                vendor.ShowDialog();
                                if (vendor.DialogResult.HasValue)
                                {
                                    if (vendor.DialogResult.Value)
                                    {
                                        // If this dialog is cancelled, the key stays empty and
                                        // vendorcode is cleared; the shortcut below is still
                                        // written with those values.
                                        key = vendor.getVendorKey();
                                    }
                                    else
                                    {
                                        vendorcode = "";
                                    }
                                }
                                break;

                            case "MCC050":
                                // Needs an EIN of at least nine characters after hyphen removal.
                                // Only positions 1–8 are used, so the first digit never appears in
                                // the key.
                                char[] digits = einNumber.ToArray();

                                // Joins four eight-digit blocks: positions 8→1, 1→8, 5–8 then 1–4,
                                // and 8→1 again. For EIN 123456789 this gives 98765432 23456789
                                // 67892345 98765432, run together as 32 characters.
                                key = digits[8].ToString() + digits[7].ToString() + digits[6].ToString() + digits[5].ToString() + digits[4].ToString() + digits[3].ToString() + digits[2].ToString() + digits[1].ToString() +
                                        digits[1].ToString() + digits[2].ToString() + digits[3].ToString() + digits[4].ToString() + digits[5].ToString() + digits[6].ToString() + digits[7].ToString() + digits[8].ToString() +
                                        digits[5].ToString() + digits[6].ToString() + digits[7].ToString() + digits[8].ToString() + digits[1].ToString() + digits[2].ToString() + digits[3].ToString() + digits[4].ToString() +
                                        digits[8].ToString() + digits[7].ToString() + digits[6].ToString() + digits[5].ToString() + digits[4].ToString() + digits[3].ToString() + digits[2].ToString() + digits[1].ToString();
                                break;

                            default:
                                key = vendorcode + einNumber;
                                key += "*****************";
                                break;
                        }

                        WshShell shell = new WshShell(); //Create a new WshShell Interface
                        // The file name is just the filing type for History mode and
                        // FormName+FilingType otherwise, e.g. W2 + Normal gives W2Normal.lnk and
                        // W2Normal.ini.
                        string formName = users["FilingType"];
                        if (users["FilingType"] != "History")
                        {
                            formName = users["FormName"] + formName;
                        }
                        IWshShortcut link = shell.CreateShortcut(Path.Combine(path, formName + ".lnk")) as IWshShortcut; //Link the interface to our shortcut
                        // The /CFG path is quoted because Desktop paths can contain spaces; the
                        // INI it names is written below, after the shortcut is saved.
                        link.Arguments = "/V " + vendorcode + " /CFG \"" + Path.Combine(path, formName + ".ini") + "\" /key " +  key; //Add command line arguments
                        link.TargetPath = Path.Combine(FilePath.ProgramFiles(), "aatrixforms.exe"); //Target path of your application
                        link.Save(); //Save the shortcut

                        //Create new IniFile based on current path and form name
                        IniFile Ini = new IniFile(Path.Combine(path, formName + ".ini"));
                        string programDoresFolder = FilePath.CompanyDir();
                        // The trailing separator is needed because Path.GetDirectoryName would
                        // otherwise drop the last folder instead of returning the full path.
                        if (!programDoresFolder.EndsWith(@"\"))
                            programDoresFolder += @"\";

                        // If the company folder ends in a six-character segment, that segment is
                        // cut off. For example, C:\Data\ABC123\ becomes C:\Data\, because the cut
                        // is made six characters before the final backslash.
                        if (Path.GetDirectoryName(programDoresFolder).Split(Path.DirectorySeparatorChar).Last().Length == 6)
                            programDoresFolder = programDoresFolder.Substring(0, programDoresFolder.LastIndexOf(@"\") - 6);
                        Ini.Write("CONFIG", "Company", FilePath.CompanyEIN());
                        Ini.Write("CONFIG", "CompanyDir", programDoresFolder);
                        // Mode is History only for that filing type; every other filing type is
                        // written as Normal.
                        Ini.Write("CONFIG", "Mode", users["FilingType"] == "History" ? users["FilingType"] : "Normal");
                        // Canada in History mode always uses a fixed form name; every other
                        // combination uses the form chosen in the dialog.
                        if (users["FilingType"] == "History" && users["Country"] == "Canada")
                            Ini.Write("CONFIG", "Form", "T4_OFFICIAL_FORM");
                        else
                            Ini.Write("CONFIG", "Form", users["FormName"]);

                        Ini.Write("CONFIG", "DataFile", users["AUF"]);

                        MessageBox.Show("Shortcut Created: " + path, "Shortcut Created");
                    }
                }
            }
        }

        // CTRL + SHIFT + ` enables the Reload Configuration button
        private void BtnReload_Click(object sender, RoutedEventArgs e)
        {

            // Reload unlocks the window only if FilePath now finds a config; otherwise everything
            // stays disabled and a message is shown.
            if (FilePath.ConfigAvailable())
            {


                this.btnProgramData.IsEnabled = true;
                this.btnCompany.IsEnabled = true;
                this.btnGather.IsEnabled = true;
                this.btnLocalAppData.IsEnabled = true;
                this.btnLog.IsEnabled = true;
                this.btnProgramFiles.IsEnabled = true;
                this.btnSettings.IsEnabled = true;
                this.btnRemoveBanner.IsEnabled = true;
                this.btnSupport.IsEnabled = true;
                this.btnBratalinTemp.IsEnabled = true;
                this.btnPermissions.IsEnabled = true;
                this.btnHistory.IsEnabled = true;

                this.btnUpload.IsEnabled = true;
                this.btnReload.IsEnabled = false;
                // Hides Reload and shows Log in the same spot, undoing the swap made by
                // NoConfigOptions.
                this.btnReload.Visibility = Visibility.Hidden;
                this.btnLog.Visibility = Visibility.Visible;
            }
            else
            {
                MessageBox.Show("No config INI found", "Config unavailable");
            }
        }

        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            FilePath.FixUpdate();
        }
        /// <summary>
        /// Puts whichever of the two log files exist onto the clipboard as a file list, so they can
        /// be pasted into Explorer or an email.
        /// </summary>
        private void BtnLog_Click(object sender, RoutedEventArgs e)
        {

            IDataObject data = new DataObject();
            string filepath = Path.Combine(FilePath.ProgramData(), "BratalinForms.log");
            string filepath2 = Path.Combine(FilePath.ProgramData(), "BratalinACA.log");
            StringCollection files = new StringCollection();

            if (File.Exists(filepath))
            {
                files.Add(filepath);
            }
            if (File.Exists(filepath2))
            {
                files.Add(filepath2);
            }
            Clipboard.SetFileDropList(files);
        }



        /// <summary>
        /// Uploads a zip the user picks instead of a newly gathered one. This call runs on the UI
        /// thread, so the Dispatcher.Invoke calls inside UploadFile run at once.
        /// </summary>
        private void BtnUpload_Click(object sender, RoutedEventArgs e)
        {
            // Hiding Gather while the bar is shown blocks a second gather; UploadFile's final
            // step, or the cancel branch here, restores both.
            btnGather.Visibility = System.Windows.Visibility.Hidden;
            proBar.Visibility = Visibility.Visible;
            var browse = new Microsoft.Win32.OpenFileDialog();
            browse.Filter = "Zip File| *.ZIP";
            bool? userClickedOk = browse.ShowDialog();
            if (userClickedOk == true)
            {
                string uploadPath = browse.FileName;
                UploadFile(uploadPath);
            }
            else
            {
                MessageBox.Show("No File Selected");
                btnGather.Visibility = System.Windows.Visibility.Visible;
                proBar.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Asks for a target URL, then streams the file to it with an HTTP PUT. Any failure,
        /// including a missing URL, ends in the catch block's manual fallback. The progress bar is
        /// reset at the end in every case.
        /// </summary>
        private void UploadFile(string uploadFile)
        {
            try
            {
                string fileein = FilePath.CompanyEIN();

                string url = null;

                // Runs on the UI thread because this method is also called from the gather worker
                // thread, and WPF dialogs and controls belong to the UI thread.
                this.Dispatcher.Invoke(() =>
                {
                    SupportUrl supportURl = new SupportUrl();

                    bool? userClickedOk = supportURl.ShowDialog();
                    if (userClickedOk == true)
                    {
                        url = supportURl.getUrl();
                    }
                    proBar.Value = 0;
                });

                if (!String.IsNullOrEmpty(url))
                {
                    // Get the object used to communicate with the server.
                    HttpWebRequest ftpWebRequest = WebRequest.Create(url) as HttpWebRequest;

                    ftpWebRequest.Method = "PUT";
                    // Ten minutes, in milliseconds, so large archives have time to transfer.
                    ftpWebRequest.Timeout = 600000;

                    using (Stream rs = ftpWebRequest.GetRequestStream())
                    {
                        byte[] buffer = new byte[8000];
                        using (FileStream fileStream = new FileStream(uploadFile, FileMode.Open, FileAccess.Read))
                        {
                            int bytesSent = 0;
                            int iteractions = 0;
                            // The number of 8,000-byte chunks per one percent of progress. For an
                            // 8,000,000-byte file this is 1,000 chunks / 100 = 10, so the bar
                            // rises one step every 10 chunks. For files under 800,000 bytes the
                            // quotient is 0; the counter starts at 1 and never matches it, so the
                            // bar does not move.
                            long iinteractionsEqual = fileStream.Length / buffer.Length / 100;
                            int progressbarValue = 0;
                            while ((bytesSent = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                iteractions++;
                                rs.Write(buffer, 0, bytesSent);
                                if (iteractions == iinteractionsEqual)
                                {
                                    iteractions = 0;
                                    // Caps the bar at 100, because integer division can leave more
                                    // chunk groups than percent steps.
                                    if (progressbarValue < 100)
                                    {
                                        progressbarValue += 1;
                                        this.Dispatcher.Invoke(() =>
                                        {
                                            proBar.Value = progressbarValue;
                                        });

                                    }
                                }
                            }
                        }
                    }
                    // GetResponse sends the finished request and waits for the server. An error
                    // status raises a WebException, which sends control to the catch block; the
                    // response body itself is ignored.
                    using (WebResponse response = ftpWebRequest.GetResponse())
                    {
                    }
                }
                else
                {
                    // Thrown on purpose when no URL was given, so a cancelled URL dialog leads to
                    // the same manual-upload fallback as a failed transfer.
                    throw new ArgumentNullException();
                }

                MessageBox.Show("Gathering Files Complete");
            }
            catch (Exception ee)
            {
                MessageBox.Show("Unable to upload files. Please upload manually");
                // Opens Explorer with the zip selected, so the user can attach it by hand on the
                // portal opened next.
                OpenExplorer("/select ,\"" + uploadFile + "\"");
                string program = @"iexplore";
                // The portal address ends in the lowercase vendor code, so each vendor gets its
                // own page.
                string url = "http://portal.support-vendor.example/portal/" + FilePath.VendorCode.ToLower();
                OpenProcess(program, url);
                FilePath.LogToFile(ee.ToString());
            }
            // Runs after success or failure, returning the window to its idle state: bar hidden
            // and at zero, Gather visible.
            this.Dispatcher.Invoke(() =>
            {
                proBar.Visibility = Visibility.Hidden;
                proBar.Value = 0;
                btnGather.Visibility = System.Windows.Visibility.Visible;
            });

        }

        /// <summary>
        /// Runs on the worker thread started by BtnGather_Click. It rebuilds the temp archive,
        /// fills it through GetFile, then uploads it.
        /// </summary>
        private void GatherFiles()
        {
            string filePath = Path.Combine(Path.GetTempPath(), FilePath.CSDataASD());
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            // The zip stream must be disposed, which finishes and closes the archive, before
            // UploadFile reopens the same path for reading.
            using (ZipOutputStream zipOutput = new ZipOutputStream(File.Create(filePath)))
            {
                // Level 1 is the fastest ZIP compression, trading archive size for gather speed.
                zipOutput.SetLevel(1);
                GetFile.GatherAllFiles(filePath, zipOutput, FilePath, proBar);
            }

            UploadFile(filePath);

        }

        private void BtnGather_Click(object sender, RoutedEventArgs e)
        {
            btnGather.Visibility = System.Windows.Visibility.Hidden;
            proBar.Visibility = Visibility.Visible;
            // The gather runs off the UI thread so the window stays responsive while files are
            // zipped and uploaded.
            Thread workerThread = new Thread(GatherFiles);
            workerThread.Start();
        }

        private void BtnCompany_Click(object sender, RoutedEventArgs e)
        {
            string path = FilePath.CompanyDir();

            OpenExplorer(path);
        }

        private void BtnProgramFiles_Click(object sender, RoutedEventArgs e)
        {
            string path = FilePath.ProgramFiles();
            OpenExplorer(path);


        }

        private void BtnProgramData_Click(object sender, RoutedEventArgs e)
        {
            string path = FilePath.ProgramData();
            OpenExplorer(path);
        }


        private void BtnLocalAppData_Click(object sender, RoutedEventArgs e)
        {
            string path = FilePath.LocalAppDataDir();
            OpenExplorer(path);

        }

        private void BtnSettings_Click(object sender, RoutedEventArgs e)
        {
            string filepath = Path.Combine(FilePath.LocalAppDataDir(), "Settings.INI");
            string program = @"notepad";
            OpenProcess(program, filepath);
        }

        private void BtnSupport_Click(object sender, RoutedEventArgs e)
        {
            string filepath = Path.Combine(FilePath.ProgramFiles(), "Support.INI");
            string program = @"notepad";
            OpenProcess(program, filepath);
        }

        private void BtnBratalinTemp_Click(object sender, RoutedEventArgs e)
        {
            string path = Path.GetTempPath();
            path = Path.Combine(path, "BratalinTemp");
            OpenExplorer(path);
        }

        private void BtnPermissions_Click(object sender, RoutedEventArgs e)
        {
            OpenRequirements();
        }

        /// <summary>
        /// Starts a program through the shell, so bare names such as notepad and explorer are
        /// resolved. Start failures are shown in a warning box instead of being thrown.
        /// </summary>
        private void OpenProcess(string program, string arguments = "")
        {
            try
            {
                Process openfile = new Process();
                openfile.StartInfo.UseShellExecute = true;
                openfile.StartInfo.FileName = program;
                openfile.StartInfo.Arguments = arguments;
                openfile.Start();
            }
            catch (Exception ee)
            {
                MessageBox.Show("Unable to open " + program + " " + ee.Message, "Warning");
            }
        }

        /// <summary>
        /// Explorer takes the path or switches as its argument; UploadFile passes "/select" to
        /// highlight one file.
        /// </summary>
        private void OpenExplorer(string path)
        {
            string program = @"explorer";
            OpenProcess(program, path);
        }

        /// <summary>
        /// Hides the main window while the requirements dialog is open. A false result closes the
        /// window; true or a closed dialog shows it again. It does nothing when no config is
        /// available.
        /// </summary>
        public void OpenRequirements()
        {
            if (FilePath.ConfigAvailable())
            {
                this.Hide();
                SystemRequirementsDialog securityData = new SystemRequirementsDialog(FilePath.GetRequirementsValues());
                securityData.ShowDialog();
                if (securityData.DialogResult.HasValue)
                {
                    if (!securityData.DialogResult.Value)
                    {
                        this.Close();
                        return;
                    }
                }
                this.Show();
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Only this key can enable Reload; the chord check below reads the live modifier state
            // rather than the event's own modifiers.
            if (e.Key == Key.Oem3)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || (Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.LeftShift)) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    this.btnReload.IsEnabled = true;
                }
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Oem3)
            {
                // Disables Reload again when the key is released, so the button can be used only
                // while the chord is held.
                if (!Keyboard.IsKeyDown(Key.LeftCtrl) || (!Keyboard.IsKeyDown(Key.RightCtrl) && !Keyboard.IsKeyDown(Key.LeftShift)) || !Keyboard.IsKeyDown(Key.RightShift))
                {
                    this.btnReload.IsEnabled = false;
                }
            }
        }



        /// <summary>
        /// Sets a debug flag in the user's Settings.INI; Window_Closing removes it, so it lasts
        /// only while this window stays open.
        /// </summary>
        private void btnRemoveBanner_Click(object sender, RoutedEventArgs e)
        {
            IniFile Ini = new IniFile(Path.Combine(FilePath.LocalAppDataDir(), "Settings.INI"));
            Ini.Write("DEBUG", "RemovePrintBanners", "Y");
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            IniFile Ini = new IniFile(Path.Combine(FilePath.LocalAppDataDir(), "Settings.INI"));
            // Checking first means closing the window when the flag was never set leaves
            // Settings.INI alone.
            if(Ini.KeyExists("DEBUG", "RemovePrintBanners"))
            {
                Ini.DeleteKey("DEBUG", "RemovePrintBanners");
            }

        }
    }
}
