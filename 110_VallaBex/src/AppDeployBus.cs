/*
 * Drives an application update through loading configuration, checking the manifest, downloading,
 * installing and rolling back, all against one shared DeploymentContext. GetConfiguration must run
 * first because every later step reads the application configuration it fills in; the async steps
 * then run in the order check, download, install. Download and install record each file-system
 * change as an ICommand in Context.State, but only after that change succeeds. RollbackUpdateAsync
 * undoes that list in reverse. The async methods run their work on a started task and report
 * failure through TaskResult.Error rather than by faulting the task, while GetConfiguration logs
 * and rethrows.
 */
using VallaBex.Commands;
using TordalorAppDeployInterfaces;
using TordalorAppDeployModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace VallaBex
{
    public class AppDeployBus : IAppDeployBus
    {
        private IAppDeployService _service;
        /// <summary>
        /// Holds per-application configuration looked up by ApplicationId, while
        /// _appDeployRepository supplies the deployer's own settings such as the applications
        /// directory.
        /// </summary>
        private IAppConfigurationRepository _repository;
        private IAppDeployConfigurationRepository _appDeployRepository;
        /// <summary>
        /// Created once per bus and changed by every step: it carries the manifests, the download
        /// directory and the undo list between calls, and nothing here synchronises access to it.
        /// </summary>
        private DeploymentContext _context;
        private IInstallLogService _installLogService;
        private ICertificateManager _certificateManager;
        private ICommandLineService _commandLine;
        private ILogService _logService;

        public AppDeployBus(IAppDeployService service, IAppConfigurationRepository repository, IInstallLogService installLogService, ICertificateManager certificateManager, ICommandLineService commandLine, IAppDeployConfigurationRepository appDeployRepository, ILogService logService)
        {
            _appDeployRepository = appDeployRepository;
            _service = service;
            _repository = repository;
            _context = new DeploymentContext();
            _installLogService = installLogService;
            _certificateManager = certificateManager;
            _commandLine = commandLine;
            _logService = logService;
        }

        public DeploymentContext Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// Loads both configurations into the context and opens the signing certificate so that
        /// later digest checks in DownloadUpdateAsync have a certificate to use.
        /// </summary>
        public void GetConfiguration()
        {
            _logService.WriteEntry($"Reading configuration {_commandLine.ApplicationId}");

            try
            {
                _context.AppDeployConfiguration = _appDeployRepository.GetConfiguration();
                _context.ApplicationConfiguration = _repository.GetConfiguration(_commandLine.ApplicationId);
                // The command-line certificate path replaces whatever the stored configuration
                // held, and it is this path that Open receives below.
                _context.ApplicationConfiguration.SigningCertificate = _commandLine.CertificatePath;
                // For example, ApplicationsDirectory C:\Apps and ApplicationId X give C:\Apps\X,
                // which becomes the parent of every download directory.
                _context.ApplicationConfiguration.RootDirectory = Path.Combine(_context.AppDeployConfiguration.ApplicationsDirectory, _context.ApplicationConfiguration.ApplicationId);
                if (_context.ApplicationConfiguration != null)
                {
                    _certificateManager.Open(_context.ApplicationConfiguration.SigningCertificate);
                }
            }
            catch (Exception ex)
            {
                // Unlike the async steps, a failure here is logged and then propagates to the
                // caller.
                _logService.WriteEntry(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Success means only that a deployment manifest was obtained; the manifest's versions are
        /// logged but not compared, so deciding whether to download is left to the caller.
        /// </summary>
        public Task<TaskResult<bool>> CheckForUpdateAsync(EventHandler<DeploymentProgress> callback)
        {
            _installLogService.WriteEntry($"Checking for update {_context.ApplicationConfiguration.CurrentVersion}", false);

            // The task is created cold and started explicitly below, so the callback runs on that
            // task's thread, not the caller's.
            Task<TaskResult<bool>> task = new Task<TaskResult<bool>>(() =>
            {
                TaskResult<bool> result = new TaskResult<bool>();

                try
                {
                    _installLogService.WriteEntry($"Downloading deployment manifest...", true);
                    Thread.Sleep(1000);
                    DeploymentProgress progress = new DeploymentProgress() { Name = "Deployment Manifest", Percentage = 0 };
                    callback(this, progress);

                    // The manifest is kept in the context because InstallUpdateAsync later takes
                    // the version folder name and the entry point from it.
                    _context.DeploymentManifest = _service.GetDeploymentManifest(_context.ApplicationConfiguration.ApplicationId, _context.ApplicationConfiguration.CurrentVersion);
                    if (_context.DeploymentManifest == null)
                    {
                        throw new Exception("Unable to download manifest.");
                    }
                    _installLogService.WriteEntry($"Current Version {_context.DeploymentManifest.Version}, Minimum Version {_context.DeploymentManifest.MinimumVersion}", true);

                    result.Result = true;
                }
                catch (Exception ex)
                {
                    // Any exception, including one from the callback, ends up in Error, and Result
                    // is left unset.
                    result.Error = ex.Message;
                    _installLogService.WriteEntry(ex.Message, true);
                }

                return result;
            });

            task.Start();

            return task;
        }

        /// <summary>
        /// Downloads every manifest file into a new temporary folder, checks each file's digest,
        /// and records every folder and file it creates so that rollback can remove them.
        /// </summary>
        public Task<TaskResult<bool>> DownloadUpdateAsync(EventHandler<DeploymentProgress> callback)
        {
            _installLogService.WriteEntry("Downloading update...", true);

            List<ICommand> cmds = new List<ICommand>();
            // The undo list is attached to the context before the task starts and replaces any
            // list from an earlier download; install and rollback later read this same instance.
            _context.State = cmds;

            Task<TaskResult<bool>> task = new Task<TaskResult<bool>>(() =>
            {
                TaskResult<bool> result = new TaskResult<bool>();

                try
                {
                    Thread.Sleep(1000);
                    _installLogService.WriteEntry("Downloading application manifest...", true);
                    _context.ApplicationManifest = _service.GetApplicationManifest(_context.ApplicationConfiguration.ApplicationId);
                    if (_context.ApplicationManifest == null)
                    {
                        throw new Exception("Unable to download application manifest.");
                    }
                    _installLogService.WriteEntry("Downloaded application manifest", true);

                    // A fresh GUID-named folder under RootDirectory keeps this download apart from
                    // installed versions; InstallUpdateAsync later renames it to the version
                    // number.
                    string homeDir = Path.Combine(_context.ApplicationConfiguration.RootDirectory, Guid.NewGuid().ToString());
                    _installLogService.WriteEntry($"Creating temporary download directory [{homeDir}]...", true);
                    ICommand cmd = new CreateDirectoryCommand(homeDir);
                    cmd.Execute();
                    // A command is recorded only after Execute returns, so a step that throws is
                    // not part of the undo list.
                    cmds.Add(cmd);
                    _installLogService.WriteEntry($"Created temporary download directory [{homeDir}]", true);

                    // All destination folders are created before anything is fetched, so a
                    // destination that GetFilePath rejects fails the step before any data is
                    // downloaded.
                    foreach (ApplicationFile af in _context.ApplicationManifest.Files)
                    {
                        string path = GetFilePath(homeDir, af);
                        if (!Directory.Exists(Path.GetDirectoryName(path)))
                        {
                            string d = Path.GetDirectoryName(path);
                            // Example: with homeDir C:\Apps\X\g and file folder
                            // C:\Apps\X\g\bin\x64, d becomes bin\x64 and is split into bin and
                            // x64, creating g\bin and then g\bin\x64.
                            d = d.Substring(homeDir.Length).TrimStart(new char[] { '\\' });
                            var dirs = d.Split(new char[] { '\\' });
                            string curr = homeDir;
                            foreach (var dir in dirs)
                            {
                                curr = Path.Combine(curr, dir);
                                // Only missing folders get a command, so folders that already
                                // existed are not recorded and rollback leaves them alone.
                                if (!Directory.Exists(curr))
                                {
                                    _installLogService.WriteEntry($"Creating directory [{curr}]...", true);
                                    cmd = new CreateDirectoryCommand(curr);
                                    cmd.Execute();
                                    cmds.Add(cmd);
                                    _installLogService.WriteEntry($"Created directory [{curr}]", true);
                                }
                            }
                        }
                    }

                    DeploymentProgress progress;
                    // Progress is reported before each file. With 3 files the running total is
                    // about 33.3, 66.7 and 100, sent as 33, 66 and 100.
                    double percentage = 100.0 / _context.ApplicationManifest.Files.Count;
                    double curr_percentage = 0;

                    _installLogService.WriteEntry($"Downloading {_context.ApplicationManifest.Files.Count} files...", true);
                    foreach (ApplicationFile af in _context.ApplicationManifest.Files)
                    {
                        curr_percentage += percentage;
                        progress = new DeploymentProgress() { Name = af.Name, Percentage = (int)curr_percentage };
                        callback(this, progress);

                        _installLogService.WriteEntry($"Downloading file [{af.Name}]...", true);
                        byte[] data = _service.GetFile(_context.ApplicationConfiguration.ApplicationId, af.Id);
                        if (data == null)
                        {
                            throw new Exception($"Unable to download file [{af.Name}].");
                        }
                        _installLogService.WriteEntry($"Downloaded file [{af.Name}]", true);

                        _installLogService.WriteEntry($"Validating file [{af.Name}]...", true);
                        // The digest is checked against the opened certificate before anything is
                        // written, so a file that fails the check stops the step with nothing
                        // written for it.
                        if (!_certificateManager.IsValidDigest(data, af.Digest))
                        {
                            throw new Exception($"Invalid digest for file [{af.Name}].");
                        }
                        _installLogService.WriteEntry($"Validated file [{af.Name}]", true);

                        string path = GetFilePath(homeDir, af);
                        _installLogService.WriteEntry($"Writing file [{af.Name}]...", true);
                        // CreateFileCommand keeps any existing contents at this path so rollback
                        // can put them back.
                        cmd = new CreateFileCommand(path, data);
                        cmd.Execute();
                        cmds.Add(cmd);
                        _installLogService.WriteEntry($"Wrote file [{path}]", true);
                    }

                    _installLogService.WriteEntry("Download complete", true);
                    // This is set only after every file has been written, and InstallUpdateAsync
                    // renames this folder.
                    _context.DownloadDirectory = homeDir;
                    result.Result = true;
                }
                catch (Exception ex)
                {
                    _installLogService.WriteEntry(ex.Message, true);
                    result.Error = ex.Message;
                }

                return result;
            });

            task.Start();

            return task;
        }

        /// <summary>
        /// Resolves a file's destination under baseDir and throws if it resolves anywhere else, for
        /// example a DestinationPath of ..\..\x.
        /// </summary>
        private static string GetFilePath(string baseDir, ApplicationFile af)
        {
            string path = Path.GetFullPath(Path.Combine(Path.GetFullPath(Path.Combine(baseDir, af.DestinationPath)), af.Name));
            // The trailing separator stops a sibling such as C:\Apps\X\g2 from matching the base
            // C:\Apps\X\g; the comparison ignores case.
            string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!path.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception($"Invalid destination for file [{af.Name}].");
            }
            return path;
        }

        /// <summary>
        /// Renames the download folder to the manifest version and checks the entry point. Only
        /// then does it save the new version and entry point to the application configuration.
        /// </summary>
        public Task<TaskResult<bool>> InstallUpdateAsync(EventHandler<DeploymentProgress> callback)
        {
            _installLogService.WriteEntry("Installing update", true);

            // Reads the list stored by DownloadUpdateAsync, so the rename joins the same undo
            // history.
            List<ICommand> cmds = _context.State as List<ICommand>;

            Task<TaskResult<bool>> task = new Task<TaskResult<bool>>(() =>
            {
                TaskResult<bool> result = new TaskResult<bool>();

                try
                {
                    Thread.Sleep(1000);

                    double percentage = 100.0 / _context.ApplicationManifest.Files.Count;
                    double curr_percentage = 0;
                    DeploymentProgress progress = new DeploymentProgress() { Name = _context.DownloadDirectory, Percentage = (int)curr_percentage };
                    callback(this, progress);

                    DirectoryInfo di = new DirectoryInfo(_context.DownloadDirectory);
                    // DownloadDirectory is RootDirectory\guid, so the version folder is made
                    // beside it, for example C:\Apps\X\1.2.0.0.
                    string dirName = Path.Combine(di.Parent.FullName, _context.DeploymentManifest.Version);
                    int i = 0;
                    string tmp = dirName;
                    while (Directory.Exists(tmp) && i < 999)
                    {
                        _installLogService.WriteEntry($"Directory [{tmp}] already exists", true);
                        tmp = $"{dirName}_{i}";
                        i++;
                    }
                    dirName = tmp;

                    _installLogService.WriteEntry($"Renaming directory [{_context.DownloadDirectory}] to [{dirName}]", true);
                    ICommand cmd = new RenameDirectoryCommand(_context.DownloadDirectory, dirName);
                    cmd.Execute();
                    cmds.Add(cmd);
                    _installLogService.WriteEntry($"Renamed directory [{_context.DownloadDirectory}] to [{dirName}]", true);

                    curr_percentage += percentage;
                    progress = new DeploymentProgress() { Name = dirName, Percentage = (int)curr_percentage };
                    callback(this, progress);

                    // A manifest without an entry point leaves an empty entry point; otherwise the
                    // file must exist inside the renamed folder or the step fails before the
                    // configuration is saved.
                    string entryPoint = "";
                    if (!String.IsNullOrEmpty(_context.DeploymentManifest.EntryPoint))
                    {
                        entryPoint = Path.Combine(dirName, _context.DeploymentManifest.EntryPoint);
                        if (!File.Exists(entryPoint))
                        {
                            throw new Exception("Unable to locate entry point.");
                        }
                    }
                    _context.ApplicationConfiguration.CurrentVersion = _context.DeploymentManifest.Version;
                    _context.ApplicationConfiguration.EntryPoint = entryPoint;
                    _installLogService.WriteEntry($"Updating application configuration...", true);
                    _repository.UpdateConfiguration(_context.ApplicationConfiguration);
                    _installLogService.WriteEntry($"Updatied application configuration", true);

                    _installLogService.WriteEntry("Install complete", true);
                    result.Result = true;
                }
                catch (Exception ex)
                {
                    _installLogService.WriteEntry(ex.Message, true);
                    result.Error = ex.Message;
                }

                return result;
            });

            task.Start();

            return task;
        }

        /// <summary>
        /// Undoes every command recorded by download and install, newest first, and reports
        /// progress per item.
        /// </summary>
        public Task<TaskResult<bool>> RollbackUpdateAsync(EventHandler<DeploymentProgress> callback)
        {
            _installLogService.WriteEntry("Rolling back update...", true);

            Task<TaskResult<bool>> task = new Task<TaskResult<bool>>(() =>
            {
                TaskResult<bool> result = new TaskResult<bool>();

                try
                {
                    Thread.Sleep(1000);

                    // The list must have been stored by DownloadUpdateAsync; it is copied to an
                    // array so that indexing from the end is straightforward.
                    ICommand[] cmds = (_context.State as List<ICommand>).ToArray();
                    double perc = 100.0 / cmds.Count();
                    double curr_perc = 0;
                    DeploymentProgress progress = new DeploymentProgress() { Name = $"{cmds.Length} item(s)", Percentage = (int)curr_perc };
                    callback(this, progress);

                    Thread.Sleep(1000);

                    _installLogService.WriteEntry($"Rolling back {cmds.Length} item(s)...", true);
                    // Reverse order matters: the rename is undone first so file paths are valid
                    // again, then files are deleted before their folders, which
                    // CreateDirectoryCommand can only delete when empty. If one Undo throws, the
                    // older commands remain in place and the message goes to Error.
                    for (int i = cmds.Length - 1; i >= 0; i--)
                    {
                        ICommand cmd = cmds[i];
                        curr_perc += perc;
                        progress = new DeploymentProgress() { Name = $"Item {i}", Percentage = (int)curr_perc };
                        callback(this, progress);

                        _installLogService.WriteEntry($"Rolling back item [{cmd.Description}]...", true);
                        cmd.Undo();
                        _installLogService.WriteEntry($"Rolled back item [{cmd.Description}]", true);
                    }

                    Thread.Sleep(1000);

                    _installLogService.WriteEntry($"Rolled back update ", true);
                    result.Result = true;
                }
                catch (Exception ex)
                {
                    _installLogService.WriteEntry(ex.Message, true);
                    result.Error = ex.Message;
                }

                return result;
            });

            task.Start();

            return task;
        }

        public void RegisterApplication()
        {
            AppDeployConfiguration appConfig = _appDeployRepository.GetConfiguration();
            ApplicationConfiguration conf = new ApplicationConfiguration()
            {
                ApplicationId = _commandLine.ApplicationId,
                CurrentVersion = "0.0.0.0",
                RootDirectory = appConfig.InstallationDirectory + "\\" + _commandLine.ApplicationId,
                SigningCertificate = Convert.ToBase64String(File.ReadAllBytes(_commandLine.CertificatePath)),
                EntryPoint = "",
                IsInstalledForAllUsers = true
            };

            _repository.UpdateConfiguration(conf);
        }

        /// <summary>
        /// Returns true when the current Windows identity is not in the built-in Administrators
        /// role, and false when it is.
        /// </summary>
        public bool GetUACRequirement()
        {
            _installLogService.WriteEntry("Get UAC", true);
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal prinicipal = new WindowsPrincipal(identity);
            
            bool req = !prinicipal.IsInRole(WindowsBuiltInRole.Administrator);

            return req;
        }
    }
}
