// Stand-in for the VSTO runtime that loads a Word document customization (Microsoft.Office.Tools,
// Microsoft.VisualStudio.Tools.*): the document host item, its actions pane and the entry point through
// which the host creates the customization and raises its start-up. Word is a host program and is not here:
// the document is plain, with only the members that 007 uses.
using System;
using System.Collections;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    // The calls by which the host starts and stops a customization, in this order.
    public interface IEntryPoint
    {
        void Initialize();
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
        }
    }

    // Marks a member whose value the host keeps in the document between sessions.
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class CachedAttribute : Attribute
    {
    }
}

namespace Microsoft.VisualStudio.Tools.Office
{
    public interface IOfficeEntryPoint
    {
    }
}

namespace Microsoft.Office.Tools
{
    // The host's store of cached members; the host hands it in, and there is none here.
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    // The document's task pane: a WinForms container beside the document.
    public class ActionsPane : System.Windows.Forms.UserControl
    {
        public ActionsPane(object itemProvider, IServiceProvider hostContext, string primaryCookie, object container, string identifier)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonReadOnlyCollection
    {
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class Document : IEntryPoint
    {
        private readonly Range content = new Range();

        public Document(string primaryCookie, string identifier)
        {
            content.ContentControls = ContentControls;
            Paragraphs = new Paragraphs(content);
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected ICachedDataHost DataHost { get; set; }

        protected object ItemProvider { get; set; }

        protected IServiceProvider HostContext { get; set; }

        public Interop.Word.Application Application { get; } = new Interop.Word.Application();

        public CustomXMLParts CustomXMLParts { get; } = new CustomXMLParts();

        public ContentControls ContentControls { get; } = new ContentControls();

        public Sections Sections { get; } = new Sections();

        public Paragraphs Paragraphs { get; }

        public Tables Tables { get; } = new Tables();

        public TablesOfContents TablesOfContents { get; } = new TablesOfContents();

        public Range Content
        {
            get { return content; }
        }

        public IEnumerable StoryRanges
        {
            get { return new[] { content }; }
        }

        public Range Range(ref object start, ref object end)
        {
            return new Range
            {
                Start = start is int ? (int)start : content.Start,
                End = end is int ? (int)end : content.End
            };
        }

        public ContentControls SelectContentControlsByTag(string tag)
        {
            return ContentControls.Select(c => c.Tag == tag);
        }

        protected T GetHostItem<T>(Type type, string name) where T : class
        {
            return Application as T;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        void IEntryPoint.Initialize() { Initialize(); }

        void IEntryPoint.InitializeDataBindings() { InitializeDataBindings(); }

        void IEntryPoint.FinishInitialization() { FinishInitialization(); }

        void IEntryPoint.OnShutdown() { OnShutdown(); }
    }
}
