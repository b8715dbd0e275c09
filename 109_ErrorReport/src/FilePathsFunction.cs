using System;
using System.IO;
using System.Linq;
using System.Text;

namespace ErrorReport
{
    /// <summary>
    /// Where the forms product keeps its files, and the configuration it runs with. The product starts this
    /// tool with its own switches: "/cfg &lt;config INI&gt;" (the [CONFIG] file it was given, with Company = EIN,
    /// CompanyDir, Form, DataFile) and "/V &lt;vendor code&gt;"; "/update" asks for the update repair at once.
    /// Without a /cfg file the product's current configuration is the [CONFIG] section of its Settings.INI.
    /// The tool sits in the product's program folder, beside the forms program.
    /// </summary>
    public class FilePathsFunction
    {
        public bool forceUpdate;
        readonly string[] arguments;

        public FilePathsFunction() : this(Environment.GetCommandLineArgs())
        {
        }

        public FilePathsFunction(string[] commandLine)
        {
            arguments = commandLine;
            forceUpdate = arguments.Any(a => a.Equals("/update", StringComparison.CurrentCultureIgnoreCase));
        }

        static readonly string[] Switches = { "/cfg", "/permissions", "/v", "/update" };

        /// <summary>The value after a switch ("/cfg x" gives x), or "" when the switch or its value is missing.</summary>
        string Argument(string name)
        {
            int at = Array.FindIndex(arguments, a => a.Equals(name, StringComparison.CurrentCultureIgnoreCase));
            bool hasValue = at >= 0 && at + 1 < arguments.Length && !Switches.Contains(arguments[at + 1].ToLowerInvariant());
            return hasValue ? arguments[at + 1] : "";
        }

        public string ConfigFile
        {
            get
            {
                string cfg = Argument("/cfg");
                return cfg != "" ? cfg : Path.Combine(LocalAppDataDir(), "Settings.INI");
            }
        }

        string Config(string key)
        {
            return new IniFile(ConfigFile).Read("CONFIG", key);
        }

        /// <summary>True when the configuration names a company.</summary>
        public bool ConfigAvailable()
        {
            return File.Exists(ConfigFile) && Config("Company") != "";
        }

        public string CompanyEIN()
        {
            return Config("Company");
        }

        public string CompanyDir()
        {
            return Config("CompanyDir");
        }

        public string FormName()
        {
            return Config("Form");
        }

        public string AufFile()
        {
            return Config("DataFile");
        }

        /// <summary>The product's vendor code, or "VendorCodeNotFound" when neither the command line nor the configuration gives one.</summary>
        public string VendorCode
        {
            get
            {
                string code = Argument("/V");
                if (code == "") code = Config("VendorCode");
                return code != "" ? code : "VendorCodeNotFound";
            }
        }

        /// <summary>File name of the support zip for the company, e.g. "CSData_123456789.zip".</summary>
        public string CSDataASD()
        {
            string ein = CompanyEIN().Replace("-", "");
            return "CSData_" + (ein != "" ? ein : "NoCompany") + ".zip";
        }

        public string ProgramFiles()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        public string ProgramData()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Bratalin");
        }

        public string LocalAppDataDir()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bratalin");
        }

        /// <summary>The product's download folder for updates.</summary>
        public string UpdateDir()
        {
            return Path.Combine(Path.GetTempPath(), "BratalinTemp");
        }

        /// <summary>
        /// Repairs a broken update: the partly downloaded update files are removed, so the forms program
        /// fetches the update afresh at its next start.
        /// </summary>
        public void FixUpdate()
        {
            string dir = UpdateDir();
            int removed = 0;
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    try { File.Delete(file); removed++; }
                    catch (Exception e) { LogToFile("FixUpdate: " + file + ": " + e.Message); }
                }
            }
            LogToFile("FixUpdate: " + removed + " update file(s) removed from " + dir);
        }

        /// <summary>Appends a dated line to ErrorReport.log in the product's data folder.</summary>
        public void LogToFile(string text)
        {
            try
            {
                Directory.CreateDirectory(ProgramData());
                File.AppendAllText(Path.Combine(ProgramData(), "ErrorReport.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The system-requirements report: the system, and for each folder the product uses whether it
        /// exists and whether this user may write there.
        /// </summary>
        public string GetRequirementsValues()
        {
            var text = new StringBuilder();
            text.AppendLine("Operating system: " + Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)"));
            text.AppendLine("Runtime: " + Environment.Version);
            text.AppendLine("User: " + Environment.UserDomainName + "\\" + Environment.UserName);
            text.AppendLine("Configuration: " + ConfigFile + (ConfigAvailable() ? "" : " (not available)"));
            foreach (var folder in new[] { Tuple.Create("Program Files", ProgramFiles()), Tuple.Create("Program Data", ProgramData()),
                Tuple.Create("Local App Data", LocalAppDataDir()), Tuple.Create("Company", CompanyDir()), Tuple.Create("Temp", Path.GetTempPath()) })
            {
                text.AppendLine(folder.Item1 + ": " + folder.Item2 + " - " + Access(folder.Item2));
            }
            return text.ToString();
        }

        static string Access(string dir)
        {
            if (dir == "" || !Directory.Exists(dir)) return "missing";
            string probe = Path.Combine(dir, "ErrorReport." + Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return "write access";
            }
            catch (Exception)
            {
                return "NO write access";
            }
        }
    }
}
