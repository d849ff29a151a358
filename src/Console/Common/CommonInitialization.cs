/*
 * Registers the log, plus the product name, version and short name as strings keyed by name;
 * Log.Init later resolves ShortName and Version by those keys.
 */
using Unity;

namespace Obrotro.Console.Common
{
    public static class CommonInitialization
    {
        public static void Initialize(IUnityContainer container, string productName, string version, string shortName, ICommonLog log)
        {
            container.RegisterInstance(log);
            container.RegisterInstance("ProductName", productName);
            container.RegisterInstance("Version", version);
            container.RegisterInstance("ShortName", shortName);
        }
    }
}
