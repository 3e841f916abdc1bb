/*
 * Queues formatted log lines from any thread and appends them to a file from a background worker.
 * The first Log call reads the file path from the application resources and starts the worker. If
 * that path is missing or its folder does not exist, the path becomes null and every later call
 * returns at once.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Prism.Logging;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.IO;
using System.Threading;
using System.Collections.Concurrent;

namespace ScenarioManager.Infrastructure.Utils
{
	public class BasicLogger : ILoggerFacade
	{
		private readonly ConcurrentQueue<String> msgQueue = new ConcurrentQueue<string>();

		public const int DefaultFrameNum = 3;

		/// <summary>
		/// Static, so the path and the one-time initialisation are shared by all instances; ""
		/// means not yet initialised and null means disabled.
		/// </summary>
		private static string _LogFile = "";
		public static string LogFile
		{
			get { return _LogFile; }
			set { _LogFile = value; }
		}

		public void Log(string message, Category category = Category.Info, Priority priority = Priority.None)
		{
			// Any exception during initialisation or queuing is swallowed, so it never reaches the
			// caller.
			try
			{
				if (_LogFile == null) return;

				mayInit(category, priority);

				log(message, category, priority);
			}
			catch (Exception) { }
		}

		private void log(string message, Category category = Category.Info, Priority priority = Priority.None)
		{
			var dtString = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			var lctn = GetCurrentMethodName();
			msgQueue.Enqueue(String.Format("{0} {1} ({2}/{3}): {4}", dtString, lctn, category, priority, message));
		}
		/// <summary>
		/// Drains the queue every 250 ms for the life of the process and reopens the file in append
		/// mode for each message.
		/// </summary>
		private void logWork(object sender, DoWorkEventArgs e)
		{
			while (true)
			{
				while (msgQueue.Count > 0)
				{
					string msg;
					if (msgQueue.TryDequeue(out msg))
						using (var streamWriter = new StreamWriter(LogFile, true))
							streamWriter.WriteLine(msg);
				}
				Thread.Sleep(250);
			}
		}

		private void mayInit(Category category = Category.Info, Priority priority = Priority.None)
		{
			if (!string.IsNullOrEmpty(_LogFile)) return;

			string logFile = (string)Application.Current.Resources[Globals.LogFileKey];
			if (string.IsNullOrEmpty(logFile) || !System.IO.Directory.Exists(Path.GetDirectoryName(logFile)))
			{
				_LogFile = null;
				return;
			}
			LogFile = logFile;
			var bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(logWork);
			bw.RunWorkerAsync();
			log("Log file Created and logging started.", Category.Info, Priority.None);

		}

		/// <summary>
		/// Frame 3 skips this method, log and Log to name the code that called Log; NoInlining
		/// keeps this method's own frame in the count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetCurrentMethodName(int stn = DefaultFrameNum)
		{
			var st = new StackTrace();
			var sf = st.GetFrame(stn);
			return (sf?.GetMethod()?.ReflectedType?.FullName ?? "??") + "." + (sf?.GetMethod().Name ?? "????");
		}

	}
}
