/*
 * Appends one line, with the time, part name and version, to a per-part log file in the temp
 * folder; the container must already hold ShortName and Version.
 */
using System;
using System.IO;
using Unity;

namespace Obrotro.MetaInstaller
{
    public static class Log
    {
        // Starts the part's log file, <shortName>_<name>.log in the temp folder.
        public static void Init(string name)
        {
            var container = InstallationEnvironment.Container;
            var path = Path.Combine(Path.GetTempPath(), container.Resolve<string>("ShortName") + "_" + name + ".log");
            File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, name, container.Resolve<string>("Version"), Environment.NewLine));
        }
    }
}
