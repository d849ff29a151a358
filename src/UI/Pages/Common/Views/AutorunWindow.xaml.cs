using Obrotro.MetaInstaller.UI.Pages.Common.ViewModels;

namespace Obrotro.MetaInstaller.UI.Pages.Common.Views
{
    public partial class AutorunWindow
    {
        // Shown by its Visibility binding once the view model turns Visible.
        public AutorunWindow(AutoRunViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
