// Stand-in for the device host program (not available here): a console that loads the plug-in and drives it.
namespace Zalbevan.Host
{
    using System;

    public static class Program
    {
        public static void Main(String[] args)
        {
            var host = new ExampleHost();
            host.Load();
            Console.WriteLine("Host stand-in loaded the plug-in. Type: list, press <command> [parameter], state <command>, items <editor>, run <editor> <item>,");
            Console.WriteLine("  tap|doubletap <tool> [fn], swipe <tool> <dy> [fn], move <tool> <dx> <dy> [fn], turn <tool> <clicks> [fn], shortcut <name>, status, quit");
            String line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Console.WriteLine(host.Execute(line));
                }
                catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
                {
                    Console.WriteLine($"error: {ex.Message}");
                }
            }

            host.Unload();
        }
    }
}
