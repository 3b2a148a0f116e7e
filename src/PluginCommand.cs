/*
 * Shared bases for the Premiere Pro commands. PremiereCommandBase stores the plugin, cast to
 * PremiereProPlugin, at load time and shows one display name in every state. ResultStateCommand
 * builds on it: each press runs the plugin's ResultCheckCommand and shows an Error or Succeeded
 * state depending on whether that call reported success.
 */
using System;

using Zalbevan;

internal abstract class ResultStateCommand : PremiereCommandBase
{
    /// <summary>
    /// The numeric values double as state indexes: Error is added first (0) and Succeeded second
    /// (1).
    /// </summary>
    protected enum ErrorState
    {
        Error = 0,
        Succeeded = 1,
    }

    public ResultStateCommand(String name, String displayName, String description, String groupName)
        : base(name, displayName, description, groupName)
    {
    }

    protected override Boolean OnLoad()
    {
        base.OnLoad();
        this.AddStates();
        return true;
    }

    protected override Boolean OnUnload()
    {
        return base.OnUnload();
    }

    protected override void RunCommand(String actionParameter)
    {
        if (this.premierePlugin.TryRunCommand("ResultCheckCommand", this.Name))
        {
            this.SetCurrentState((Int32)ErrorState.Succeeded);
            return;
        }

        this.SetCurrentState((Int32)ErrorState.Error);
    }

    private void AddStates()
    {
        this.AddState(ErrorState.Error.ToString(), "Dismiss the dialog from Premiere Pro");
        this.AddState(ErrorState.Succeeded.ToString(), "Accept the dialog from Premiere Pro");
    }
}

internal abstract class PremiereCommandBase : Zalbevan.PluginMultistateDynamicCommand
{
    protected PremiereProPlugin premierePlugin;

    public PremiereCommandBase(String name, String displayName, String description, String groupName)
        : base(displayName, description, groupName, DeviceType.All)
    {
        // The base constructor receives only the display name, so Name is assigned here
        // afterwards.
        this.Name = name;
    }

    protected override Boolean OnLoad()
    {
        // The as cast leaves the field null if Plugin is some other type.
        this.premierePlugin = this.Plugin as PremiereProPlugin;
        return base.OnLoad();
    }

    protected override String GetCommandDisplayName(String actionParameter, Int32 stateIndex, PluginImageSize imageSize)
    {
        return base.DisplayName;
    }
}
