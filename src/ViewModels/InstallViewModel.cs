/*
 * Turns bootstrapper engine events into one InstallState that drives the installer UI, its
 * commands and the page it shows. The constructor subscribes handlers to the model's engine
 * events. Detection sets Present or NotPresent, the Install and Uninstall commands ask the model
 * to plan, PlanComplete applies unless the user cancelled, and ApplyBegin and ApplyComplete move
 * the state through running to succeeded or failed. Every State change refreshes the commands and
 * MainPage on the dispatcher and starts the slide show while running. Outside full display it also
 * runs CancelCommand to finish on its own. Cancelling only sets the Cancelled state, and later
 * engine callbacks read it and answer Result.Cancel.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using CustomBA.Models;
using CustomBA.Views;
using CustomBA.Misc;

namespace CustomBA.ViewModels
{
    public class InstallViewModel : NotificationObject
    {
        // Hard copies of the BootstrapperApplicationState enumeration, so that we can use them in XAML.
        public enum InstallState
        {
            Initializing,
            Present,
            NotPresent,
            Installing,
            UnInstalling,
            Cancelled,
            InstallSucceded,
            InstallFailed,
            UnInstallSucceded,
            UnInstallFailed
        }

        /// <summary>
        /// Handlers read this field directly to check for cancellation; only assigning through
        /// State triggers notifications, the refresh and the follow-up actions.
        /// </summary>
        private InstallState state;
        private string message;
        private int progress;
        /// <summary>
        /// Latest overall percentages reported by the engine for the cache and execute phases;
        /// Progress is their average.
        /// </summary>
        private int cacheProgress;
        private int executeProgress;
        private BootstrapperApplicationModel model;

        /// <summary>
        /// Must be assigned before DoInitialActions runs at full display level, because that method
        /// shows it.
        /// </summary>
        public Window MainUI { get; set; }

        public ICommand InstallCommand { get; private set; }
        public ICommand UninstallCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public SlidesShowViewModel SlidesShowVM { get; private set; }

        public InstallViewModel(BootstrapperApplicationModel model)
        {
            this.model = model;
            // The field already holds Initializing, the enum's first value, so this assignment
            // changes nothing and skips the setter's side effects, which would otherwise touch
            // commands that aren't created yet.
            State = InstallState.Initializing;
            WireUpEventHandlers();

            // Install is enabled only while the package is detected as absent, and Uninstall only
            // while it is present; Refresh makes bound controls re-query these predicates.
            InstallCommand = new DelegateCommand(() => this.model.PlanAction(LaunchAction.Install), () => State == InstallState.NotPresent);
            UninstallCommand = new DelegateCommand(() => this.model.PlanAction(LaunchAction.Uninstall), () => State == InstallState.Present);
            // Cancel has three roles. While running it only marks the state Cancelled, and engine
            // callbacks then return Cancel. After a successful uninstall it removes private data
            // and shuts down. In any other state it shuts down, first launching the app if the
            // install succeeded. Once Cancelled it is disabled.
            CancelCommand = new DelegateCommand(
                () =>
                {
                    this.model.LogMessage("Cancelling...");
                    
                    if (State == InstallState.Installing || State == InstallState.UnInstalling)
                    {
                        State = InstallState.Cancelled;
                    }
                    else if (State == InstallState.UnInstallSucceded)
                    {
                        Utils.RemovePrivateData();

                        CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
                    }
                    else
                    {
                        if (state == InstallState.InstallSucceded)
                        {
                            // A failed launch is swallowed so that the shutdown below still
                            // happens.
                            try
                            {
                                Utils.LaunchApp(model.GetAppLaunchFileName());
                            }
                            catch { }
                        }

                        CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
                    }
                },
                () => State != InstallState.Cancelled);

            SlidesShowVM = new SlidesShowViewModel();
        }

        /// <summary>
        /// At full display level the window is shown and the user drives the flow; otherwise the
        /// requested launch action starts straight away with no interaction.
        /// </summary>
        public void DoInitialActions()
        {
            if (model.DisplayLevel == Display.Full)
            {
                MainUI.Show();
            }
            else
            {
                switch (model.LaunchAction)
                {
                    case LaunchAction.Install:
                        {
                            InstallCommand.Execute(null);
                            break;
                        }
                    case LaunchAction.Uninstall:
                        {
                            UninstallCommand.Execute(null);
                            break;
                        }
                    // Other launch actions start nothing here.
                    default:
                        break;
                }
            }
        }

        public string Message
        {
            get { return message; }
            set
            {
                if (message != value)
                {
                    message = value;
                    this.RaisePropertyChanged(() => Message);
                }
            }
        }

        public InstallState State
        {
            get { return state; }
            set
            {
                // Acts only on a real change. The order is: Message takes the state's name, then
                // the State notification, then the command and page refresh on the dispatcher,
                // then the slide show, silent-mode and post-install steps.
                if( state != value )
                {
                    state = value;
                    Message = state.ToString();
                    this.RaisePropertyChanged(() => State);
                    this.Refresh();

                    StartSlidesShowing();
                    SilentModeActions();
                    PostInstallActions();
                }
            }
        }

        /// <summary>
        /// Without full display, reaching any of the four final states runs CancelCommand. A
        /// successful install therefore launches the app and shuts down, a successful uninstall
        /// removes private data and shuts down, and a failure just shuts down.
        /// </summary>
        private void SilentModeActions()
        {
            if (model.DisplayLevel != Display.Full)
            {
                switch (State)
                {
                    case InstallState.InstallSucceded:
                    case InstallState.InstallFailed:
                    case InstallState.UnInstallSucceded:
                    case InstallState.UnInstallFailed:
                        CancelCommand.Execute(null);
                        break;
                    default:
                        break;
                }
            }
        }

        private void PostInstallActions()
        {
            if (model.DisplayLevel == Display.Full)
            {
                switch (State)
                {
                    case InstallState.InstallSucceded:
                        break;
                    default:
                        break;
                }
            }
        }

        private void StartSlidesShowing()
        {
            if (State == InstallState.Installing || State == InstallState.UnInstalling)
            {
                SlidesShowVM.ProgressAdvertStart();
            }
        }

        /// <summary>
        /// Raises a change notification on every assignment, even when the value is the same.
        /// </summary>
        public int Progress
        {
            get { return progress; }
            set { 
                progress = value;
                this.RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// Builds a new view on every read, so the Refresh notification swaps in a fresh page for
        /// the current state. Initializing and Cancelled fall to the default error page.
        /// </summary>
        public UserControl MainPage
        {
            get
            {
                switch (State)
                {
                    case InstallState.Present:
                        return new UnInstallWelcomeSubView();

                    case InstallState.NotPresent:
                        return new InstallWelcomeSubView();
                        
                    case InstallState.Installing:
                    case InstallState.UnInstalling:
                        return new InstallProgressSubView(this);
                    
                    case InstallState.InstallSucceded:
                        return new InstallSuccessSubView();

                    case InstallState.UnInstallSucceded:
                        return new UnInstallSuccessSubView();

                    case InstallState.InstallFailed:
                    case InstallState.UnInstallFailed:
                        return new InstallErrorSubView();
                                                
                    default:
                        return new InstallErrorSubView();
                }
            }
        }

        #region Internal Event Handlers
        /// <summary>
        /// Only the package whose id matches the engine string variable MsiPackageId, compared
        /// ordinally, decides whether the product counts as present; other packages are ignored.
        /// </summary>
        protected void DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            if (e.PackageId.Equals(model.GetBurnStringVariable("MsiPackageId"), StringComparison.Ordinal))
            {
                State = e.State == PackageState.Present ? InstallState.Present : InstallState.NotPresent;
            }
        }

        /// <summary>
        /// A cancel made during planning ends the application here instead of applying the plan.
        /// </summary>
        protected void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            if (InstallState.Cancelled == state)
            {
                CustomBootstrapperApplication.Dispatcher.InvokeShutdown();
            }
            else // Apply the packages
            {
                model.ApplyAction();
            }
        }

        protected void ApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            // Only NotPresent is treated as an install; every other state when applying begins
            // counts as an uninstall.
            State = (State == InstallState.NotPresent) ? InstallState.Installing : InstallState.UnInstalling;
        }

        protected void ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            // The Cancel result is set both when a package starts and when it completes, so a
            // cancel takes effect at the next package boundary.
            if (state == InstallState.Cancelled)
            {
                e.Result = Result.Cancel;
            }
        }

        protected void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            if (state == InstallState.Cancelled)
            {
                e.Result = Result.Cancel;
            }
        }

        protected void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // Status is the engine's result code, where 0 means success. Example: Status 0 while
            // Installing gives InstallSucceded, and a nonzero Status while UnInstalling gives
            // UnInstallFailed. Any state other than Installing is mapped as an uninstall.
            model.FinalResult = e.Status;
            State =
                e.Status == 0 ? State == InstallState.Installing ? InstallState.InstallSucceded : InstallState.UnInstallSucceded :
                State == InstallState.Installing ? InstallState.InstallFailed : InstallState.UnInstallFailed;
        }

        protected void ResolveSource(object sender, ResolveSourceEventArgs args)
        {
            // Asks the engine to download when the payload has a download source and otherwise
            // continues with Ok.
            if (!string.IsNullOrEmpty(args.DownloadSource))
            {
                args.Result = Result.Download;
            }
            else
            {
                args.Result = Result.Ok;
            }
        }

        protected void CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs args)
        {
            cacheProgress = args.OverallPercentage;
            // Integer average of the two phases, truncated: cache 100 and execute 41 give (100 +
            // 41) / 2 = 70.
            Progress = (cacheProgress + executeProgress) / 2;

            args.Result = (state == InstallState.Cancelled) ? Result.Cancel : Result.Ok;
        }

        protected void ExecuteProgress(object sender, ExecuteProgressEventArgs args)
        {
            executeProgress = args.OverallPercentage;
            Progress = (cacheProgress + executeProgress) / 2;

            args.Result = (state == InstallState.Cancelled) ? Result.Cancel : Result.Ok;
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Runs through Dispatcher.Invoke so that the CanExecuteChanged events and the MainPage
        /// notification happen on the dispatcher's thread, whichever thread changed State.
        /// </summary>
        private void Refresh()
        {
            CustomBootstrapperApplication.Dispatcher.Invoke(
                () =>
                {
                    ((DelegateCommand)InstallCommand).RaiseCanExecuteChanged();
                    ((DelegateCommand)UninstallCommand).RaiseCanExecuteChanged();
                    ((DelegateCommand)CancelCommand).RaiseCanExecuteChanged();
                    this.RaisePropertyChanged(() => MainPage);
                });
        }

        /// <summary>
        /// Called once from the constructor; the handlers stay subscribed for the object's
        /// lifetime.
        /// </summary>
        private void WireUpEventHandlers()
        {
            model.BootstrapperApplication.DetectPackageComplete += new EventHandler<DetectPackageCompleteEventArgs>(DetectPackageComplete);
            model.BootstrapperApplication.PlanComplete += new EventHandler<PlanCompleteEventArgs>(PlanComplete);
            model.BootstrapperApplication.ApplyComplete += new EventHandler<ApplyCompleteEventArgs>(ApplyComplete);
            model.BootstrapperApplication.ApplyBegin += new EventHandler<ApplyBeginEventArgs>(ApplyBegin);
            model.BootstrapperApplication.ExecutePackageBegin += new EventHandler<ExecutePackageBeginEventArgs>(ExecutePackageBegin);
            model.BootstrapperApplication.ExecutePackageComplete += new EventHandler<ExecutePackageCompleteEventArgs>(ExecutePackageComplete);
            model.BootstrapperApplication.ResolveSource += new EventHandler<ResolveSourceEventArgs>(ResolveSource);
            model.BootstrapperApplication.CacheAcquireProgress += new EventHandler<CacheAcquireProgressEventArgs>(CacheAcquireProgress);
            model.BootstrapperApplication.ExecuteProgress += new EventHandler<ExecuteProgressEventArgs>(ExecuteProgress);
        }
        #endregion
    }
}
