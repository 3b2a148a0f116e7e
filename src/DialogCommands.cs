/*
 * Three dialog commands that differ only in the name, label and description they pass to
 * ResultStateCommand. Each press runs the shared result check and shows a success or error state.
 */
using Zalbevan;

internal class CancelDialogCommand : ResultStateCommand
{
    public CancelDialogCommand()
        : base("CancelDialogCommand", "Cancels a dialog", "Cancels a dialog, if it's shown", "PlugInExtras")
    {
    }
}

internal class AcceptDialogCommand : ResultStateCommand
{
    public AcceptDialogCommand()
        : base("AcceptDialogCommand", "Accept a dialog", "Accept a dialog, if it's shown", "PlugInExtras")
    {
    }
}

internal class HandleDialogCommand : ResultStateCommand
{
    public HandleDialogCommand()
        : base("HandleDialogCommand", "Handle the dialog", "Press the default button on a dialog, if it's shown", "PlugInExtras")
    {
    }
}
