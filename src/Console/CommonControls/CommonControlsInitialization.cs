/*
 * Registers the UI dispatcher and, under the ApplicationName key, the application name;
 * AutoRunViewModel and CheckMedia later resolve them from the container.
 */
using System.Windows.Threading;
using Unity;

namespace Obrotro.Console.CommonControls
{
    public static class CommonControlsInitialization
    {
        public static void Initialize(IUnityContainer container, Dispatcher dispatcher, string applicationName)
        {
            container.RegisterInstance(dispatcher);
            container.RegisterInstance("ApplicationName", applicationName);
        }
    }
}
