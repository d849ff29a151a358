using System;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace Obrotro.Console.Common
{
    public static class CoreUtilities
    {
        // A reboot is needed while Windows still has files of the product (or, with anyProduct, any files)
        // to replace at the next start.
        public static bool RebootNeeded(bool anyProduct, bool tellUser, string product)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager"))
            {
                var operations = key?.GetValue("PendingFileRenameOperations") as string[] ?? new string[0];
                var needed = operations.Any(entry => entry.Length > 0 && (anyProduct || entry.IndexOf(product, StringComparison.OrdinalIgnoreCase) >= 0));
                if (needed && tellUser)
                {
                    TellUserToRestart();
                }
                return needed;
            }
        }

        private static void TellUserToRestart()
        {
            MessageBox.Show("A restart is pending. Restart the computer, then start setup again.", "Restart needed", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
