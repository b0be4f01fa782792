using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace CustomBA.Models
{
    /// <summary>
    /// The view model's bridge to Burn's engine.
    /// </summary>
    public class BootstrapperApplicationModel
    {
        private IntPtr hwnd;

        public BootstrapperApplicationModel(BootstrapperApplication bootstrapperApplication)
        {
            BootstrapperApplication = bootstrapperApplication;
        }

        public BootstrapperApplication BootstrapperApplication { get; private set; }

        /// <summary>
        /// The status that Run hands to Engine.Quit.
        /// </summary>
        public int FinalResult { get; set; }

        public Display DisplayLevel
        {
            get { return BootstrapperApplication.Command.Display; }
        }

        public LaunchAction LaunchAction
        {
            get { return BootstrapperApplication.Command.Action; }
        }

        /// <summary>
        /// Run calls this before the window is shown, so the handle is created here.
        /// </summary>
        public void SetWindowHandle(Window view)
        {
            hwnd = new WindowInteropHelper(view).EnsureHandle();
        }

        public void PlanAction(LaunchAction action)
        {
            BootstrapperApplication.Engine.Plan(action);
        }

        public void ApplyAction()
        {
            BootstrapperApplication.Engine.Apply(hwnd);
        }

        public void LogMessage(string message)
        {
            BootstrapperApplication.Engine.Log(LogLevel.Standard, message);
        }

        public string GetBurnStringVariable(string name)
        {
            return BootstrapperApplication.Engine.StringVariables[name];
        }

        /// <summary>
        /// The installed program that is started on close after a successful install.
        /// </summary>
        public string GetAppLaunchFileName()
        {
            return GetBurnStringVariable("AppLaunchFileName");
        }
    }
}
