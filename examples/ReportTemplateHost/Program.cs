// The host's part in starting the Word report customization: it creates the document class, initialises it,
// binds its data and finishes its start-up (which shows the report pane), then shuts it down.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using ReportGeneratorTemplate;

namespace ReportTemplateHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            IEntryPoint customization = new ThisDocument();
            customization.Initialize();
            customization.InitializeDataBindings();
            customization.FinishInitialization();
            Console.WriteLine("Report customization started.");
            customization.OnShutdown();
        }
    }
}
