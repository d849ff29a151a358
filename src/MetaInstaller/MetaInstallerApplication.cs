/*
 * Holds the chosen application type and builds the display name from the current manager's
 * product, adding a suffix for the master bundle.
 */
namespace Obrotro.MetaInstaller
{
    public static class MetaInstallerApplication
    {
        // AutoRun comes first so that it is the default when nothing sets the type.
        public enum MetainstallerApplicationType
        {
            AutoRun,
            MasterBundle
        }

        public static MetainstallerApplicationType ApplicationType { get; set; }

        public static string ApplicationName { get; private set; }

        public static void SetupApplicationNames(MetainstallerApplicationType applicationType)
        {
            // The name is rebuilt from scratch on each call, so the suffix never stacks; Manager
            // must be set first.
            ApplicationName = "Obrotro " + InstallationEnvironment.Manager.Product;
            if (applicationType == MetainstallerApplicationType.MasterBundle)
            {
                ApplicationName += " Setup";
            }
        }
    }
}
