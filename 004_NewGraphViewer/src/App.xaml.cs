/*
 * Parses the command line into option values and free parameters, decides whether logging is on
 * and which file it writes to, then creates the main window and, once it has first rendered, loads
 * each graph file given with the g option. appLog and appLogV are static so any code can log, but
 * they write nothing until Application_Startup has set logging and logFile. Each log line carries
 * a timestamp and the calling method's full name, found by counting stack frames. procArgs, filled
 * while parsing, is read again when the window renders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace NewGraphViewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Default frame index for GetCurrentMethodName: frame 0 is GetCurrentMethodName, 1 is
        /// appLog, 2 is the method that called appLog.
        /// </summary>
        public const int DEF_SFN           = 2;

        /// <summary>
        /// When -l is absent, this variable set to on, 1 or true (case ignored) turns logging on.
        /// </summary>
        public const string PGV_LOG_ENV_VAR = "PNV_GRAPH_VIEWER_LOGGING";

        /// <summary>
        /// Maps the lowercased one-letter option key to its values in the order given; a key exists
        /// even when its option had no value.
        /// </summary>
        private Dictionary<string,List<string>> procArgs = new Dictionary<string,List<string>>();

        /// <summary>
        /// Arguments that come before any option, or after an option that already took its value.
        /// </summary>
        private List<string> paramsWithoutOpts = new List<string>();


        public static bool Logging { get { return logging; } }

        /// <summary>
        /// Set only during Application_Startup; appLog and appLogV return at once while it is
        /// false.
        /// </summary>
        private static bool logging = false;
        private static string logFile = "";

        private static string loggingEnvVar = "";

        /// <summary>
        /// Opens the file in append mode for every message, so no handle stays open between calls;
        /// any exception is swallowed so logging cannot break the caller.
        /// </summary>
        public static void appLog( string msg, int sfNum = DEF_SFN )
        {
            if (!logging  ||  string.IsNullOrEmpty(msg)  ||  string.IsNullOrEmpty(logFile))
            {
                return;
            }

            try
            {
                string timeStampStr = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                // sfNum counts frames from GetCurrentMethodName, so with DEF_SFN the name is that
                // of appLog's direct caller.
                string methodName = GetCurrentMethodName(sfNum);

                using (StreamWriter log = new StreamWriter(logFile, true))
                {
                    log.WriteLine(timeStampStr + "  " + methodName + ":  " + msg);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// sfn of -1 means DEF_SFN; it is raised by one because appLogV adds its own frame. For
        /// example, DEF_SFN 2 becomes 3: GetCurrentMethodName, appLog, appLogV, then the caller.
        /// </summary>
        public static void appLogV( string msgFmt, int sfn, params object[] os )
        {
            if (!logging  ||  string.IsNullOrEmpty(msgFmt)  ||  string.IsNullOrEmpty(logFile))
            {
                return;
            }

            try
            {
                sfn = sfn == -1  ?  DEF_SFN  :  sfn;

                ++sfn;

                // With no arguments Format is skipped, so a message holding braces is written as
                // is and does not throw.
                string msg = (os.Count() > 0)  ?  string.Format( msgFmt, os )  :  msgFmt;

                appLog( msg, sfn );
            }
            catch (Exception)
            {
            }
        }

        public class DebugTraceListener : System.Diagnostics.TraceListener
        {
            public override void Write(string message)
            {}

            public override void WriteLine(string message)
            {
                int length = message.Count();
            }
        }

        //<
        //  ref.: https://stackoverflow.com/questions/2652460/how-to-get-source-
        //          file-name-and-line-number-from-a-stacktrace
        //>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentMethodName( int stn )
        {
            // NoInlining keeps this method as frame 0, so stn counts upward from here; a frame
            // beyond the stack depth throws, which appLog's catch absorbs.
            var st = new System.Diagnostics.StackTrace();

            var sf = st.GetFrame(stn);

            return (sf.GetMethod().ReflectedType.FullName + "." + sf.GetMethod().Name);
        }

        /// <summary>
        /// Splits arguments into options and values, then settles logging: the -l value, else the
        /// environment variable, else a timestamped file in the temp folder.
        /// </summary>
        private void Application_Startup( object sender, StartupEventArgs e )
        {
            WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = System.Globalization.CultureInfo.CurrentCulture;
            
            if ( e.Args != null )
            {
                string opt = "";

                foreach ( string arg in e.Args )
                {
                    string actArg = arg.Trim();

                    // An option can begin with -, \ or /.
                    if ( actArg.StartsWith("-")   ||
                         actArg.StartsWith("\\")  ||
                         actArg.StartsWith("/")
                       )
                    {
                        // The key is only the one character after the prefix, lowercased; Math.Min
                        // keeps a bare "-" from throwing and gives an empty key. Example:
                        // "-Gfile.grf" gives key "g" with attached value "file.grf".
                        opt = actArg.Substring(1, Math.Min(1, actArg.Length - 1)).ToLowerInvariant();

                        if ( !procArgs.ContainsKey(opt) )
                        {
                            procArgs[opt] = new List<string>();
                        }

                        // The value was attached, as in "-lrun.log", so opt is cleared and the
                        // next argument is a free parameter.
                        if ( actArg.Length > 2 )
                        {
                            procArgs[opt].Add( actArg.Substring(2) );

                            opt = "";
                        }
                    }
                    else
                    {
                        // A separate argument becomes the value of the option just before it, as
                        // in "-g" then "a.grf"; otherwise it is a free parameter.
                        if ( string.IsNullOrEmpty(opt) )
                        {
                            paramsWithoutOpts.Add( actArg );
                        }
                        else
                        {
                            procArgs[opt].Add( actArg );
                        }
                        
                        opt = "";    //<  To prevent multiple options’ values being assigned to 1 option.
                    }
                }

                logFile = "";

                string badLogFile = "";

                if ( procArgs.ContainsKey("l") )
                {
                    logging = true;

                    // -l with no value still turns logging on, and the default temp file is chosen
                    // below.
                    logFile = (procArgs["l"].Count > 0)  ?  procArgs["l"][0]  :  "";

                    if ( !string.IsNullOrEmpty(logFile) )
                    {
                        try
                        {
                            // An existing file gets a header line appended; a missing one is
                            // created empty. If either step fails, the path is kept in badLogFile
                            // and the default file is used instead.
                            if (File.Exists(logFile))
                            {
                                using (StreamWriter log = File.AppendText(logFile))
                                {
                                    log.WriteLine("PIPENET Vision 1.8 graph viewer");
                                }
                            }
                            else
                            {
                                using (StreamWriter log = File.CreateText(logFile))
                                {}
                            }
                        }
                        catch (Exception)
                        {
                            badLogFile = logFile;

                            logFile = "";
                        }
                    }
                }

                // The environment variable is only checked when -l was absent.
                if ( !logging )
                {
                    loggingEnvVar = Environment.GetEnvironmentVariable( PGV_LOG_ENV_VAR );

                    if ( !string.IsNullOrEmpty(loggingEnvVar) )
                    {
                        if ( string.Equals( loggingEnvVar, "on",   StringComparison.CurrentCultureIgnoreCase )  ||
                             string.Equals( loggingEnvVar, "1",    StringComparison.CurrentCultureIgnoreCase )  ||
                             string.Equals( loggingEnvVar, "true", StringComparison.CurrentCultureIgnoreCase )
                           )
                        {
                            logging = true;
                        }
                    }
                }

                if ( logging )
                {
                    // Covers both an empty path and one that could not be opened; the fallback
                    // name carries the time to the second, in the temp folder.
                    if ( string.IsNullOrEmpty(logFile)  ||  !File.Exists(logFile) )
                    {
                        string tempPath = System.IO.Path.GetTempPath();

                        string dateStr = DateTime.Now.ToString("yyyyMMddHHmmss");

                        logFile = string.Format("{0}__pnv_graph_viewer_{1}.log", tempPath, dateStr);
                    }
                }

                // A no-op when logging is off.
                App.appLog( "####  Logging started.", DEF_SFN );

                if ( !string.IsNullOrEmpty( badLogFile ) )
                {
                    // The failed path is reported in the fallback file, so the user can see why
                    // their file was not used.
                    App.appLogV( "!!! Using default log file '{0}', because failed to create/open log file specified: {1}", DEF_SFN, logFile, badLogFile );
                }
            }
        }

        /// <summary>
        /// base.OnStartup raises the Startup event before the window is built; any exception from
        /// building or showing the window ends the application after a message box.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup( e );

            try
            {
                var mainWin = new MainWindow();

                // Graph loading waits for ContentRendered, so the window is already visible when
                // files load.
                mainWin.ContentRendered += mainWindow_rendered;

                mainWin.Show();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error: Failed to start the graph viewer.\n" +
                                "Please contact Brightfield support with the following information:-\n" +
                                exc.Message,
                                "Fatal application error",
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation );

                this.Shutdown();
            }
        }

        /// <summary>
        /// Unsubscribes first so loading runs only on the first render; g paths that do not exist
        /// are skipped without a log entry, and the others load in command-line order.
        /// </summary>
        private void mainWindow_rendered( object sender, EventArgs e )
        {
            App.appLog( "Main window has been rendered.", DEF_SFN );

            var mainWin = sender as MainWindow;
            
            mainWin.ContentRendered  -=  mainWindow_rendered ;
            
            foreach ( string graphFile in  procArgs.ContainsKey("g")  ?  procArgs["g"]  :  new List<string>() )
            {
                if (File.Exists(graphFile))
                {
                    App.appLogV( "At start-up, about to load: '{0}'.", DEF_SFN, graphFile );

                    mainWin.LoadFile( graphFile );

                    App.appLogV( "Load completed:  '{0}'.", DEF_SFN, graphFile );
                }
            }
        }
    }
}
