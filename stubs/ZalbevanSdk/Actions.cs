// Stand-in for the device host's plug-in SDK (not available here): actions a plug-in hands to the host, and the keys they press.
namespace Zalbevan
{
    using System;

    public enum DeviceType
    {
        None,
        All,
    }

    [Flags]
    public enum ModifierKey
    {
        None = 0,
        Control = 1,
        Shift = 2,
        Alt = 4,
    }

    public enum VirtualKeyCode
    {
        Left,
        Right,
        Down,
        Up,
        Tab,
        Cancel,
        Clear,
        PageDown,
        PageUp,
        End,
        Home,
        Delete,
    }

    public class KeyboardShortcut
    {
        public KeyboardShortcut(VirtualKeyCode key, ModifierKey modifiers)
        {
            this.Key = key;
            this.Modifiers = modifiers;
        }

        public KeyboardShortcut(Char character, ModifierKey modifiers)
        {
            this.Character = character;
            this.Modifiers = modifiers;
        }

        public VirtualKeyCode? Key { get; }

        public Char? Character { get; }

        public ModifierKey Modifiers { get; }

        public override String ToString()
        {
            var key = this.Key?.ToString() ?? this.Character.ToString();
            return this.Modifiers == ModifierKey.None ? key : $"{this.Modifiers.ToString().Replace(", ", "+")}+{key}";
        }
    }

    public class PluginAction
    {
        public PluginAction(Boolean isKeyboardAction, String name, String displayName, String description, String groupName, Boolean isRepeatable, Boolean isHidden, KeyboardShortcut keyboardShortcut, String iconResourceName, DeviceType supportedDevices)
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.GroupName = groupName;
            this.KeyboardShortcut = keyboardShortcut;
        }

        public String Name { get; }

        public String DisplayName { get; }

        public String GroupName { get; }

        public KeyboardShortcut KeyboardShortcut { get; }

        public PluginAction SetLocalize(Boolean localize) => this;
    }

    public class PluginActionParameter
    {
        public PluginActionParameter(String name, String displayName, String groupName)
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.GroupName = groupName;
        }

        public String Name { get; }

        public String DisplayName { get; set; }

        public String GroupName { get; set; }

        public DeviceType SupportedDevices { get; set; } = DeviceType.All;

        public void SetSupportedDevices(DeviceType supportedDevices) => this.SupportedDevices = supportedDevices;

        public void SetLocalize(Boolean localize)
        {
        }
    }
}
