// Stand-in for the device host's plug-in SDK (not available here): the application a plug-in drives, as the host watches it.
namespace Zalbevan
{
    using System;
    using System.Diagnostics;
    using System.Linq;

    public enum AppStatus
    {
        NotRunning,
        Available,
    }

    public class InstalledVersion
    {
        public String Language { get; set; }

        public String InstallationDirectory { get; set; }
    }

    public abstract class AdobeClientApplication
    {
        protected AdobeClientApplication(String applicationName)
        {
        }

        /// <summary>ZALBEVAN_EDITOR_INSTALL_DIR and ZALBEVAN_EDITOR_LANGUAGE say where the editor is installed and in which language.</summary>
        public InstalledVersion LatestInstalledVersion => new InstalledVersion
        {
            Language = Environment.GetEnvironmentVariable("ZALBEVAN_EDITOR_LANGUAGE") ?? "en_US",
            InstallationDirectory = Environment.GetEnvironmentVariable("ZALBEVAN_EDITOR_INSTALL_DIR") ?? "",
        };

        public abstract String GetDisplayName();

        public AppStatus GetApplicationStatus()
        {
            var running = Process.GetProcesses().Any(process => this.IsProcessNameSupported(process.ProcessName));
            return running ? AppStatus.Available : AppStatus.NotRunning;
        }

        protected abstract Boolean IsProcessNameSupported(String processName);
    }
}
