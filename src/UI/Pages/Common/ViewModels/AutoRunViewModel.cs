using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Unity;

namespace Obrotro.MetaInstaller.UI.Pages.Common.ViewModels
{
    public class AutoRunViewModel : INotifyPropertyChanged
    {
        private Visibility _visible = Visibility.Hidden;

        public event PropertyChangedEventHandler PropertyChanged;

        // Raised off the UI thread with whether the product's media is present.
        public event Action<bool> AutoRunReadyEventHandler;

        public AutoRunViewModel()
        {
            // Queued on the UI dispatcher, so the report comes once the caller has subscribed.
            InstallationEnvironment.Container.Resolve<Dispatcher>().BeginInvoke(new Action(() => Task.Run(() =>
            {
                AutoRunReadyEventHandler?.Invoke(Directory.Exists(InstallationEnvironment.Manager.MediaPath));
            })));
        }

        public Visibility Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Visible)));
            }
        }
    }
}
