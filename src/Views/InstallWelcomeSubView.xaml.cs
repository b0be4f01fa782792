using System.Windows;
using System.Windows.Controls;

namespace CustomBA.Views
{
    public partial class InstallWelcomeSubView : UserControl
    {
    }
}
