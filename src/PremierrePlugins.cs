using Zalbevan;

internal class ResultCheckCommandFour : ResultStateCommand
{
    public ResultCheckCommandFour()
        : base("SelectPreviousTrackCommand", "Go to the previous track", "Go to the previous video or audio track in the active sequence", "PlugInExtras")
    {
    }
}

internal class ResultCheckCommandFive : ResultStateCommand
{
    public ResultCheckCommandFive()
        : base("SelectNextTrackCommand", "Go to the next track", "Go to the next video or audio track in the active sequence", "PlugInExtras")
    {
    }
}

internal class ResultCheckCommandSix : ResultStateCommand
{
    public ResultCheckCommandSix()
        : base("LowerCurrentPropertyCommand", "Select the previous property", "Select and lower the value of a property in the effect controls panel", "PlugInExtras")
    {
    }
}
