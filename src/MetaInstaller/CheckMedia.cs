/*
 * Loops until the product's media folder exists, asking the user through a message box each time
 * it is missing; Cancel ends the loop with false.
 */
using System.IO;
using System.Windows;
using Unity;

namespace Obrotro.MetaInstaller
{
    public static class CheckMedia
    {
        // Asks for the installation media until it is there; false when the user cancels.
        public static bool CheckAndPromptForMedia()
        {
            // The path is checked again after every OK, so the loop ends once the folder appears.
            while (!Directory.Exists(InstallationEnvironment.Manager.MediaPath))
            {
                if (!PromptForMedia())
                {
                    return false;
                }
            }
            return true;
        }

        private static bool PromptForMedia()
        {
            // The caption is resolved from the container, so ApplicationName must be registered
            // before any prompt.
            return MessageBox.Show("Insert the installation media, then click OK.", InstallationEnvironment.Container.Resolve<string>("ApplicationName"),
                MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK;
        }
    }
}
