// Stand-in device state shared by the stand-in framework and the device program: the log that
// outside services print to, and the network switch.
using System;
using System.Collections.Generic;

namespace StandIn
{
    public static class DeviceLog
    {
        static readonly List<string> lines = new List<string>();

        public static void Print(string tag, string text)
        {
            string line = tag + ": " + text;
            lock (lines)
                lines.Add(line);
            Console.WriteLine("LOG " + line);
        }

        public static IReadOnlyList<string> Lines
        {
            get
            {
                lock (lines)
                    return lines.ToArray();
            }
        }
    }

    public static class DeviceState
    {
        public static volatile bool NetworkOn = true;
    }
}
