/*
 * Runs the installer's autorun as a WPF application. The constructor creates the installation
 * manager and shows a splash image chosen by the high-contrast setting. OnStartup checks for a
 * pending reboot, sets up the Unity container and shared services, and takes a named mutex so only
 * one instance continues. After the media check it opens a window, and the splash closes once that
 * window is loaded or the view model reports it is ready. OnExit and Dispose both release the
 * mutex and null the field, so whichever runs second skips it.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using Unity;
using Obrotro.Console.Common;
using Obrotro.Console.CommonControls;
using Obrotro.MetaInstaller;
using Obrotro.MetaInstaller.UI.Pages.Common.Views;
using Obrotro.MetaInstaller.UI.Pages.Common.ViewModels;

namespace Obrotro.MetaInstaller.AutoRun
{
    // Interaction logic for Autorun.xaml
    public partial class Autorun : IDisposable
    {
        /// <summary>
        /// Set by Dispose(true), so later calls return early.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Held from OnStartup until OnExit or Dispose; it stays null when startup stops at the
        /// reboot check.
        /// </summary>
        private Mutex _singleInstanceMutex;
        private readonly SplashScreen _splashScreen;

        private WelcomeWindow _welcomeWindow;

        public Autorun()
        {
            // Need to initialize InstallationManager before we initialize our container
            InstallationEnvironment.Manager = new InstallationManager(ProductName.Server);

            // check to see if an accessibility option like High Contrast is enabled that defines window color scheme
            if (SystemParameters.HighContrast)
            {
                // check to see if the High Contrast feature is set to use high contrast colors with white background
                string fullPath;
                // A white window brush means a white background, so the black-on-white image is
                // used; any other color gets the white-on-black image.
                if (SystemColors.WindowBrush.Color == System.Windows.Media.Colors.White)
                {
                    fullPath = @"Resources/Loader_h32bit_520x300_blkOnwht_v75.png";
                }
                else
                {
                    fullPath = @"Resources/Loader_h32bit_520x300_whtOnblk_v75.png";
                }

                // create instance of System.Windows.SplashScreen
                _splashScreen = new SplashScreen(Assembly.GetAssembly(typeof(MetaInstallerApplication)), fullPath);
            }
            else
            {
                // create instance of System.Windows.SplashScreen
                _splashScreen = new SplashScreen(Assembly.GetAssembly(typeof(MetaInstallerApplication)), @"Resources/Loader_h32bit_520x300_v75_Modern.png");
            }

            // Passing false turns off auto-close, so the splash stays up until one of the Close
            // calls in OnStartup.
            _splashScreen.Show(false);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // A pending reboot shuts down before the container or mutex is created.
            if (CoreUtilities.RebootNeeded(false, true, "obrotro"))
            {
                Shutdown();
                return;
            }

            // The type becomes MasterBundle only when nothing is installed; otherwise it keeps its
            // current value.
            if (!MetaInstallerComponent.IsAnyVersionOfMetainstallerInstalled())
            {
                MetaInstallerApplication.ApplicationType = MetaInstallerApplication.MetainstallerApplicationType.MasterBundle;
            }

            // Names are always set up for MasterBundle, whatever ApplicationType holds.
            MetaInstallerApplication.SetupApplicationNames(MetaInstallerApplication.MetainstallerApplicationType.MasterBundle);

            var container = new UnityContainer();
            InstallationEnvironment.Container = container;

            ICommonLog log = new NullLog();

            CommonInitialization.Initialize(container, "XDMetaInstaller", this.GetType().Assembly.GetName().Version.ToString(), "XDMI", log);
            CommonControlsInitialization.Initialize(container, this.Dispatcher, MetaInstallerApplication.ApplicationName);

            bool createdNew;
            // With initiallyOwned true, this process owns the mutex only when createdNew is true;
            // a second instance sees false and shuts down.
            _singleInstanceMutex = new Mutex(true, @"Obrotro.AutoRun", out createdNew);
            
            if (createdNew)
            {
                // Replaces the manager created in the constructor.
                InstallationEnvironment.Manager = new InstallationManager(ProductName.Server);

                // Returns false when media is not confirmed, and the application then shuts down.
                if (CheckMedia.CheckAndPromptForMedia())
                {
                    Log.Init("AutoRun");

                    switch (MetaInstallerApplication.ApplicationType)
                    {
                        case MetaInstallerApplication.MetainstallerApplicationType.MasterBundle:
                            {
                                _welcomeWindow = new WelcomeWindow(new AutoRunViewModel());

                                _welcomeWindow.Loaded += (sender, args) =>
                                {
                                    // TimeSpan.Zero closes the splash at once, with no fade.
                                    _splashScreen.Close(TimeSpan.Zero);
                                };
                                _welcomeWindow.Show();
                            }
                            break;
                        default:
                            {
                                // This window is never shown directly; it appears when Visible is
                                // set after the view model reports it is ready.
                                var viewModel = new AutoRunViewModel();

                                var autorunWnd = new AutorunWindow(viewModel);

                                viewModel.AutoRunReadyEventHandler += ready =>
                                {
                                    // A false signal is ignored, so the splash stays up and the
                                    // window stays hidden.
                                    if (ready && autorunWnd.Dispatcher != null)
                                    {
                                        // Invoke runs the splash close and the visibility change
                                        // on the window's dispatcher thread.
                                        autorunWnd.Dispatcher.Invoke(new Action(() =>
                                        {
                                            _splashScreen.Close(TimeSpan.Zero);
                                            viewModel.Visible = Visibility.Visible;
                                        }));
                                    }
                                };
                            }
                            break;
                    }

                }
                else
                {
                    Shutdown();
                }
            }
            else
            {
                Shutdown();
            }
        }

        // clear out variable to prepare for the application to exit.
        protected override void OnExit(ExitEventArgs e)
        {
            if (_singleInstanceMutex != null)
            {
                _singleInstanceMutex.Close();
                _singleInstanceMutex = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // A call with disposing false does nothing.
            if(_disposed || !disposing)
            {
                return;
            }

            // Close the _singleInstanceMutex if it hasn't been closed out already
            if (_singleInstanceMutex != null)
            {
                _singleInstanceMutex.Close();
                _singleInstanceMutex = null;
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
