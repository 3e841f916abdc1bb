namespace ScenarioManager.Infrastructure.Models
{
  // Named by IPersistenceControl's alias; nothing compares with it yet.
  public class NaturalOrderComparer
  {
  }
}
