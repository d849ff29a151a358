/*
 * Process-wide static holders for the installation manager and Unity container.
 */
using Unity;

namespace Obrotro.MetaInstaller
{
    public static class InstallationEnvironment
    {
        public static InstallationManager Manager { get; set; }

        public static IUnityContainer Container { get; set; }
    }
}
