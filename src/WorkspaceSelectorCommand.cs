/*
 * An action-editor command whose list box offers workspace names; when run, it passes the chosen
 * name to the plugin's AddNewMarkerCommand. The names start as a built-in list, and OnLoad
 * replaces them with the names saved in workspaces.json when that file yields any. Whenever the
 * plugin raises WorkspacesChanged, the list is replaced, saved and the list box refreshed. The
 * icon is read once at load and returned for every parameter and size.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Zalbevan;

internal class WorkspaceSelectorCommand : ActionEditorCommand
{

    private static readonly String SETTING_WORKSPACE = "Color";

    private static readonly String WORKSPACESFILENAME = "workspaces.json";

    private static readonly List<String> BASIC_WORKSPACES = new List<String>
    {
        "All Panels", "Assembly", "Audio", "Editing", "Editing - Sound", "Effects", "Graphics", "Libraries", "Metadata", "Production", "Title Tool (Classic)",
        "Color", "Effect Controls", "Effects", "Lumetri Scopes", "Media Browser", "Program Monitor", "Project"
    };
    
    // Internal members

    private PremiereProPlugin _plugin = null;
    /// <summary>
    /// This starts out as the built-in list; OnLoad and OnWorkspacesChanged replace it.
    /// </summary>
    private List<String> _workspaces = BASIC_WORKSPACES;
    private Byte[] _commandImage = null;
   
    // Constructor

    public WorkspaceSelectorCommand()
        : base(DeviceType.All)
    {

        this.Name = "CreateNewMarkerCommand";
        this.GroupName = "Markers";
        this.DisplayName = "AddRemoveMarkerCommand";
        this.Description = "Add Marker at the current playhead position if no marker exists at the current time, otherwise it will remove the current Marker";

        // This key names the list box and is also used to read the selection in RunCommand and to
        // refresh the items in OnWorkspacesChanged.
        this.ActionEditor.AddControlEx(new ActionEditorListbox(SETTING_WORKSPACE, "Select a double-click command", null));
        this.ActionEditor.ListboxItemsRequested += this.OnListboxItemRequest;

    }

    protected override Boolean OnLoad()
    {
        this._plugin = this.Plugin as PremiereProPlugin;
        this._plugin.WorkspacesChanged += OnWorkspacesChanged;
        
        List<String> localWorkspaces = this.LoadListOfStringFromFile(); 
        // It falls back to the built-in list when the saved file yields no names.
        this._workspaces = !localWorkspaces.IsNullOrEmpty() ? localWorkspaces : BASIC_WORKSPACES;
        this._commandImage = EmbeddedResources.ReadBinaryFile("icon.png");
        return true;
    }

    protected override Boolean OnUnload()
    {
        this._plugin.WorkspacesChanged -= OnWorkspacesChanged;
        return true;
    }

    protected override Boolean RunCommand(ActionEditorActionParameters actionParameters)
    {
        // The selected name, or null when none is stored for this action, goes to the plugin as
        // the command parameter.
        this.Plugin.RunCommand("AddNewMarkerCommand", actionParameters.GetString(SETTING_WORKSPACE, null));
        return true;
    }


    protected override BitmapImage GetCommandImage(ActionEditorActionParameters actionParameters, Int32 imageWidth, Int32 imageHeight)
    {
        return this._commandImage.ToImage();
    }
    private void OnListboxItemRequest(object sender, ActionEditorListboxItemsRequestedEventArgs e)
    {
        this._workspaces.ForEach(selection => e.AddItem(selection, selection, selection));    
    }
    private void OnWorkspacesChanged(object sender, List<String> workspaces)
    {
        this._workspaces = workspaces;
        // Saving first means the next load starts from these names; ListboxItemsChanged then
        // signals the editor that the items have changed, so it can request them again from
        // _workspaces.
        SaveToFile(workspaces);
        this.ActionEditor.ListboxItemsChanged(SETTING_WORKSPACE);
    }

    private void SaveToFile(List<String> workspaces)
    {
        String path = Path.Combine(this.Plugin.GetPluginDataDirectory(), WORKSPACESFILENAME);
        JsonHelpers.SerializeAnyObjectToFile(workspaces, path);
    }

    private List<String> LoadListOfStringFromFile()
    {
        String path = Path.Combine(this.Plugin.GetPluginDataDirectory(), WORKSPACESFILENAME);
        return JsonHelpers.DeserializeObjectFromFile<List<String>>(path);
    }
}
