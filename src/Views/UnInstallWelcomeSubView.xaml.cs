/*
 * Uninstall welcome page that shows one of two controls for the remove-data setting:
 * chkRemoveChecked when Utils reports removal on and chkRemoveEmpty when it is off. Clicking the
 * visible control flips the setting and swaps which control is shown.
 */
using System.Windows;
using System.Windows.Controls;

using CustomBA.Misc;

namespace CustomBA.Views
{
    public partial class UnInstallWelcomeSubView : UserControl
    {
        public UnInstallWelcomeSubView()
        {
            InitializeComponent();

            updateRemoveButtons();
        }

        /// <summary>
        /// Clicking the checked control turns removal off, so the empty control becomes the visible
        /// one.
        /// </summary>
        private void chkRemoveChecked_Click(object sender, RoutedEventArgs e)
        {
            Utils.setRemoveData(false);
            updateRemoveButtons();
        }

        private void chkRemoveEmpty_Click(object sender, RoutedEventArgs e)
        {
            Utils.setRemoveData(true);
            updateRemoveButtons();
        }

        /// <summary>
        /// Reads the setting on each call, so the display matches it when the page is built and
        /// after every click.
        /// </summary>
        private void updateRemoveButtons()
        {
            bool removeData = Utils.getRemoveData();

            if (removeData)
            {
                chkRemoveChecked.Visibility = Visibility.Visible;
                chkRemoveEmpty.Visibility = Visibility.Collapsed;
            }
            else 
            {
                chkRemoveChecked.Visibility = Visibility.Collapsed;
                chkRemoveEmpty.Visibility = Visibility.Visible;                
            }
        }

    }
}
