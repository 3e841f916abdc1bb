/*
 * Prism pub-sub event whose payload is a plain string.
 */
using Prism.Events;

namespace ScenarioManager.Infrastructure.Events
{
    public class ScenarioSetNameChange : PubSubEvent<string>
    {
    }
}
