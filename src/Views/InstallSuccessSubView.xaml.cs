/*
 * Code-behind for the success screen: each social button hands a resource key to
 * Utils.NavigateToUrlByResource, and two controls act as one start-app checkbox, with exactly one
 * visible at a time according to Utils.getStartApp.
 */
using CustomBA.ViewModels;
using CustomBA.Misc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CustomBA.Views
{
  /// <summary>
  /// Interaction logic for InstallSuccessSubView.xaml
  /// </summary>
  public partial class InstallSuccessSubView : UserControl
  {
    public InstallSuccessSubView()
    {
      InitializeComponent();
      // Shows the control that matches the stored setting as soon as the controls exist.
      updateStartButtons();
    }

    private void btnGooglePlus_Click(object sender, RoutedEventArgs e)
    {
      Utils.NavigateToUrlByResource("InfoBtnGooglePlusUrl");
    }

    private void btnTwitter_Click(object sender, RoutedEventArgs e)
    {
      Utils.NavigateToUrlByResource("InfoBtnTwitterUrl");
    }

    private void btnFacebook_Click(object sender, RoutedEventArgs e)
    {
      Utils.NavigateToUrlByResource("InfoBtnFacebookUrl");
    }

    private void btnILanmenia_Click(object sender, RoutedEventArgs e)
    {
      Utils.NavigateToUrlByResource("InfoBtnDorteVioUrl");
    }

    /// <summary>
    /// Clicking the visible checked control clears the setting, then refreshes so the empty control
    /// shows instead.
    /// </summary>
    private void chkStartChecked_Click(object sender, RoutedEventArgs e)
    {
      Utils.setStartApp(false);
      updateStartButtons();
    }

    private void chkStartEmpty_Click(object sender, RoutedEventArgs e)
    {
      Utils.setStartApp(true);
      updateStartButtons();
    }

    /// <summary>
    /// Hidden keeps each control's layout space reserved, unlike Collapsed.
    /// </summary>
    private void updateStartButtons()
    {
      bool startChecked = Utils.getStartApp();

      if(startChecked)
      {
        chkStartChecked.Visibility = Visibility.Visible;
        chkStartEmpty.Visibility = Visibility.Hidden;
      }
      else
      {
        chkStartChecked.Visibility = Visibility.Hidden;
        chkStartEmpty.Visibility = Visibility.Visible;
      }
    }
  }
}
