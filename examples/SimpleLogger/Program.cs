using System;
using System.IO;
using System.Threading;

// Logs three lines in the background and prints the log file.
class Program
{
    static void Main()
    {
        string file = Path.Combine(Path.GetTempPath(), "simple-log-example.log");
        File.Delete(file);
        SimpleLogger.SimpleLogger.Init(file, true);
        SimpleLogger.SimpleLogger.Log("Calculation started");
        SimpleLogger.SimpleLogger.Log("Network loaded: 12 pipes, 9 nodes");
        SimpleLogger.SimpleLogger.Log("Calculation finished");
        Thread.Sleep(200);
        Console.Write(File.ReadAllText(file));
    }
}
