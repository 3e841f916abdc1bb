/*
 * Prism event carrying an integer count's old and new values together.
 */
using Prism.Events;

namespace ScenarioManager.Infrastructure.Events
{
    public class ExecutingCountChange : PubSubEvent<ExecutingCountChangeArgs>
    {
    }

    public class ExecutingCountChangeArgs
    {
        public int NewCount;
        public int OldCount;
    }
}
