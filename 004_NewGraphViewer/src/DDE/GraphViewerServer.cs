/*
 * Runs a DDE server that passes connection and execute requests to whoever subscribes to its three
 * events, and pushes an advise to clients once a second while registered. Each protected NDde
 * callback forwards to the matching private event and supplies a default when no handler is
 * attached. The timer follows the registration lifetime: Register starts it after the base
 * registration, and Unregister stops it before the base unregistration.
 */
using System.Timers;
using NDde.Server;
using NewGraphViewer;

namespace GraphViewer.DDE
{
   public class GraphViewerServer : DdeServer
   {
      /// <summary>
      /// Created with the server, but only started in Register; its Elapsed handler is attached in
      /// the constructor.
      /// </summary>
      private Timer _Timer = new Timer();
      public delegate bool BeforeConnectHandler( string topic );
      public delegate void AfterConnectHandler( DdeConversation conversation );
      public delegate ExecuteResult ExecuteHandler( DdeConversation conversation, string command );

      private event BeforeConnectHandler mBeforeConnect;
      public event BeforeConnectHandler BeforeConnect
      {
         add
         {
            this.mBeforeConnect += value;
         }
         remove
         {
            this.mBeforeConnect -= value;
         }
      }

      private event AfterConnectHandler mAfterConnect;
      public event AfterConnectHandler AfterConnect
      {
         add
         {
            this.mAfterConnect += value;
         }
         remove
         {
            this.mAfterConnect -= value;
         }
      }

      private event ExecuteHandler mExecute;
      public event ExecuteHandler Execute
      {
         add
         {
            this.mExecute += value;
         }
         remove
         {
            this.mExecute -= value;
         }
      }

      public GraphViewerServer(string service) : base(service)
      {
         this._Timer.Elapsed += OnTimerElapsed;
         // An interval of 1000 ms gives one advise per second; with no synchronizing object set,
         // Elapsed is raised on a thread-pool thread.
         this._Timer.Interval = 1000;
      }

      private void OnTimerElapsed( object sender, ElapsedEventArgs args )
      {
         this.Advise( "*", "*" );
      }

      public override void Register()
      {
         base.Register();
         this._Timer.Start();
      }

      public override void Unregister()
      {
         // Stopped first so no advise fires while the base class is unregistering.
         this._Timer.Stop();
         base.Unregister();
      }

      protected override bool OnBeforeConnect( string topic )
      {
         // With no subscriber the result stays false, so the connection is refused; with several
         // subscribers only the last handler's return value counts.
         bool handled = false;
         if ( mBeforeConnect != null )
         {
            handled = mBeforeConnect( topic );
         }

         return handled;
      }

      protected override void OnAfterConnect( DdeConversation conversation )
      {
         if ( mAfterConnect != null )
         {
            this.mAfterConnect( conversation );
         }
      }

      protected override NDde.Server.DdeServer.ExecuteResult OnExecute( DdeConversation conversation, string command )
      {
         // Defaults to Processed when nothing is subscribed, so a command is acknowledged even if
         // no one handles it.
         ExecuteResult result = ExecuteResult.Processed;
         if( mExecute != null )
         {
            result = this.mExecute( conversation, command );
         }

         return result;
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            // Removes the handlers of the three events one by one before the base class disposes.
            foreach( var item in this.mBeforeConnect.AsEnumerable() )
            {
               mBeforeConnect -= item;
            }
            
            foreach( var item in this.mAfterConnect.AsEnumerable() )
            {
               mAfterConnect -= item;
            }

            foreach( var item in this.mExecute.AsEnumerable() )
            {
               mExecute -= item;
            }
         }

         base.Dispose( disposing );
      }
   }
}
