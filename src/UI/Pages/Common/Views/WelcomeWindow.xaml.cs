/*
 * Welcome window code-behind; binds the view model type the autorun window uses too.
 */
using Obrotro.MetaInstaller.UI.Pages.Common.ViewModels;

namespace Obrotro.MetaInstaller.UI.Pages.Common.Views
{
    public partial class WelcomeWindow
    {
        public WelcomeWindow(AutoRunViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
