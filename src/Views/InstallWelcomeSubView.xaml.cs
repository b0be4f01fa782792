/*
 * Code-behind for the install welcome page; it only loads the XAML markup.
 */
using CustomBA.ViewModels;
using CustomBA.Misc;
using System.Windows;
using System.Windows.Controls;

namespace CustomBA.Views
{
  /// <summary>
  /// Interaction logic for InstallWelcomeSubView.xaml
  /// </summary>
  public partial class InstallWelcomeSubView : UserControl
  {
    public InstallWelcomeSubView()
    {
      InitializeComponent();
    }
  }
}
