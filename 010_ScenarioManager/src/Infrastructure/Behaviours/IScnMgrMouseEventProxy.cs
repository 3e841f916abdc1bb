/*
 * Handles mouse down, move, up and wheel callbacks, and exposes Capture and Release events for
 * implementers to raise.
 */
using System;

namespace ScenarioManager.Infrastructure.Behaviours
{
  public interface IScnMgrMouseEventProxy
  {
    event EventHandler Capture;
    event EventHandler Release;

    void OnMouseDown(object sender, ScnMgrMouseEventArgs e);
    void OnMouseMove(object sender, ScnMgrMouseEventArgs e);
    void OnMouseUp(object sender, ScnMgrMouseEventArgs e);
    void OnMouseWheel(object sender, ScnMgrMouseEventArgs e);
  }
}
