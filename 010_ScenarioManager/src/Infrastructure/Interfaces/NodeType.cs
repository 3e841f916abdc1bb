/*
 * Kinds of model node, including nodes with design, analysis or both specs.
 */
namespace ScenarioManager.Infrastructure.Interfaces
{
  public enum NodeType
  {
    Unknown,
    Flow,
    Info,
    DesignSpec,
    AnalysisSpec,
    BothSpec
  }
}
