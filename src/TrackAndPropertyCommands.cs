/*
 * Track and property commands that configure ResultStateCommand with their own name, label and
 * description. Each class holds only a constructor, and pressing any of them runs the shared
 * result check and sets Succeeded or Error.
 */
using Zalbevan;

internal class SelectPreviousTrackCommand : ResultStateCommand
{
    public SelectPreviousTrackCommand()
        : base("SelectPreviousTrackCommand", "Go to the previous track", "Go to the previous video or audio track in the active sequence", "PlugInExtras")
    {
    }
}

internal class SelectNextTrackCommand : ResultStateCommand
{
    public SelectNextTrackCommand()
        : base("SelectNextTrackCommand", "Go to the next track", "Go to the next video or audio track in the active sequence", "PlugInExtras")
    {
    }
}

internal class LowerCurrentPropertyCommand : ResultStateCommand
{
    public LowerCurrentPropertyCommand()
        : base("LowerCurrentPropertyCommand", "Select the previous property", "Select and lower the value of a property in the effect controls panel", "PlugInExtras")
    {
    }
}
