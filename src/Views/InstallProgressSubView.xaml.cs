/*
 * Code-behind for the progress page, which keeps the InstallViewModel passed in by MainPage and
 * forwards the More button to the slide show to open the current slide's link.
 */
using System.Windows;
using System.Windows.Controls;
using CustomBA.ViewModels;
using CustomBA.Misc;

namespace CustomBA.Views
{
    public partial class InstallProgressSubView : UserControl
    {
        private InstallViewModel viewModel;
        
        public InstallProgressSubView( InstallViewModel viewModel )
        {
            this.viewModel = viewModel;
            InitializeComponent();
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SlidesShowVM.NavigateToMore();
        }
    }
}
