/*
 * Code-behind for the error screen, whose support button passes the resource key InfoBtnSupportUrl
 * to Utils.NavigateToUrlByResource.
 */
using CustomBA.ViewModels;
using CustomBA.Misc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CustomBA.Views
{
  /// <summary>
  /// Interaction logic for InstallErrorSubView.xaml
  /// </summary>
  public partial class InstallErrorSubView : UserControl
  {
    public InstallErrorSubView()
    {
      InitializeComponent();
    }

    private void btnSupport_Click(object sender, RoutedEventArgs e)
    {
      Utils.NavigateToUrlByResource("InfoBtnSupportUrl");
    }
  }
}
