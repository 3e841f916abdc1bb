/*
 * Prism event carrying both the previous and the new EngineState, so subscribers see the
 * transition.
 */
using Prism.Events;
using ScenarioManager.Infrastructure.Interfaces;

namespace ScenarioManager.Infrastructure.Events
{
    public class EngineStateChange : PubSubEvent<EngineStateChangeArgs>
    {
    }

    public class EngineStateChangeArgs
    {
        public EngineState NewState;
        public EngineState OldState;
    }
}
