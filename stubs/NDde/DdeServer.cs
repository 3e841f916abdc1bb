// Stand-in for NDde's DDE server (NDde.Server). DDE is Windows messaging between programs, which is not
// reached here: this plain replacement holds only the members the suite calls; no client ever connects to it.
using System;

namespace NDde.Server
{
    /// <summary>A conversation of a DDE client with the server on a topic.</summary>
    public sealed class DdeConversation
    {
    }

    /// <summary>A DDE server offering one service name.</summary>
    public abstract class DdeServer : IDisposable
    {
        /// <summary>What the server answers to a client's execute command.</summary>
        public enum ExecuteResult
        {
            Processed,
            NotProcessed
        }

        protected DdeServer(string service)
        {
        }

        public virtual void Register()
        {
        }

        public virtual void Unregister()
        {
        }

        /// <summary>Tells the clients advised on the topic and item that the data changed; no client is advised here.</summary>
        public void Advise(string topic, string item)
        {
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
        }
    }
}
