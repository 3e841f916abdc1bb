/*
 * Queues log lines in memory while a background thread appends them to a file. Init must run
 * before Log, since it creates the synchronized queue that both share; only the first call starts
 * the thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace SimpleLogger
{
    public static class SimpleLogger
    {
        private static bool addTimeStamp;

        private static string logFile = "";

        private static Queue msgQ = null;

        public static void Init(string logFile, bool addTimeStamp = true)
        {
            SimpleLogger.logFile = logFile;
            SimpleLogger.addTimeStamp = addTimeStamp;
            // Later Init calls only switch the file and timestamp setting.
            if (SimpleLogger.msgQ != null)
                return;
            SimpleLogger.msgQ = Queue.Synchronized(new Queue());
            new Thread(runner) { IsBackground = true }.Start();
        }

        private static void runner()
        {
            while (true)
            {
                // The file is reopened each pass, so a changed log file applies on the next pass.
                using (StreamWriter streamWriter = File.AppendText(SimpleLogger.logFile))
            		{
                	while (0 < SimpleLogger.msgQ.Count)
                	{
                    		streamWriter.WriteLine(SimpleLogger.msgQ.Dequeue());
                	}
            		}
            		Thread.Sleep(20);
            }
        }

        public static void Log(string message)
        {
            // The prefix is local time to milliseconds plus a space.
            SimpleLogger.msgQ.Enqueue(SimpleLogger.addTimeStamp ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message : message);
        }
    }
}
