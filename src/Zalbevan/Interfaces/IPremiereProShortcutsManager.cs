namespace Zalbevan.Interfaces
{
    /// <summary>
    /// Reads the editor's keyboard-shortcut profile into actions the device can press.
    /// </summary>
    public interface IPremiereProShortcutsManager
    {
        PluginActionParameter[] ShortcutsActions { get; }

        PluginAction[] Shortcuts { get; }

        void Load();
    }
}
