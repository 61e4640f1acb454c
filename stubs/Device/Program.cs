// Stand-in phone's console: starts the app on a StandIn.Device and passes it one command a line.
// Usage: dotnet run --project stubs/Device -- [--data DIR]
using System;
using System.Reflection;

namespace StandIn.DeviceProgram
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
            }
            var device = new Device(Assembly.Load("TalriRen.Droid.Client"), data);
            Console.Write(device.Start());
            string line;
            while (!device.HasQuit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.Write(device.Execute(line));
            }
            return 0;
        }
    }
}
