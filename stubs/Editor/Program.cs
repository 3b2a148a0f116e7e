// Stand-in for the video editor (not available here): a console that plays the editor's side of both links.
namespace Zalbevan.Editor
{
    using System;
    using System.IO;

    public static class Program
    {
        public static void Main(String[] args)
        {
            // The same folder the plug-in's data directory uses: ZALBEVAN_PLUGIN_DATA_DIR, or the host's default.
            var directory = Environment.GetEnvironmentVariable("ZALBEVAN_PLUGIN_DATA_DIR");
            if (String.IsNullOrEmpty(directory))
            {
                directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zalbevan", "PluginData", "PremiereProPlugin");
            }

            Directory.CreateDirectory(directory);
            using var editor = new EditorStandIn { Log = Console.WriteLine };
            editor.Start(Path.Combine(directory, "SocketPort.txt"));
            Console.WriteLine("Editor stand-in listening. Type: transport <fields|...>, workspaces <a|b|...>, fail <name>, pass <name>, quit");

            String line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                var parts = line.Trim().Split(' ', 2);
                var argument = parts.Length > 1 ? parts[1] : "";
                switch (parts[0])
                {
                    case "transport":
                        editor.SendEvent("TransportState|" + argument);
                        break;
                    case "workspaces":
                        editor.SendEvent("Workspaces|" + argument);
                        break;
                    case "fail":
                        editor.FailingCommands.Add(argument);
                        break;
                    case "pass":
                        editor.FailingCommands.Remove(argument);
                        break;
                    case "":
                        break;
                    default:
                        Console.WriteLine($"unknown command: {parts[0]}");
                        break;
                }
            }
        }
    }
}
