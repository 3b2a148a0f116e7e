// Stand-in for the device host's plug-in SDK (not available here): the base class of a plug-in.
namespace Zalbevan
{
    using System;
    using System.IO;

    public abstract class Plugin
    {
        public PluginLocalization Localization { get; } = new PluginLocalization();

        /// <summary>The application the plug-in drives, handed to the host by the plug-in.</summary>
        public AdobeClientApplication ClientApplication { get; protected set; }

        /// <summary>Keyboard-shortcut actions handed to the host, and the parameters it shows for them.</summary>
        public PluginAction[] KeyboardActions { get; protected set; } = new PluginAction[0];

        public PluginActionParameter[] KeyboardActionParameters { get; protected set; } = new PluginActionParameter[0];

        public virtual void Load()
        {
        }

        public virtual void Unload()
        {
        }

        /// <summary>Runs a command of the plug-in's application; the plug-in decides how it reaches it.</summary>
        public abstract void RunCommand(String commandName, String parameter);

        /// <summary>Receives what a wheel tool hands on through <see cref="WheelTool"/>'s ExecuteAction.</summary>
        public abstract void ExecuteWheelToolAction(String action, String parameter, Int32 ticks);

        /// <summary>ZALBEVAN_PLUGIN_DATA_DIR points it at a folder; else a folder per plug-in under local application data.</summary>
        public String GetPluginDataDirectory()
        {
            var directory = Environment.GetEnvironmentVariable("ZALBEVAN_PLUGIN_DATA_DIR");
            if (String.IsNullOrEmpty(directory))
            {
                directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zalbevan", "PluginData", this.GetType().Name);
            }

            Directory.CreateDirectory(directory);
            return directory;
        }
    }

    public class PluginLocalization
    {
        /// <summary>There is no translation table here, so every key is its own text.</summary>
        public String GetString(String key) => key;
    }
}
