using Zalbevan;

internal class ResultCheckCommandOne : ResultStateCommand
{
    public ResultCheckCommandOne()
        : base("CancelDialogCommand", "Cancels a dialog", "Cancels a dialog, if it's shown", "PlugInExtras")
    {
    }
}

internal class ResultCheckCommandTwo : ResultStateCommand
{
    public ResultCheckCommandTwo()
        : base("AcceptDialogCommand", "Accept a dialog", "Accept a dialog, if it's shown", "PlugInExtras")
    {
    }
}

internal class ResultCheckCommandThree : ResultStateCommand
{
    public ResultCheckCommandThree()
        : base("HandleDialogCommand", "Handle the dialog", "Press the default button on a dialog, if it's shown", "PlugInExtras")
    {
    }
}
