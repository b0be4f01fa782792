/*
 * Code-behind for the uninstall success page; its Support button opens the link Utils resolves
 * from the resource key InfoBtnSupportUrl.
 */
using System.Windows;
using System.Windows.Controls;

using CustomBA.Misc;

namespace CustomBA.Views
{
    public partial class UnInstallSuccessSubView : UserControl
    {
        public UnInstallSuccessSubView()
        {
            InitializeComponent();
        }

        private void btnSupport_Click(object sender, RoutedEventArgs e)
        {
            Utils.NavigateToUrlByResource("InfoBtnSupportUrl");
        }
    }
}
