// Stand-in for the device host's plug-in SDK (not available here): helpers, tracing, resources and JSON files.
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    using Newtonsoft.Json;

    public static class Helpers
    {
        public static Boolean IsWindows() => OperatingSystem.IsWindows();

        public static Boolean IsMacintosh() => OperatingSystem.IsMacOS();
    }

    /// <summary>Writes the plug-in's trace to standard error.</summary>
    public static class Tracer
    {
        public static void Trace(String message) => Write("trace", message, null);

        public static void Warning(String message) => Write("warning", message, null);

        public static void Warning(String message, Object detail) => Write("warning", message, detail);

        public static void Error(String message, Exception exception) => Write("error", message, exception);

        public static void Error(Exception exception, String message) => Write("error", message, exception);

        private static void Write(String level, String message, Object detail) => Console.Error.WriteLine($"[{level}] {message}{(detail == null ? "" : " " + detail)}");
    }

    public static class StringExtensions
    {
        public static Boolean EqualsNoCase(this String text, String other) => String.Equals(text, other, StringComparison.OrdinalIgnoreCase);

        public static Boolean StartsWithNoCase(this String text, String prefix) => text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);

        public static Boolean IsNullOrEmpty(this String text) => String.IsNullOrEmpty(text);

        /// <summary>Puts a space between joined words: "GoToNextEdit" gives "Go To Next Edit".</summary>
        public static String SplitWords(this String text) => Regex.Replace(text, "(?<=[a-z0-9])(?=[A-Z])", " ");

        public static String FirstCharToUpper(this String text) => text.Length == 0 ? text : Char.ToUpper(text[0]) + text.Substring(1);

        public static Boolean IsNullOrEmpty<T>(this ICollection<T> items) => items == null || items.Count == 0;

        public static Char ToLower(this Char character) => Char.ToLower(character);
    }

    public static class EnumExtensions
    {
        public static T GetCustomAttribute<T>(this Enum value)
            where T : Attribute => value.GetType().GetField(value.ToString())?.GetCustomAttribute<T>();
    }

    public static class AssemblyExtensions
    {
        /// <summary>Reads a manifest resource whose name equals or ends with the given name.</summary>
        public static Stream OpenResource(this Assembly assembly, String name)
        {
            var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(n => n == name || n.EndsWith(name))
                ?? throw new FileNotFoundException($"No resource '{name}' in {assembly.GetName().Name}.");
            return assembly.GetManifestResourceStream(resourceName);
        }

        public static String ReadTextFile(this Assembly assembly, String name)
        {
            using var reader = new StreamReader(assembly.OpenResource(name));
            return reader.ReadToEnd();
        }

        public static Byte[] ReadBinaryFile(this Assembly assembly, String name)
        {
            using var stream = new MemoryStream();
            assembly.OpenResource(name).CopyTo(stream);
            return stream.ToArray();
        }
    }

    /// <summary>Reads resources of the assembly that calls it, the plug-in's.</summary>
    public static class EmbeddedResources
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Byte[] ReadBinaryFile(String name) => Assembly.GetCallingAssembly().ReadBinaryFile(name);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapImage ReadImage(String name) => Assembly.GetCallingAssembly().ReadBinaryFile(name).ToImage();
    }

    public static class JsonHelpers
    {
        public static void SerializeAnyObjectToFile(Object value, String path) => File.WriteAllText(path, JsonConvert.SerializeObject(value));

        public static T DeserializeObjectFromFile<T>(String path) => File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : default;
    }
}
