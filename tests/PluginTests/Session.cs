using System;
using System.IO;
using System.Threading;

using Newtonsoft.Json;
using Xunit;
using Zalbevan;
using Zalbevan.Editor;
using Zalbevan.Host;
using Zalbevan.PremiereProHelpers;

// The plug-in's settings are process-wide environment variables and its helper caches statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginTests
{
    /// <summary>
    /// A plug-in loaded by the example host against the editor stand-in, in folders of its own.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public Session(Action<String> prepareConfig = null, Boolean withEditor = true)
        {
            this.Root = Directory.CreateTempSubdirectory("plugin-tests").FullName;
            var data = Directory.CreateDirectory(Path.Combine(this.Root, "data")).FullName;
            var config = Directory.CreateDirectory(Path.Combine(this.Root, "config")).FullName;
            Environment.SetEnvironmentVariable("ZALBEVAN_PLUGIN_DATA_DIR", data);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            PremiereProHelper.SetPreferencesFilePath(null);
            prepareConfig?.Invoke(config);
            if (withEditor)
            {
                this.Editor.Start(Path.Combine(data, "SocketPort.txt"));
            }

            this.Host.Load();
            Assert.True(!withEditor || this.Editor.PanelConnected.Wait(5000), "The panel did not connect.");
        }

        public String Root { get; }

        public EditorStandIn Editor { get; } = new EditorStandIn();

        public ExampleHost Host { get; } = new ExampleHost();

        public String NextCommand()
        {
            Assert.True(this.Editor.Commands.TryTake(out var command, 5000), "No command reached the editor.");
            return command;
        }

        public CepCommand NextPanelCommand()
        {
            Assert.True(this.Editor.PanelMessages.TryTake(out var message, 5000), "No command reached the panel.");
            return JsonConvert.DeserializeObject<CepCommand>(message);
        }

        public void AssertPanelCommand(String name, Double increment, String parameter)
        {
            var command = this.NextPanelCommand();
            Assert.Equal((name, increment, parameter), (command.Name, command.IncrementValues[0], command.Args[0]));
        }

        public static void WaitFor(Func<Boolean> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, 5000), "The condition was not met in time.");
        }

        public void Dispose()
        {
            this.Host.Unload();
            this.Editor.Dispose();
            Directory.Delete(this.Root, true);
        }
    }
}
