/*
 * Runs an update screen by starting the download as soon as the view model is built, then chaining
 * install or rollback through task continuations. Each phase writes Title, Status and
 * ProgressPercentage, whose setters raise change notifications for the bound view. A failed
 * download or install starts a rollback and, when the rollback ends, enables the log command. A
 * successful install publishes a launch event carrying the application's entry point.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using TordalorAppDeployInfrastructure;
using TordalorAppDeployInterfaces;
using TordalorAppDeployModels;
using System;

namespace UpdateModule
{
    public class UpdateProgressViewModel : ViewModelBase, IUpdateProgressViewModel
    {
        private IEventAggregator _eventAggregator;
        private IRegionManager _regionManager;
        private IAppDeployBus _AppDeployBus;
        private IInstallLogService _installLogService;
        public DelegateCommand ViewLogCommand { get; set; }
        private ApplicationManifest _ApplicationManifest;

        public UpdateProgressViewModel(IAppDeployBus appDeployBus, IEventAggregator eventAggregator, IRegionManager regionManager, IInstallLogService installLogService)
        {
            _installLogService = installLogService;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _AppDeployBus = appDeployBus;
            // CanViewLog is re-queried only when RaiseCanExecuteChanged is called, which happens
            // only after a rollback finishes, so the command stays disabled through download and
            // install.
            ViewLogCommand = new DelegateCommand(ViewLog, CanViewLog);
            this.Title = UpdateProgressStrings.InstallingUpdate;
            this.Status = UpdateProgressStrings.DownloadingUpdate;
            this.ProgressPercentage = 0;
            // The callback runs for each progress report and overwrites both properties. For a
            // report named X at 40 percent, Status becomes the Downloading text, a space, X and an
            // ellipsis, and the bar shows 40.
            _AppDeployBus.DownloadUpdateAsync((s, e) =>
            {
                this.Status = UpdateProgressStrings.Downloading + " " + e.Name + "...";
                this.ProgressPercentage = e.Percentage;
            }).ContinueWith((r) =>
            {
                //If error occured...
                //Rollback
                if (r.Exception != null || !r.Result.Result)
                {
                    // A faulted download task is checked before r.Result.Result is read, so this
                    // failure path also runs for it.
                    this.Title = UpdateProgressStrings.UpdateFailed;
                    this.Status = UpdateProgressStrings.ErrorOccured + "...";
                    this.ProgressPercentage = 100;
                    // The rollback task is started but not waited on, and the outer continuation
                    // returns right after, so a failed download never reaches the install phase.
                    _AppDeployBus.RollbackUpdateAsync((s2, e2) =>
                    {
                        this.Status = UpdateProgressStrings.Uninstalling + " " + e2.Name + "...";
                        this.ProgressPercentage = e2.Percentage;
                    }).ContinueWith((r2) =>
                    {
                        // Runs after the rollback whether it succeeded or faulted, since r2 is
                        // never checked. The message names the version from the bus context's
                        // deployment manifest.
                        this.Status = UpdateProgressStrings.ErrorOccured + " " + _AppDeployBus.Context.DeploymentManifest.Version + ".";
                        this.ProgressPercentage = 100;
                        // The field must be false before RaiseCanExecuteChanged so that
                        // CanViewLog, when the command re-queries it, returns true and enables the
                        // log button.
                        this.HideViewLog = false;
                        this.ViewLogCommand.RaiseCanExecuteChanged();
                    });
                    return;
                }
                this.Status = UpdateProgressStrings.DownloadComplete;
                this.ProgressPercentage = 100;
                // Blocks the continuation's thread for one second so the DownloadComplete message
                // stays on screen before the install phase resets the bar to 0.
                System.Threading.Thread.Sleep(1000);
                this.Status = UpdateProgressStrings.StartingInstall;
                this.ProgressPercentage = 0;
                // Install starts only after a successful download, because this call sits in the
                // download continuation past the early return.
                _AppDeployBus.InstallUpdateAsync((s1, e1) =>
                {
                    this.Status = UpdateProgressStrings.Installing + " " + e1.Name + "...";
                    this.ProgressPercentage = e1.Percentage;
                }).ContinueWith((r1) =>
                {
                    //if error occurred...
                    //rollback
                    if (r1.Exception != null || !r1.Result.Result)
                    {
                        //Display error
                        //Rollback
                        this.Title = UpdateProgressStrings.UpdateFailed;
                        this.Status = UpdateProgressStrings.ErrorOccured + "...";
                        this.ProgressPercentage = 100;
                        // Same rollback sequence as after a failed download, ending with the log
                        // command enabled.
                        _AppDeployBus.RollbackUpdateAsync((s2, e2) =>
                        {
                            this.Status = UpdateProgressStrings.Uninstalling + " " + e2.Name + "...";
                            this.ProgressPercentage = e2.Percentage;
                        }).ContinueWith((r2) =>
                        {
                            this.Status = UpdateProgressStrings.ErrorOccured + " " + _AppDeployBus.Context.DeploymentManifest.Version + ".";
                            this.ProgressPercentage = 100;
                            this.HideViewLog = false;
                            this.ViewLogCommand.RaiseCanExecuteChanged();
                        });
                        return;
                    }
                    //Install success...
                    //Launch application.
                    this.Status = UpdateProgressStrings.InstallComplete;
                    this.ProgressPercentage = 100;
                    // The one-second pause keeps InstallComplete visible before the launch event
                    // is published.
                    System.Threading.Thread.Sleep(1000);
                    // Only the success path reaches this publish, which passes the entry point
                    // from the bus context's application configuration to LaunchAppEvent
                    // subscribers.
                    this._eventAggregator.GetEvent<LaunchAppEvent>().Publish(_AppDeployBus.Context.ApplicationConfiguration.EntryPoint);
                });
            });
        }

        public ApplicationManifest ApplicationManifest
        {
            get { return _ApplicationManifest; }
            set
            {
                _ApplicationManifest = value;
                OnPropertyChanged("ApplicationManifest");
            }
        }

        private int _ProgressPercentage;
        public int ProgressPercentage
        {
            get { return _ProgressPercentage; }
            set
            {
                _ProgressPercentage = value;
                OnPropertyChanged("ProgressPercentage");
            }
        }

        private string _Title;
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        private string _Status;
        public string Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Starts true so the log command stays disabled until a rollback completes.
        /// </summary>
        private bool _HideViewLog = true;
        public bool HideViewLog
        {
            get { return _HideViewLog; }
            set
            {
                _HideViewLog = value;
                OnPropertyChanged("HideViewLog");
            }
        }

        private void ViewLog()
        {
            this._installLogService.DisplayLog();
        }

        private bool CanViewLog()
        {
            return !_HideViewLog;
        }

        /// <summary>
        /// Returns a fixed label from the string resources; it never changes, so it raises no
        /// notification.
        /// </summary>
        public string InstallLogText
        {
            get { return UpdateProgressStrings.ViewInstallLog; }
        }
    }
}
