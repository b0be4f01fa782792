/*
 * Main installer window bound to the InstallViewModel; a close request runs the Cancel command and
 * the window itself stays open, since only a dispatcher shutdown ends it.
 */
using System.ComponentModel;
using System.Windows;
using CustomBA.ViewModels;

namespace CustomBA.Views
{
    /// <summary>
    /// Interaction logic for InstallView.xaml
    /// </summary>
    public partial class InstallView : Window
    {
        InstallViewModel viewModel;

        public InstallView(InstallViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            this.DataContext = viewModel;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            viewModel.CancelCommand.Execute(this);
            e.Cancel = true;
        }
    }
}
