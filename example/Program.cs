/*
 * Walks through the io helpers in order, printing each result. It writes and then appends a log
 * line and reads the file back, then saves and reloads a Settings object as config. Finally it
 * rotates the log and passes a string through a named memory file.
 */
using System;
using com.galnotia.sw.core.system.io;

namespace Example
{
    public class Program
    {
        public class Settings
        {
            public String Name { get; set; }
            public Int32 Size { get; set; }
        }

        public static void Main()
        {
            Console.WriteLine("Write   : " + File.Write("example.log", "first line", WriteLine: true));
            Console.WriteLine("Append  : " + File.Write("example.log", "second line", WriteLine: true));
            Console.Write("Read    :\n" + File.Read("example.log"));

            File.ConfigWrite(new Settings { Name = "example", Size = 42 });
            var _Settings = File.ConfigRead<Settings>();
            Console.WriteLine("Config  : " + _Settings.Name + ", " + _Settings.Size);

            // Rotate is given the full path in the application folder, not the bare file name.
            var _Log = com.galnotia.sw.core.system.Environment.AppPath("example.log");
            Console.WriteLine("Rotate  : " + File.Rotate(_Log, 3) + ", " + System.IO.File.Exists(_Log + ".1"));

            MemoryFile.Write("example", "shared value");
            Console.WriteLine("Memory  : " + MemoryFile.Read("example"));
        }
    }
}
