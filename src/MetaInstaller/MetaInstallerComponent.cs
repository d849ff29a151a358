using Microsoft.Win32;

namespace Obrotro.MetaInstaller
{
    public static class MetaInstallerComponent
    {
        // Each installed version of the metainstaller leaves a subkey named after it.
        public static bool IsAnyVersionOfMetainstallerInstalled()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Obrotro\MetaInstaller"))
            {
                return key != null && key.SubKeyCount > 0;
            }
        }
    }
}
