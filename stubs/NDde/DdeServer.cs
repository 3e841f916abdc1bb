// Stand-in for NDde's DDE server (NDde.Server). DDE is Windows messaging between programs, which is not
// reached here: this plain replacement keeps the registration state and the members the suite calls;
// no client ever connects to it.
using System;

namespace NDde.Server
{
    /// <summary>A conversation of a DDE client with the server on a topic.</summary>
    public sealed class DdeConversation
    {
        public DdeConversation(string service, string topic)
        {
            Service = service;
            Topic = topic;
        }

        public string Service { get; private set; }

        public string Topic { get; private set; }
    }

    /// <summary>A DDE server offering one service name.</summary>
    public abstract class DdeServer : IDisposable
    {
        /// <summary>What the server answers to a client's execute command.</summary>
        public struct ExecuteResult
        {
            private readonly int code;

            private ExecuteResult(int code)
            {
                this.code = code;
            }

            public static readonly ExecuteResult Processed = new ExecuteResult(0);
            public static readonly ExecuteResult NotProcessed = new ExecuteResult(1);
            public static readonly ExecuteResult TooBusy = new ExecuteResult(2);

            public override bool Equals(object o)
            {
                return o is ExecuteResult r && r.code == code;
            }

            public override int GetHashCode()
            {
                return code;
            }
        }

        private bool disposed;

        protected DdeServer(string service)
        {
            Service = service;
        }

        public string Service { get; private set; }

        public bool IsRegistered { get; private set; }

        public virtual void Register()
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
            if (IsRegistered) throw new InvalidOperationException("The server is already registered.");
            IsRegistered = true;
        }

        public virtual void Unregister()
        {
            IsRegistered = false;
        }

        /// <summary>Tells the clients advised on the topic and item that the data changed; no client is advised here.</summary>
        public void Advise(string topic, string item)
        {
            if (topic == null || item == null) throw new ArgumentNullException(topic == null ? "topic" : "item");
        }

        protected virtual bool OnBeforeConnect(string topic)
        {
            return true;
        }

        protected virtual void OnAfterConnect(DdeConversation conversation)
        {
        }

        protected virtual ExecuteResult OnExecute(DdeConversation conversation, string command)
        {
            return ExecuteResult.NotProcessed;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && IsRegistered) Unregister();
            disposed = true;
        }
    }
}
