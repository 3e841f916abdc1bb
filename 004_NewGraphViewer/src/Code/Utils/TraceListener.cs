/*
 * A single trace listener that turns text from Debug, Trace, the WPF presentation trace sources
 * and, optionally, Console output into TextAvailableEvent calls. Attach and Detach register it
 * with Debug and Trace, and AttachPresentationTrace registers it with each listed WPF source.
 * CaptureConsole swaps Console.Out for a ConsoleListener that sends every string back through
 * Instance.ConsoleWrite, which raises the event and echoes the text to the saved original console.
 * All registration and console forwarding use the one Instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;

namespace NewGraphViewer
{
    /// <summary>
    /// Carries one piece of text to TextAvailableEvent subscribers.
    /// </summary>
    public class TraceTextAvailableHandlerEventArgs : EventArgs
    {
        public string Text { get; private set; }

        public TraceTextAvailableHandlerEventArgs( string text )
        {
            Text = text;
        }
    }

    public class TraceAndDebugListener : TraceListener
    {
        /// <summary>
        /// Created on first access; the static helpers and ConsoleListener all go through this one
        /// object.
        /// </summary>
        public static TraceAndDebugListener Instance
        {
            get
            {
                if (theInstance == null)
                {
                    theInstance = new TraceAndDebugListener();
                }

                return theInstance;
            }
        }

        /// <summary>
        /// The original Console.Out is saved only once, so a second capture does not overwrite it
        /// with the redirecting writer; releasing the capture restores it and clears the saved
        /// value.
        /// </summary>
        public void CaptureConsole( bool capture )
        {
            if (capture)
            {
                if (oldConsoleOutput == null)
                {
                    oldConsoleOutput = Console.Out;
                }

                Console.SetOut( writer );
            }
            else
            {
                if ( oldConsoleOutput != null )
                {
                    Console.SetOut( oldConsoleOutput );

                    oldConsoleOutput = null;
                }
            }
        }

        /// <summary>
        /// Raises the event, then writes to the original console while capture is on, so captured
        /// text still appears there; without capture only the event fires.
        /// </summary>
        public void ConsoleWrite( string value )
        {
            Write( value );

            if (oldConsoleOutput != null)
            {
                oldConsoleOutput.Write( value );
            }
        }

        public override void Write( string value )
        {
            // The event starts with an empty delegate, so raising it with no subscribers does not
            // throw.
            TextAvailableEvent( new TraceTextAvailableHandlerEventArgs( value ) );
        }

        public override void WriteLine( string value )
        {
            // Adds "\n" so each line arrives as a single string that includes its line break.
            Write( value + "\n" );
        }

        public delegate void TraceTextAvailableEventHandler( TraceTextAvailableHandlerEventArgs e );
        
        public event TraceTextAvailableEventHandler TextAvailableEvent = delegate { };

        /// <summary>
        /// Protected, so instances come only through Instance; the static writer is made here, on
        /// first access.
        /// </summary>
        protected TraceAndDebugListener()
        {
            writer = new ConsoleListener();
        }

        public static void Attach()
        {
            // The Contains check makes repeated Attach calls harmless; Detach likewise removes
            // only once it finds the listener.
            if (!Debug.Listeners.Contains( Instance ))
            {
                Debug.Listeners.Add( Instance );

                Trace.Listeners.Add( Instance );
            }
        }

        public static void Detach()
        {
            if (Debug.Listeners.Contains( Instance ))
            {
                Debug.Listeners.Remove( Instance );

                Trace.Listeners.Remove( Instance );
            }
        }

        public static void AttachPresentationTrace()
        {
            // Each presentation source has its own listener collection, so each is checked and
            // added separately.
            foreach (var traceSource in presnTraceSources)
            {
                if ( !traceSource.Listeners.Contains( Instance ) )
                {
                    traceSource.Listeners.Add( Instance );
                }
            }
        }

        public static void DetachPresentationTrace()
        {
            foreach (var traceSource in presnTraceSources)
            {
                if (traceSource.Listeners.Contains( Instance ))
                {
                    traceSource.Listeners.Remove( Instance );
                }
            }
        }

        protected static TraceSource[] presnTraceSources = { PresentationTraceSources.DataBindingSource
                                                           , PresentationTraceSources.AnimationSource
                                                           , PresentationTraceSources.DependencyPropertySource
                                                           , PresentationTraceSources.DocumentsSource
                                                           , PresentationTraceSources.FreezableSource
                                                           , PresentationTraceSources.HwndHostSource
                                                           , PresentationTraceSources.MarkupSource
                                                           , PresentationTraceSources.NameScopeSource
                                                           , PresentationTraceSources.ResourceDictionarySource
                                                           , PresentationTraceSources.RoutedEventSource
                                                           , PresentationTraceSources.ShellSource
                                                           };

        protected static TraceAndDebugListener theInstance = null;

        protected static ConsoleListener writer = null;

        /// <summary>
        /// Null while the console is not captured; ConsoleWrite uses this to decide whether to
        /// echo.
        /// </summary>
        private TextWriter oldConsoleOutput = null;

        protected class ConsoleListener : TextWriter
        {
            public ConsoleListener()
            {
            }

            /// <summary>
            /// Forwards every string to Instance.ConsoleWrite, so console text reaches both the
            /// event and the saved console.
            /// </summary>
            public override void Write( string value )
            {
                base.Write(value);

                TraceAndDebugListener.Instance.ConsoleWrite( value );
            }

            public override void WriteLine( string value )
            {
                Write( value + "\n" );
            }

            /// <summary>
            /// TextWriter requires an Encoding; this one reports UTF-8.
            /// </summary>
            public override Encoding Encoding { get { return UTF8Encoding.UTF8; } }
        }
    }
}
