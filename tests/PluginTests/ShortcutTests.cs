using System;
using System.IO;
using System.Linq;

using Xunit;
using Zalbevan;
using Zalbevan.Implementations;
using Zalbevan.PremiereProHelpers;

namespace PluginTests
{
    public class ShortcutTests
    {
        private static String WriteUserProfile(String config, String preferencesFolder)
        {
            var profile = Directory.CreateDirectory(Path.Combine(config, "Adobe", "Premiere Pro", "24.0", preferencesFolder)).FullName;
            var preferences = Path.Combine(profile, "Preferences version 24.prefs");
            File.WriteAllText(preferences, "<Prefs><WorkspacePreference><LastUsedWorkspace>Mine</LastUsedWorkspace></WorkspacePreference></Prefs>");
            Directory.CreateDirectory(Path.Combine(profile, "Adobe", "Premiere Pro"));
            // Key codes keep the key in their low byte: 0x01000041 is 'A', 0x4b is PageDown.
            File.WriteAllText(Path.Combine(profile, "Adobe", "Premiere Pro", "Mine.kys"),
                "<KeyboardShortcutsX><_options><_entries><cMyTools><_count>2</_count>"
                + "<_item0><_str>$$$/Menu/Mine/Apply=Apply Mine</_str><_key>16777281</_key><_ctrl>true</_ctrl><_shift>true</_shift></_item0>"
                + "<_item1><_str>$$$/Menu/Mine/Down=Page Down</_str><_key>75</_key></_item1>"
                + "</cMyTools></_entries></_options></KeyboardShortcutsX>");
            return preferences;
        }

        [Fact]
        public void TheUsersProfileNamedInThePreferencesGivesTheActionsAndKeys()
        {
            using var session = new Session(config => WriteUserProfile(config, "Profile-user"), withEditor: false);
            var actions = session.Host.Plugin.KeyboardActions;

            Assert.Equal(new[] { "Apply Mine", "Page Down" }, actions.Select(a => a.DisplayName));
            Assert.Equal("My Tools", actions[0].GroupName);
            Assert.Equal(('a', ModifierKey.Control | ModifierKey.Shift), (actions[0].KeyboardShortcut.Character, actions[0].KeyboardShortcut.Modifiers));
            Assert.Equal(VirtualKeyCode.PageDown, actions[1].KeyboardShortcut.Key);
        }

        [Fact]
        public void WithNoProfileTheBuiltInDefaultIsLoaded()
        {
            PremiereProHelper.SetPreferencesFilePath(null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            var manager = new PremiereProShortcutsManager(new PremiereProApplication());
            manager.Load();

            var save = manager.Shortcuts.Single(a => a.DisplayName == "Save");
            Assert.Equal(('s', ModifierKey.Control), (save.KeyboardShortcut.Character, save.KeyboardShortcut.Modifiers));
            Assert.Equal(VirtualKeyCode.Delete, manager.Shortcuts.Single(a => a.DisplayName == "Ripple Delete").KeyboardShortcut.Key);
            Assert.Equal(@"Shortcut\Timeline", manager.ShortcutsActions.Single(p => p.DisplayName == "Ripple Delete").GroupName);
        }

        [Fact]
        public void ListedActionsAndGroupsAreHiddenAndListedNamesReplaced()
        {
            using var session = new Session(withEditor: false);
            var parameters = session.Host.Plugin.KeyboardActionParameters;
            DeviceType Devices(String displayName) => parameters.Single(p => p.DisplayName == displayName).SupportedDevices;

            Assert.Equal((DeviceType.None, DeviceType.None, DeviceType.All), (Devices("Quit"), Devices("Keyboard Shortcuts"), Devices("Save")));
            Assert.Equal("Delete And Close Gap", parameters.Single(p => p.Name == "$$$/Menu/Timeline/RippleDelete=Ripple Delete").DisplayName);
        }

        [Fact]
        public void APProPreferencesFilesAppDataPathLeadsToThePreferences()
        {
            var root = Directory.CreateTempSubdirectory("plugin-tests").FullName;
            try
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
                PremiereProHelper.SetPreferencesFilePath(null);
                var preferences = WriteUserProfile(Path.Combine(root, "elsewhere"), "Profile-user");
                var data = Directory.CreateDirectory(Path.Combine(root, "Adobe", "Premiere Pro", "24.0")).FullName;
                File.WriteAllText(Path.Combine(data, "PPro Preferences version 24"), "<p appData=\"../../../elsewhere/Adobe/Premiere Pro/24.0\" appDataPath=\"x\"/>");

                Assert.Equal(Path.GetFullPath(preferences), Path.GetFullPath(PremiereProHelper.GetPreferencesFilePath()));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
