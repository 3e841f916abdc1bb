/*
 * Receives loaded and layout notifications carrying ScnMgrCtrlStateArgs.
 */
namespace ScenarioManager.Infrastructure.Behaviours
{
  public interface IScnMgrCtrlStateEventProxy
  {
    void OnLoaded(object sender, ScnMgrCtrlStateArgs e);
    void OnLayout(object sender, ScnMgrCtrlStateArgs e);
  }
}
