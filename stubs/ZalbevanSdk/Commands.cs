// Stand-in for the device host's plug-in SDK (not available here): commands with states, and action-editor commands.
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;

    public enum PluginImageSize
    {
        Width90,
    }

    public enum ZalbevanOperatingSystem
    {
    }

    public abstract class PluginMultistateDynamicCommand
    {
        private readonly List<(String Name, String Description)> _states = new List<(String Name, String Description)>();

        protected PluginMultistateDynamicCommand(String displayName, String description, String groupName, DeviceType supportedDevices)
        {
            this.DisplayName = displayName;
            this.Description = description;
            this.GroupName = groupName;
        }

        public String Name { get; protected set; }

        public String DisplayName { get; }

        public String Description { get; }

        public String GroupName { get; }

        public Plugin Plugin { get; set; }

        public Boolean IsHidden { get; private set; }

        public IReadOnlyList<(String Name, String Description)> States => this._states;

        public Int32 CurrentStateIndex { get; private set; }

        // Called by the host.
        public Boolean Load() => this.OnLoad();

        public Boolean Unload() => this.OnUnload();

        public void Press(String actionParameter) => this.RunCommand(actionParameter);

        public String GetDisplayName() => this.GetCommandDisplayName(null, this.CurrentStateIndex, PluginImageSize.Width90);

        protected virtual Boolean OnLoad() => true;

        protected virtual Boolean OnUnload() => true;

        protected virtual void RunCommand(String actionParameter)
        {
        }

        protected virtual String GetCommandDisplayName(String actionParameter, Int32 stateIndex, PluginImageSize imageSize) => this.DisplayName;

        protected void AddState(String name, String description) => this._states.Add((name, description));

        protected void SetCurrentState(Int32 stateIndex) => this.CurrentStateIndex = stateIndex;

        protected void SetHidden() => this.IsHidden = true;

        protected void SetSupportedOs(ZalbevanOperatingSystem operatingSystem)
        {
        }

        protected void SetLocalize(Boolean localize)
        {
        }
    }

    public class ActionEditorListbox
    {
        public ActionEditorListbox(String name, String labelText, String description)
        {
            this.Name = name;
            this.LabelText = labelText;
        }

        public String Name { get; }

        public String LabelText { get; }
    }

    public class ActionEditorListboxItemsRequestedEventArgs : EventArgs
    {
        public List<(String Name, String DisplayName, String Description)> Items { get; } = new List<(String Name, String DisplayName, String Description)>();

        public void AddItem(String name, String displayName, String description) => this.Items.Add((name, displayName, description));
    }

    public class ActionEditor
    {
        public List<ActionEditorListbox> Controls { get; } = new List<ActionEditorListbox>();

        public event EventHandler<ActionEditorListboxItemsRequestedEventArgs> ListboxItemsRequested;

        /// <summary>Tells the host that a listbox has new items.</summary>
        public event EventHandler<String> ItemsChanged;

        public void AddControlEx(ActionEditorListbox control) => this.Controls.Add(control);

        public void ListboxItemsChanged(String controlName) => this.ItemsChanged?.Invoke(this, controlName);

        // Called by the host.
        public List<(String Name, String DisplayName, String Description)> RequestListboxItems()
        {
            var args = new ActionEditorListboxItemsRequestedEventArgs();
            this.ListboxItemsRequested?.Invoke(this, args);
            return args.Items;
        }
    }

    public class ActionEditorActionParameters
    {
        private readonly IDictionary<String, String> _values;

        public ActionEditorActionParameters(IDictionary<String, String> values) => this._values = values;

        public String GetString(String name, String defaultValue) => this._values.TryGetValue(name, out var value) ? value : defaultValue;
    }

    public abstract class ActionEditorCommand
    {
        protected ActionEditorCommand(DeviceType supportedDevices)
        {
        }

        public String Name { get; protected set; }

        public String GroupName { get; protected set; }

        public String DisplayName { get; protected set; }

        public String Description { get; protected set; }

        public Plugin Plugin { get; set; }

        public ActionEditor ActionEditor { get; } = new ActionEditor();

        // Called by the host.
        public Boolean Load() => this.OnLoad();

        public Boolean Unload() => this.OnUnload();

        public Boolean Run(ActionEditorActionParameters actionParameters) => this.RunCommand(actionParameters);

        public BitmapImage GetImage(ActionEditorActionParameters actionParameters) => this.GetCommandImage(actionParameters, 80, 80);

        protected virtual Boolean OnLoad() => true;

        protected virtual Boolean OnUnload() => true;

        protected virtual Boolean RunCommand(ActionEditorActionParameters actionParameters) => false;

        protected virtual BitmapImage GetCommandImage(ActionEditorActionParameters actionParameters, Int32 imageWidth, Int32 imageHeight) => null;
    }
}
