// Stand-in for the device host program (not available here): it loads the plug-in, finds its commands and wheel
// tools as a host would, and plays the device's part from typed lines.
namespace Zalbevan.Host
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Zalbevan.Devices.Zalbevan2Devices;

    public class ExampleHost
    {
        public PremiereProPlugin Plugin { get; } = new PremiereProPlugin();

        public List<PluginMultistateDynamicCommand> Commands { get; } = new List<PluginMultistateDynamicCommand>();

        public List<ActionEditorCommand> ActionEditors { get; } = new List<ActionEditorCommand>();

        public List<WheelTool> WheelTools { get; } = new List<WheelTool>();

        public void Load()
        {
            this.Plugin.Load();
            var types = typeof(PremiereProPlugin).Assembly.GetTypes().Where(t => !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null);
            foreach (var type in types.OrderBy(t => t.Name))
            {
                if (typeof(PluginMultistateDynamicCommand).IsAssignableFrom(type))
                {
                    var command = (PluginMultistateDynamicCommand)Activator.CreateInstance(type, true);
                    command.Plugin = this.Plugin;
                    command.Load();
                    this.Commands.Add(command);
                }
                else if (typeof(ActionEditorCommand).IsAssignableFrom(type))
                {
                    var command = (ActionEditorCommand)Activator.CreateInstance(type, true);
                    command.Plugin = this.Plugin;
                    command.Load();
                    this.ActionEditors.Add(command);
                }
                else if (typeof(WheelTool).IsAssignableFrom(type))
                {
                    var tool = (WheelTool)Activator.CreateInstance(type, true);
                    tool.Plugin = this.Plugin;
                    tool.Start();
                    this.WheelTools.Add(tool);
                }
            }
        }

        public void Unload()
        {
            this.WheelTools.ForEach(t => t.Stop());
            this.ActionEditors.ForEach(c => c.Unload());
            this.Commands.ForEach(c => c.Unload());
            this.Plugin.Unload();
        }

        /// <summary>Finds an item by its whole name, the last part of a dotted name, or its class name.</summary>
        public static T Find<T>(IEnumerable<T> items, String name, Func<T, String> getName)
        {
            return items.FirstOrDefault(i => getName(i).EqualsNoCase(name) || getName(i).EndsWith("." + name, StringComparison.OrdinalIgnoreCase) || i.GetType().Name.EqualsNoCase(name))
                ?? throw new ArgumentException($"no such name: {name}");
        }

        /// <summary>Runs one typed line and returns what the host would show.</summary>
        public String Execute(String line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }

            var fn = words.Last().EqualsNoCase("fn");
            var name = words.Length > 1 ? words[1] : "";
            var rest = String.Join(" ", words.Skip(2));
            switch (words[0])
            {
                case "list":
                    return String.Join(Environment.NewLine, this.Commands.Select(c => $"command {c.Name}: {c.DisplayName} [{State(c)}]{(c.IsHidden ? " (hidden)" : "")}")
                        .Concat(this.ActionEditors.Select(c => $"action editor {c.Name}: {c.DisplayName}"))
                        .Concat(this.WheelTools.Select(t => $"wheel tool {t.Name}: {t.DisplayName}"))
                        .Concat(this.Plugin.KeyboardActionParameters.Select(p => $"shortcut {p.GroupName} / {p.DisplayName} ({p.Name}){(p.SupportedDevices == DeviceType.None ? " (hidden)" : "")}")));
                case "press":
                    var command = Find(this.Commands, name, c => c.Name);
                    command.Press(rest.Length > 0 ? rest : null);
                    return $"{command.Name}: {State(command)}";
                case "state":
                    var shown = Find(this.Commands, name, c => c.Name);
                    return $"{shown.Name}: {State(shown)}";
                case "items":
                    return String.Join(Environment.NewLine, Find(this.ActionEditors, name, c => c.Name).ActionEditor.RequestListboxItems().Select(i => i.Name));
                case "run":
                    var editor = Find(this.ActionEditors, name, c => c.Name);
                    var control = editor.ActionEditor.Controls.First().Name;
                    return $"{editor.Name}: {editor.Run(new ActionEditorActionParameters(new Dictionary<String, String> { [control] = rest }))}, {editor.GetImage(null)}";
                case "tap":
                case "doubletap":
                case "swipe":
                case "move":
                    var tool = Find(this.WheelTools, name, t => t.Name);
                    var deltas = words.Skip(2).Where(w => !w.EqualsNoCase("fn")).Select(Int32.Parse).ToArray();
                    var type = words[0] == "tap" ? DeviceTouchEventType.Tap : words[0] == "doubletap" ? DeviceTouchEventType.DoubleTap : words[0] == "swipe" ? DeviceTouchEventType.Swipe : DeviceTouchEventType.Move;
                    tool.Touch(new DeviceTouchEvent(type, deltas.ElementAtOrDefault(deltas.Length - 2), deltas.LastOrDefault(), fn));
                    return $"{tool.Name}: {tool.Image}";
                case "turn":
                    var turned = Find(this.WheelTools, name, t => t.Name);
                    turned.Turn(new DeviceEncoderEvent(Int32.Parse(words[2]), fn));
                    return $"{turned.Name}: {turned.Image}";
                case "shortcut":
                    var action = Find(this.Plugin.KeyboardActions, (name + rest).Replace(" ", ""), a => a.DisplayName.Replace(" ", ""));
                    return $"{action.DisplayName}: {action.KeyboardShortcut}";
                case "status":
                    return $"{this.Plugin.ClientApplication.GetDisplayName()}: {this.Plugin.ClientApplication.GetApplicationStatus()}";
                default:
                    throw new ArgumentException($"unknown command: {words[0]}");
            }
        }

        private static String State(PluginMultistateDynamicCommand command)
        {
            return command.States.Count > command.CurrentStateIndex ? command.States[command.CurrentStateIndex].Name : "";
        }
    }
}
