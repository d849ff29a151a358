/*
 * Exercises the startup helpers against real machine state: the HKLM registry, the temp folder and
 * a folder beside the test binaries. Each test sets the static InstallationEnvironment members it
 * needs, and each test that writes to the machine undoes that in a finally block.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Obrotro.Console.Common;
using Obrotro.MetaInstaller;
using Unity;
using Xunit;

// The tests share InstallationEnvironment's static state and the registry.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obrotro.MetaInstaller.AutoRun.Tests
{
    public class StartupTests
    {
        [Fact]
        public void SetupApplicationNamesNamesBothTypes()
        {
            // SetupApplicationNames reads the product from this manager, so it must be set first.
            InstallationEnvironment.Manager = new InstallationManager(ProductName.Server);

            MetaInstallerApplication.SetupApplicationNames(MetaInstallerApplication.MetainstallerApplicationType.MasterBundle);
            Assert.Equal("Obrotro Server Setup", MetaInstallerApplication.ApplicationName);
            // Calling AutoRun after MasterBundle shows the suffix is dropped rather than kept.
            MetaInstallerApplication.SetupApplicationNames(MetaInstallerApplication.MetainstallerApplicationType.AutoRun);
            Assert.Equal("Obrotro Server", MetaInstallerApplication.ApplicationName);
        }

        [Fact]
        public void RebootNeededReadsPendingFileRenames()
        {
            const string name = "PendingFileRenameOperations";
            // CreateSubKey returns a writable handle, which SetValue and DeleteValue below need.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager"))
            {
                // Kept so the finally block can put the machine back as it was.
                var earlier = key.GetValue(name);
                try
                {
                    key.DeleteValue(name, false);
                    // With no value, the lookup falls back to an empty array, so even anyProduct
                    // gives false.
                    Assert.False(CoreUtilities.RebootNeeded(true, false, "obrotro"));

                    // Neither entry contains "obrotro", and the empty one is skipped, so only
                    // anyProduct finds an entry.
                    key.SetValue(name, new[] { @"\??\C:\Temp\other.dll", "" }, RegistryValueKind.MultiString);
                    Assert.False(CoreUtilities.RebootNeeded(false, false, "obrotro"));
                    Assert.True(CoreUtilities.RebootNeeded(true, false, "obrotro"));

                    // The path holds "Obrotro", which matches "obrotro" because the search ignores
                    // case.
                    key.SetValue(name, new[] { @"\??\C:\Program Files\Obrotro\setup.dll", "" }, RegistryValueKind.MultiString);
                    Assert.True(CoreUtilities.RebootNeeded(false, false, "obrotro"));
                }
                finally
                {
                    // Deletes the value if none existed before, otherwise restores the saved one.
                    if (earlier == null)
                    {
                        key.DeleteValue(name, false);
                    }
                    else
                    {
                        key.SetValue(name, earlier, RegistryValueKind.MultiString);
                    }
                }
            }
        }

        [Fact]
        public void MetainstallerInstalledOnlyWithAVersion()
        {
            const string path = @"SOFTWARE\Obrotro\MetaInstaller";
            // Assumes the machine has no such key when the test starts.
            Assert.False(MetaInstallerComponent.IsAnyVersionOfMetainstallerInstalled());
            try
            {
                using (var key = Registry.LocalMachine.CreateSubKey(path))
                {
                    Assert.False(MetaInstallerComponent.IsAnyVersionOfMetainstallerInstalled());
                    // The key alone reports false; only one version subkey makes it true.
                    key.CreateSubKey("1.0").Close();
                    Assert.True(MetaInstallerComponent.IsAnyVersionOfMetainstallerInstalled());
                }
            }
            finally
            {
                // Removes the whole parent tree so later runs start again without the key.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Obrotro", false);
            }
        }

        [Fact]
        public void LogInitStartsTheNamedFile()
        {
            InstallationEnvironment.Container = new UnityContainer();
            CommonInitialization.Initialize(InstallationEnvironment.Container, "XDMetaInstaller", "1.2.3.4", "XDMI", new NullLog());
            var path = Path.Combine(Path.GetTempPath(), "XDMI_AutoRun.log");
            File.Delete(path);
            try
            {
                Log.Init("AutoRun");

                Assert.EndsWith(" AutoRun 1.2.3.4", File.ReadAllLines(path)[0]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CheckMediaPassesWhenTheMediaIsThere()
        {
            InstallationEnvironment.Manager = new InstallationManager(ProductName.Server);
            // With the folder present, the loop exits at once and never shows a message box.
            Directory.CreateDirectory(InstallationEnvironment.Manager.MediaPath);
            try
            {
                Assert.True(CheckMedia.CheckAndPromptForMedia());
            }
            finally
            {
                // A non-recursive delete works here because the test leaves the folder empty.
                Directory.Delete(InstallationEnvironment.Manager.MediaPath);
            }
        }
    }
}
