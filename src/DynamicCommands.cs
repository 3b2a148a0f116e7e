/*
 * Four two-state commands that mirror Premiere Pro's transport state. Once loaded, each subscribes
 * to the plugin's TransportStateChanged event and maps one field of the reported TransportState
 * (Play, Record or Stop) to its current state. Pressing a command forwards a fixed command name,
 * plus the command's own Name, to Plugin.RunCommand. Loading has to come before any event because
 * the base OnLoad fills premierePlugin, and OnUnload detaches the handler again.
 */
using System;

using Zalbevan;

internal class PlayStateCommand : PremiereCommandBase
{
    public PlayStateCommand()
        : base("PlayStopCommand", "Start or Stop the playback in Premiere Pro", "", "PlugInExtras")
    {
    }

    protected override Boolean OnLoad()
    {
        // This must run first because it assigns premierePlugin; without it the next line would
        // dereference null.
        base.OnLoad();
        this.premierePlugin.TransportStateChanged += OnTransportStateChanged;
        this.AddStates();
        return true;
    }

    protected override Boolean OnUnload()
    {
        // This removes the same handler that OnLoad added; without it the plugin's event would
        // keep a reference to this command and keep updating its state.
        this.premierePlugin.TransportStateChanged -= OnTransportStateChanged;
        return base.OnUnload();
    }

    protected override void RunCommand(String actionParameter)
    {
        // The command's Name is passed as the second argument, and the action parameter is not
        // used.
        this.Plugin.RunCommand("PlayStopCommand", this.Name);
    }

    private void OnTransportStateChanged(Object sender, TransportState state)
    {
        // The Play field, cast to Int32, is passed as the state index; AddStates adds the states
        // in the order Playing, Paused.
        this.SetCurrentState((Int32)state.Play);
    }

    private void AddStates()
    {
        this.AddState(TransportState.PlayState.Playing.ToString(), "When Premiere Pro is not playing, start the playback");
        this.AddState(TransportState.PlayState.Paused.ToString(), "When Premiere Pro is playing, stop the playback");
    }

}
internal class RecordStateCommand : PremiereCommandBase
{
    public RecordStateCommand()
        : base("RecordCommand", "Start or Stop the recording for the first active track or mic", "", "PlugInExtras")
    {
    }

    protected override Boolean OnLoad()
    {
        base.OnLoad();
        this.premierePlugin.TransportStateChanged += OnTransportStateChanged;
        this.AddStates();
        return true;
    }

    protected override Boolean OnUnload()
    {
        this.premierePlugin.TransportStateChanged -= OnTransportStateChanged;
        return base.OnUnload();
    }

    protected override void RunCommand(String actionParameter)
    {
        this.Plugin.RunCommand("RecordCommand", this.Name);
    }

    private void OnTransportStateChanged(Object sender, TransportState state)
    {
        // Unlike the play commands, this one follows the Record field of the transport state.
        this.SetCurrentState((Int32)state.Record);
    }

    private void AddStates()
    {
        this.AddState(TransportState.RecordState.Stopped.ToString(), "When Premiere Pro is not recording, start the recording");
        this.AddState(TransportState.RecordState.Running.ToString(), "When Premiere Pro is recording, stop the recording");
    }
}

internal class HiddenPlayStateCommand : PremiereCommandBase
{
    public HiddenPlayStateCommand()
        : base("PlayStopAudioCommand", "Start or Stop the playback of the first audio preview file in the Preview File Area", "", "PlugInExtras")
    {
        // The command is hidden and not localized, and its supported OS is set to the enum's
        // default value.
        this.SetHidden();
        this.SetSupportedOs(default(ZalbevanOperatingSystem));
        this.SetLocalize(false);
    }

    protected override Boolean OnLoad()
    {
        base.OnLoad();
        this.premierePlugin.TransportStateChanged += OnTransportStateChanged;
        this.AddStates();
        return true;
    }

    protected override Boolean OnUnload()
    {
        this.premierePlugin.TransportStateChanged -= OnTransportStateChanged;
        return base.OnUnload();
    }

    protected override void RunCommand(String actionParameter)
    {
        this.Plugin.RunCommand("PlayStopAudioCommand", this.Name);
    }

    private void OnTransportStateChanged(Object sender, TransportState state)
    {
        // It reads the same Play field as PlayStateCommand, so both commands switch to the same
        // state on every transport change.
        this.SetCurrentState((Int32)state.Play);
    }

    private void AddStates()
    {
        this.AddState(TransportState.PlayState.Playing.ToString(), "Start playing the selected audio file");
        this.AddState(TransportState.PlayState.Paused.ToString(), "Stop playing the playing audio file");
    }

}

internal class StopStateCommand : PremiereCommandBase
{
    public StopStateCommand()
        : base("PlayStopCommandPreviewCommand", "Start or Stop the playhead in Premiere Pro, loosely based on a mouse move command", "", "PlugInExtras")
    {
    }

    protected override Boolean OnLoad()
    {
        base.OnLoad();
        this.premierePlugin.TransportStateChanged += OnTransportStateChanged;
        this.AddStates();
        return true;
    }

    protected override Boolean OnUnload()
    {
        this.premierePlugin.TransportStateChanged -= OnTransportStateChanged;
        return base.OnUnload();
    }

    protected override void RunCommand(String actionParameter)
    {
        this.Plugin.RunCommand("PlayStopPreviewCommand", this.Name);
    }

    private void OnTransportStateChanged(Object sender, TransportState state)
    {
        // It follows the Stop field, whose states AddStates adds in the order Stopped, then
        // Playing.
        this.SetCurrentState((Int32)state.Stop);
    }

    private void AddStates()
    {
        this.AddState(TransportState.StopState.Stopped.ToString(), "Play the timeline from the current position in the timeline");
        this.AddState(TransportState.StopState.Playing.ToString(), "Stop the playback");
    }

}
