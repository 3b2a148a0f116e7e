/*
 * Disables and renames plugin action parameters using lists loaded from resources embedded in the
 * executing assembly. The three static tables are read once, when the class is first used, and are
 * then shared by every call. ApplyRenameMap only renames parameters that are still supported on
 * some device, so running ApplyBlacklistMap first keeps disabled parameters from being renamed.
 */
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public static class PluginActionParameterExtension
    {
        /// <summary>
        /// Each line of the resource becomes one entry, compared against "Group.DisplayName"
        /// strings; a load failure here surfaces as a TypeInitializationException when the class is
        /// first used.
        /// </summary>
        private static readonly String[] BlackList = LoadStringListFile("ZalbevanCT-Adobe-Premiere.Resources.BlackList.txt");
        private static readonly String[] GroupBlackList = LoadStringListFile("ZalbevanCT-Adobe-Premiere.Resources.GroupBlackList.txt");
        private static readonly Dictionary<String, String> NameReplacementDictionary = LoadReplacementMap();

        public static PluginActionParameter ApplyBlacklistMap(this PluginActionParameter parameter)
        {
            // A group match disables every parameter in that group; otherwise the dotted key, e.g.
            // "Color.Gain", must match a single entry.
            if (GroupBlackList.Any(p => p.EqualsNoCase(parameter.GroupName))
                || BlackList.Any(p => p.EqualsNoCase($"{parameter.GroupName}.{parameter.DisplayName}"))) {
                parameter.SetSupportedDevices(DeviceType.None);
                parameter.SetLocalize(false);
            }

            return parameter;
        }

        public static PluginActionParameter ApplyRenameMap(this PluginActionParameter parameter)
        {
            if (parameter.SupportedDevices != DeviceType.None) {
                // The key joins group and name with no separator, e.g. group "Color" and name
                // "Gain" give "ColorGain", which is how LoadReplacementMap builds its keys.
                if (NameReplacementDictionary.TryGetValue($"{parameter.GroupName}{parameter.DisplayName}", out var replacementName)) {
                    parameter.DisplayName = replacementName;
                }
            }

            return parameter;
        }

        private static Dictionary<String, String> LoadReplacementMap()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = "ZalbevanCT-Adobe-Premiere.Resources.DisplayNameReplacements.txt";

            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream)) {
                var fileContents = reader.ReadLine();
                var dictionary = new Dictionary<String, String>();

                while (fileContents != null) {
                    // Each line must hold at least three '|'-separated fields, or indexing throws;
                    // a repeated key makes Add throw.
                    var words = fileContents.Split('|');
                    dictionary.Add($"{words[0]}{words[1]}", words[2]);

                    fileContents = reader.ReadLine();
                }

                return dictionary;
            }
        }

        private static String[] LoadStringListFile(String resourceName)
        {
            var assembly = Assembly.GetExecutingAssembly();

            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream)) {
                var fileContents = reader.ReadLine();
                var stringList = new List<String>();

                while (fileContents != null) {
                    stringList.Add(fileContents);
                    fileContents = reader.ReadLine();
                }

                return stringList.ToArray();
            }
        }
    }
}
