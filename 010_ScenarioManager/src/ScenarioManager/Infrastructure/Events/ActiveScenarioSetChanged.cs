/*
 * Prism pub-sub event whose subscribers receive an IScenarioSet payload.
 */
using Prism.Events;
using ScenarioManager.Infrastructure.Interfaces;

namespace ScenarioManager.Infrastructure.Events
{
    public class ActiveScenarioSetChanged : PubSubEvent<IScenarioSet>
    {
    }
}
