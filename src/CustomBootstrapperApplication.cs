/*
 * Hosts the installer UI for the WiX bootstrapper engine: Run builds the model, view model and
 * window, starts detection, pumps WPF messages, then quits the engine with the model's final
 * result.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using CustomBA.ViewModels;
using CustomBA.Views;
using CustomBA.Models;

[assembly: BootstrapperApplication(typeof(CustomBA.CustomBootstrapperApplication))]

namespace CustomBA
{
  public class CustomBootstrapperApplication : BootstrapperApplication
  {

    public static System.Windows.Threading.Dispatcher Dispatcher { get; set; }

    protected override void Run()
    {
      Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

      var bAModel = new BootstrapperApplicationModel(this);
      var installViewModel = new InstallViewModel(bAModel);

      var mainUI = new InstallView(installViewModel);
      installViewModel.MainUI = mainUI;
      bAModel.SetWindowHandle(mainUI);

      this.Engine.Detect();

      installViewModel.DoInitialActions();

      // Blocks until the dispatcher is shut down, so Quit runs only after that.
      System.Windows.Threading.Dispatcher.Run();

      this.Engine.Quit(bAModel.FinalResult);
    }
  }
}
