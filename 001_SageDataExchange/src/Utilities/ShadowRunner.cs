/*
 * Runs the entry executable from somewhere other than its original folder, in one of two ways. It
 * can copy the executable and its config file into a per-user folder under LocalApplicationData
 * and start that copy as a new process. It can also run the entry assembly again inside a new
 * application domain with shadow copying turned on. The caller checks ShouldCopyAndRun first, then
 * ShouldLaunchShadowedDomain, and otherwise installs Domain_AssemblyResolve. Copy fills the Copy*
 * and ShadowExecutableDirectory properties, and CopyAndRun then reads them to start the process.
 */
using System;
using System.Linq;
using System.Text;

namespace Sage.Data.Exchange.Utilities
{
    [Serializable]
    class ShadowRunner
    {
        /// <summary>
        /// Copy builds names ending in ".ShadowCopy.exe", which contain this suffix, so a launched
        /// copy sees it in its own name and does not copy itself again.
        /// </summary>
        public const string ShadowCopySuffix = ".ShadowCopy";

        /// <summary>
        /// Both switches must match a whole argument, ignoring case; this one is only read when
        /// shadowByDefault is true, and ShadowArgument only when it is false.
        /// </summary>
        public const string SuppressShadowArgument = "/suppressShadowCopy:true";
        public const string ShadowArgument = "/createShadowCopy:true";

        private const string ShadowBaseStub = @"Sage\ShadowCopies\Sage Data Exchange";

        public ShadowRunner(string[] args, bool shadowByDefault)
        {
            this.Args = args;

            // With shadowByDefault false, args {"/CreateShadowCopy:TRUE"} give DoShadow true,
            // while null or empty args give false; with shadowByDefault true, null args give true.
            if (shadowByDefault)
                this.DoShadow = (this.Args == null || !this.Args.Any(a => a.Equals(SuppressShadowArgument, StringComparison.InvariantCultureIgnoreCase)));
            else
                this.DoShadow = (this.Args != null && this.Args.Any(a => a.Equals(ShadowArgument, StringComparison.InvariantCultureIgnoreCase)));

            this.CurrentExecutablePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            this.CurrentExecutableName = System.IO.Path.GetFileName(this.CurrentExecutablePath);
            this.WorkingDirectory = System.IO.Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Builds a runner for any executable path without arguments, so Args stays null and
        /// shadowing is always requested.
        /// </summary>
        public ShadowRunner(string exePath, string workingDirectory)
        {
            this.CurrentExecutablePath = exePath;
            this.CurrentExecutableName = System.IO.Path.GetFileName(this.CurrentExecutablePath);
            this.WorkingDirectory = workingDirectory;
            this.DoShadow = true;
        }

        public string[] Args { get; private set; }
        public string CurrentExecutablePath { get; private set; }
        public string CurrentExecutableName { get; private set; }
        public string WorkingDirectory { get; private set; }

        public string ShadowExecutableDirectory { get; private set; }
        public string CopyExecutablePath { get; private set; }
        public string CopyExecutableName { get; private set; }
        public bool DoShadow { get; private set; }

        /// <summary>
        /// True only when shadowing was requested and the executable name does not already contain
        /// the suffix; the Contains check is case-sensitive.
        /// </summary>
        public bool ShouldCopyAndRun
        {
            get
            {
                // If we're already our shadow copy, just shortcicuit to false
                if (this.CurrentExecutableName.Contains(ShadowCopySuffix))
                    return false;

                return this.DoShadow;
            }
        }

        public bool ShouldLaunchShadowedDomain
        {
            get
            {
                // Inside the domain created by ShadowAndRun this setting is "true", so the rerun
                // Main skips another domain launch and goes on to set up the resolver.
                if (AppDomain.CurrentDomain.SetupInformation.ShadowCopyFiles == "true")
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Does not wait for the started process, so the caller returns before the copy finishes
        /// its work.
        /// </summary>
        public void CopyAndRun(string[] args)
        {
            this.Copy();

            // Launch the shadow exe passing along the same arguments we were originally given,
            // so the shadow will use the same arguments when it eventually gets back to main
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(this.CopyExecutablePath, this.GetArgumentString(args))
            {
                WorkingDirectory = this.WorkingDirectory,
                UseShellExecute = false,
            });
        }

        public void Copy()
        {
            // Guards against copying from inside a copy or when shadowing was not requested.
            if (!this.ShouldCopyAndRun)
                throw new InvalidOperationException();

            this.ShadowExecutableDirectory = this.GetShadowExecutableDirectory();
            if (!System.IO.Directory.Exists(this.ShadowExecutableDirectory))
                System.IO.Directory.CreateDirectory(this.ShadowExecutableDirectory);

            // For example, "Client.exe" becomes "Client.ShadowCopy.exe" inside the shadow folder.
            this.CopyExecutableName = System.IO.Path.GetFileNameWithoutExtension(this.CurrentExecutableName) + ".ShadowCopy.exe";
            this.CopyExecutablePath = System.IO.Path.Combine(this.ShadowExecutableDirectory, this.CopyExecutableName);

            // Copy executable across
            this.CreateCopyOfFile(this.CurrentExecutablePath, this.CopyExecutablePath);

            // Also copy any config
            var configPath = this.CurrentExecutablePath + ".config";
            var copyConfigPath = this.CopyExecutablePath + ".config";
            // The config is copied only when one sits beside the executable, using the same
            // freshness rule as the executable.
            if (System.IO.File.Exists(configPath))
                this.CreateCopyOfFile(configPath, copyConfigPath);
        }
        /// <summary>
        /// ExecuteAssembly runs the entry point again in the new domain with the same arguments and
        /// blocks until it returns. Its exit code is passed back after the domain is unloaded.
        /// </summary>
        public int ShadowAndRun(string[] args)
        {
            if (!this.ShouldLaunchShadowedDomain)
                throw new InvalidOperationException();

            var setup = AppDomain.CurrentDomain.SetupInformation;
            // The existing configuration file is reused, so the rerun sees the same settings under
            // a suffixed application name.
            var shadowSetup = new AppDomainSetup
            {
                ApplicationName = setup.ApplicationName + ShadowCopySuffix,

                // Turn on the shadow copy domain path specifically for the new app domain setup..
                ShadowCopyFiles = "true",
                ConfigurationFile = setup.ConfigurationFile,
            };

            var shadowDomain = AppDomain.CreateDomain(shadowSetup.ApplicationName, AppDomain.CurrentDomain.Evidence, shadowSetup);
            var result = shadowDomain.ExecuteAssembly(this.CurrentExecutablePath, args);
            AppDomain.Unload(shadowDomain);

            return result;
        }

        public void SetupAssemblyResolver()
        {
            // Handlers are added, not replaced, so calling this twice registers the resolver
            // twice.
            AppDomain.CurrentDomain.AssemblyResolve += Domain_AssemblyResolve;
        }

        private void CreateCopyOfFile(string source, string target)
        {
            // Copies only when the target is missing or older than the source. A failed copy is
            // traced and not rethrown, which leaves any earlier target in place.
            if (!System.IO.File.Exists(target) || this.IsNewer(source, target))
            {
                try
                {
                    System.IO.File.Copy(source, target, true);
                }
                catch (System.Exception ex)
                {
                    // We just trace, but won't blow up the copy operation if we failed to overwrite it
                    System.Diagnostics.Trace.TraceError(string.Format("Failed to create a shadow copy '{0}': {1}", target, ex.Message));
                }
            }
        }
        /// <summary>
        /// Compares UTC last-write times after refreshing both FileInfo objects. Equal times count
        /// as not newer, so no copy is made.
        /// </summary>
        private bool IsNewer(string x, string y)
        {
            var fileX = new System.IO.FileInfo(x);
            var fileY = new System.IO.FileInfo(y);

            fileX.Refresh();
            fileY.Refresh();

            return (fileX.LastWriteTimeUtc > fileY.LastWriteTimeUtc);
        }
        /// <summary>
        /// Joins the arguments with single spaces and wraps any that contain a space in double
        /// quotes. For example, {"/a", "b c"} becomes /a "b c"; null gives an empty string.
        /// </summary>
        private string GetArgumentString(string[] args)
        {
            if (args == null)
                return string.Empty;

            var builder = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                    builder.Append(' ');

                var arg = args[i];
                var whitespace = arg.Contains(" ");
                if (whitespace)
                    builder.Append('\"');

                builder.Append(arg);

                if (whitespace)
                    builder.Append('\"');
            }

            return builder.ToString();
        }
        /// <summary>
        /// Takes the name of the working directory's parent folder. A working directory of
        /// C:\x\Type\bin gives "Type", placed under the stub path in LocalApplicationData.
        /// </summary>
        private string GetShadowExecutableDirectory()
        {
            var typeFolderName = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(this.WorkingDirectory));
            return System.IO.Path.Combine(
                System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), ShadowBaseStub), typeFolderName);
        }

        /// <summary>
        /// Probes the current working directory rather than the application base. It tries
        /// Name.dll, then Name.exe, then a subfolder named for the requested culture, then one
        /// named for that culture's parent. Returning null lets the load fail normally.
        /// </summary>
        public static System.Reflection.Assembly Domain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var requested = new System.Reflection.AssemblyName(args.Name);

            var currentFolder = System.IO.Directory.GetCurrentDirectory();
            var dllPath = String.Format(@"{0}\{1}.dll", currentFolder, requested.Name);
            if (System.IO.File.Exists(dllPath))
                return System.Reflection.Assembly.LoadFrom(dllPath);

            // Checkl for an exe as well
            var exePath = String.Format(@"{0}\{1}.exe", currentFolder, requested.Name);
            if (System.IO.File.Exists(exePath))
                return System.Reflection.Assembly.LoadFrom(exePath);

            if (requested.CultureInfo != null)
            {
                // Can't find assembly with the requested culture name in the path root so search under
                // sub-folders that might match the culture of assembly
                dllPath = String.Format(@"{0}\{1}\{2}.dll", currentFolder, requested.CultureInfo.Name, requested.Name);
                if (System.IO.File.Exists(dllPath))
                    return System.Reflection.Assembly.LoadFrom(dllPath);

                if (requested.CultureInfo.Parent != null)
                {
                    // Can't find assembly with the requested culture name as the direct related parent culture, so
                    // now search using the parent culture name
                    dllPath = String.Format(@"{0}\{1}\{2}.dll", currentFolder, requested.CultureInfo.Parent.Name, requested.Name);
                    if (System.IO.File.Exists(dllPath))
                        return System.Reflection.Assembly.LoadFrom(dllPath);
                }
            }

            return null;
        }
    }
}
