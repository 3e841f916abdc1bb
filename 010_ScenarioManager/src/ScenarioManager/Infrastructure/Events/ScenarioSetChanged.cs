/*
 * Prism pub-sub event whose subscribers receive an IScenarioSet payload.
 */
using Prism.Events;
using ScenarioManager.Infrastructure.Interfaces;

namespace ScenarioManager.Infrastructure.Events
{
    public class ScenarioSetChanged : PubSubEvent<IScenarioSet>
    {
    }
}
