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

        public static void Init(string lf, bool doStimeStamp = true)
        {
        }

        private static void runner()
        {
            SimpleLogger.msgQ = Queue.Synchronized(new Queue());
            while (true)
            {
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

        public static void Log(string t)
        {
        }
    }
}
