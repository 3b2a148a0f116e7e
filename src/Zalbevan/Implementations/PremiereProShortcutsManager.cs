/*
 * Reads the Premiere Pro keyboard shortcut profile (.kys XML) and turns each command in it into a
 * plugin action carrying its keyboard shortcut. Load calls LoadShortcuts. LoadShortcuts takes the
 * profile name from the preferences XML, falling back to "Editor". It then looks for the file in
 * the user profile directory, then in the install's PrefMapping language folder, and finally uses
 * an embedded default resource. Each item in a "c" group becomes a PluginAction with a cleaned
 * display name and a shortcut built by GetKeyboardShortcut. Load then derives ShortcutsActions
 * from Shortcuts, so both stay empty until Load runs, and any read error leaves whatever was
 * collected before it.
 */
namespace Zalbevan.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using Zalbevan.Interfaces;
    using Zalbevan.PremiereProHelpers;

    public class PremiereProShortcutsManager : IPremiereProShortcutsManager
    {
        /// <summary>
        /// Used only when no user shortcut file exists, to check availability and read the language
        /// and install directory of the latest installed version.
        /// </summary>
        private PremiereProApplication ClientApplication;

        /// <summary>
        /// One parameter per entry of Shortcuts, in the same order; empty until Load.
        /// </summary>
        public PluginActionParameter[] ShortcutsActions { get; private set; }

        public PluginAction[] Shortcuts { get; private set; }

        public PremiereProShortcutsManager(PremiereProApplication clientApplication)
        {
            this.ClientApplication = clientApplication;
            // Both arrays start empty so the properties are never null before Load.
            this.Shortcuts = new PluginAction[0];
            this.ShortcutsActions = new PluginActionParameter[0];
        }

        /// <summary>
        /// Parse the UserInterface profile and load all commands with their keyboard shortcut
        /// </summary>
        public void Load()
        {
            this.Shortcuts = this.LoadShortcuts();
            // Must follow the previous line because it projects the freshly loaded Shortcuts; an
            // action in group "Edit" gets the category "Shortcut\Edit".
            this.ShortcutsActions = this.Shortcuts.Select(a => new PluginActionParameter(a.Name, a.DisplayName, $"Shortcut\\{a.GroupName}")).ToArray();
        }

        /// <summary>
        /// Read the active user profile name from the Premiere Pro preferences
        /// </summary>
        /// <returns>String</returns>
        private string GetProfileNameFromPreferences()
        {
            // This default is returned when the path is empty, the file or node is missing, or
            // reading throws.
            var profileName = "Editor";
            try
            {
                var prefFile = PremiereProHelper.GetPreferencesFilePath();

                if (string.IsNullOrEmpty(prefFile))
                {
                    return profileName;
                }

                if (File.Exists(prefFile))
                {
                    XmlDocument settings = new XmlDocument();
                    settings.Load(prefFile);

                    // The "//" axis finds the first WorkspacePreference element at any depth of
                    // the document.
                    var subElement = settings.DocumentElement.SelectSingleNode("//WorkspacePreference");

                    // The null-conditional chain lets a missing element at either level fall
                    // through; the text child's Value is the profile name.
                    var currentWP = subElement?.SelectSingleNode("LastUsedWorkspace")?.FirstChild;
                    if (currentWP != null)
                    {
                        return currentWP.Value;
                    }

                    Tracer.Warning("No preferences file found.");
                }
            }
            catch (Exception e)
            {
                Tracer.Warning("Unable to read preferences file: ", e);
            }

            return profileName;
        }

        /// <summary>
        /// Load the Premiere Pro shortcuts from the XML custom shortcut profile on the system and maps them to compatible Zalbevan Actions
        /// </summary>
        /// <returns>PluginAction[]</returns>
        private PluginAction[] LoadShortcuts()
        {
            var actions = new List<PluginAction>();
            try
            {
                // Profile directory
                var profileDir = Helpers.IsMacintosh() ? "Application Support/Adobe/Premiere Pro" : "Adobe/Premiere Pro";

                var prefProfileName = this.GetProfileNameFromPreferences();

                // It stays empty when no profile directory is known, so File.Exists fails and the
                // install-folder search runs next.
                var shortcutsFilePath = "";
                var profileDirectory = PremiereProHelper.GetProfileDirectory();
                if (!string.IsNullOrEmpty(profileDirectory))
                {
                    shortcutsFilePath = Path.Combine(profileDirectory, profileDir, prefProfileName + ".kys");
                    Tracer.Trace($"Shortcut file path: '{shortcutsFilePath}'");
                }

                // The install fallback runs only when the application reports Available, since it
                // reads LatestInstalledVersion.
                if (!File.Exists(shortcutsFilePath) && this.ClientApplication.GetApplicationStatus() == AppStatus.Available)
                {
                    // Only the first space-separated word of the language string is used as the
                    // folder name.
                    var lang = this.ClientApplication.LatestInstalledVersion.Language.Split(' ')[0];
                    var installPath = this.ClientApplication.LatestInstalledVersion.InstallationDirectory;

                    var dnxShortcutsDirectoryPath = Path.Combine(installPath, "PrefMapping", lang);

                    shortcutsFilePath = Path.Combine(dnxShortcutsDirectoryPath, prefProfileName + ".kys");

                    Tracer.Trace($"Shortcut file path ClientApplication: '{shortcutsFilePath}'");

                    // A second fallback stays in the same language folder but switches to
                    // Editor.kys.
                    if (!File.Exists(shortcutsFilePath))
                    {
                        shortcutsFilePath = Path.Combine(dnxShortcutsDirectoryPath, "Editor.kys");

                        Tracer.Trace($"Customer shortcut file missing, fallback on default shortcut file: '{shortcutsFilePath}'");
                    }
                }

                var document = new XmlDocument();
                // If the file is still missing, or the application was unavailable, the embedded
                // resource is used instead.
                if (File.Exists(shortcutsFilePath))
                {
                    Tracer.Trace("Loading custom shortcuts");
                    document.Load(shortcutsFilePath);
                }
                else
                {
                    //Fall back on a defaults shortcut file
                    var backupFile = $"keyboardShortcutsProfiles/{profileDir}.kys";
                    Tracer.Warning($"Custom Shortcut file doesn't exists. Fallback on default shortcuts: '{backupFile}'");

                    var xml = Zalbevan.AssemblyExtensions.ReadTextFile(Assembly.GetExecutingAssembly(), backupFile);

                    document.LoadXml(xml);
                }

                // Each child of _entries is a group node whose first letter marks its kind.
                var nodes = document.SelectNodes("/KeyboardShortcutsX/_options/_entries/*");
                if (nodes != null)
                {
                    foreach (XmlNode node in nodes)
                    {
                        var groupName = node.Name;
                        // Only nodes starting with "c" are processed; "p" nodes are skipped
                        // silently and any other name also logs a warning.
                        if (!groupName.StartsWith("c"))
                        {
                            if (!groupName.EqualsNoCase("p"))
                            {
                                Tracer.Warning($"Unknown value {groupName}, not category (c) or commands (p)");
                            }

                            continue;
                        }
                        // The leading "c" is stripped and the rest cleaned; the result is the
                        // group name of every action from this node.
                        groupName = this.GetCleanedName(groupName.Substring(1));

                        var countElement = node.SelectSingleNode("_count");
                        // A missing _count passes null, which TryParse rejects, so the group is
                        // skipped just as a non-numeric count is.
                        if (!int.TryParse(countElement?.InnerText, out var count))
                        {
                            Tracer.Warning($"Cannot parse the Count value of {countElement?.InnerText}");
                            continue;
                        }

                        // Items are expected to be named _item0 through _item{count-1}.
                        for (var x = 0; x < count; x++)
                        {
                            // extract the info related to the 'x'th ..
                            var item = node.SelectSingleNode($"_item{x}");
                            // The raw _str is kept as the action id, while only the cleaned text
                            // after the marker becomes the display name.
                            var actionId = item.GetChildText("_str");
                            var name = actionId;

                            // Remove the IterationID (Example: $$$/Menu/Import/Import/DropFolders=Import Folders becomes Import Folders)
                            if (name.StartsWithNoCase("$$$") || name.StartsWithNoCase("@@@"))
                            {
                                // The search starts at index 9, so only an '=' at position 9 or
                                // later ends the marker; with no such '=' the whole string is
                                // kept.
                                var idx = name.IndexOf('=', 9);
                                name = idx > 0 ? name.Substring(idx + 1) : name;
                            }

                            // Create an action for this item
                            var desc = this.GetCleanedName(name);
                            var keyCode = this.GetKeyboardShortcut(item);
                            actions.Add(new PluginAction(
                                                    true,
                                                    actionId,
                                                    desc,
                                                    string.Empty,
                                                    groupName,
                                                    false,
                                                    false,
                                                    keyCode,
                                                    null,
                                                    DeviceType.All).SetLocalize(false));
                        }
                    }
                }

                // The count covers every processed group.
                Tracer.Trace($"{actions.Count} actions loaded.");
            }
            catch (Exception e)
            {
                // Actions collected before the exception are still returned.
                Tracer.Warning("Unable to read shortcuts: ", e);
            }

            return actions.ToArray();
        }

        /// <summary>
        /// Clean the custom shortcut action name by replacing some character by space.  
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Clean Name</returns>
        private string GetCleanedName(string value)
        {
            // replace some character by space
            value = value.Replace('=', ' ').Replace('_', ' ');
            
            // add space to words
            value = value.SplitWords();
            
            // trim and capital the first letter
            value = value.FirstCharToUpper().Trim();
            
            return value;
        }

        /// <summary>
        /// Convert the Premiere Pro shortcut to a Zalbevan compatible shortcut (VirtualKeyCode + ModifierKeys)
        /// </summary>
        /// <param name="node">Command xml node contains the modifier keys and the keyboard code</param>
        /// <returns>KeyboardShortcut</returns>
        private KeyboardShortcut GetKeyboardShortcut(XmlNode node)
        {
            // The flags start empty and are accumulated by the AddModifier local function.
            var modifierKey = ModifierKey.None;

            void AddModifier(string nodeName, ModifierKey modifier)
            {
                // The function captures node and modifierKey; each child that reads true ORs its
                // flag into the result.
                if (node.GetChildBoolean(nodeName))
                {
                    modifierKey |= modifier;
                }
            }

            // the item's _key is 32 bits wide with the key code in its low byte, so mask it and determine Zalbevan function for the Keycode.
            var keyCode = node.GetChildUInt32("_key") & 0xFF;

            AddModifier("_ctrl", ModifierKey.Control);

            AddModifier("_shift", ModifierKey.Shift);

            // Alt is read only on Windows or macOS, so _alt is ignored on any other platform.
            if (Helpers.IsWindows())
            {
                AddModifier("_alt", ModifierKey.Alt);
            }

            // On Mac, Ctrl is now a Command in Zalbevan config.
            if (Helpers.IsMacintosh())
            {
                AddModifier("_alt", ModifierKey.Alt);
                // On macOS, both _ctrl and _cmd set Control, so either one gives the same
                // shortcut.
                AddModifier("_cmd", ModifierKey.Control);
            }

            // Both lookup tables are rebuilt on every call.
            var specialKeyCodesMapping = new Dictionary<UInt32, VirtualKeyCode>()
                                                  {
                                                      { 0x05, VirtualKeyCode.Left }, // Left
                                                      { 0x04, VirtualKeyCode.Right }, // Right
                                                      { 0x16, VirtualKeyCode.Down }, // Down
                                                      { 0x10, VirtualKeyCode.Up }, // Up
                                                      { 0x19, VirtualKeyCode.Tab }, // Tab
                                                      { 0x47, VirtualKeyCode.Cancel }, // Break
                                                      { 0x49, VirtualKeyCode.Clear }, // Clear
                                                      { 0x4b, VirtualKeyCode.PageDown }, // Pagedn
                                                      { 0x4d, VirtualKeyCode.PageUp }, // Pageup
                                                      { 0x4e, VirtualKeyCode.End }, // End
                                                      { 0x50, VirtualKeyCode.Home }, // Home
                                                      { 0x52, VirtualKeyCode.Delete } // Delete
                                                  };

            var keyMappingLanguageChars = new Dictionary<UInt32, Char>()
            {
                { 0x01, '>' },
                { 0x54, 'T' },  // Tilde
                { 0x34, '4' },
                { 0x17, '²' },
                { 0x55, 'U' },
                { 0x56, 'V' },
                { 0x57, 'W' },
                { 0x52, 'R' },
                { 0x1B, '"' } // Quote
            };

            // The special-key table is checked first, so a code present in both tables, such as
            // 0x52, resolves to the special key.
            if (specialKeyCodesMapping.ContainsKey(keyCode))
            {
                return new KeyboardShortcut(specialKeyCodesMapping[keyCode], modifierKey);
            }

            if (keyMappingLanguageChars.ContainsKey(keyCode))
            {
                return new KeyboardShortcut(keyMappingLanguageChars[keyCode], modifierKey);
            }

            // Any other code is cast to a char and lowercased, so 0x41 becomes 'a'.
            return new KeyboardShortcut(((char)keyCode).ToLower(), modifierKey);
        }
    }
}
