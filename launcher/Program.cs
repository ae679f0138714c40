// The start: builds the first scene as Unity would load it and runs the player loop on typed
// commands (see Host for the command table).
using System;
using System.IO;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = "save", script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else script = args[i];
            }
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Host host = new Host(data, Console.Out);
            host.Boot();
            TextReader input = script == null ? Console.In : new StreamReader(script);
            string line;
            while (!host.Quit && (line = input.ReadLine()) != null) host.Execute(line);
            return 0;
        }
    }
}
