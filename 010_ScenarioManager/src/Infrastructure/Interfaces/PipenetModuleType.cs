/*
 * Model module types; the engine resolves its data manager by member name.
 */
namespace ScenarioManager.Infrastructure
{
  public enum PipenetModule
  {
    Unknown,
    Standard,
    Spray,
    TransientStandard,
    TransientSpray,
    Pipeline,
    StandardV2,
    SprayV2,
    TransientStandardV2,
    TransientSprayV2
  }
}
