/*
 * The contract for generating and running a scenario set's scenarios, with EngineState reporting
 * progress. Generate builds the scenario models, Run executes them, Pause and Stop interrupt a
 * run, and ErrorMessages returns collected per-scenario errors.
 */
using System;
using System.Collections.Generic;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;

namespace ScenarioManager.Infrastructure.Interfaces
{
  // Engine state for informational and diagnostics purposes
  public enum EngineState
  {
    Unknown,
    Idle,
    Ungenerated,
    Generating,
    GenerationComplete,
    Running,
    Paused,
    Cancelled,
    ResultsAvailable
  }

  public interface IExecutionEngine
  {
    EngineState State { get; set; }
    IScenarioSet ScenarioSet { get; set; }
    List<Tuple<IScenario, string>> ErrorMessages { get; }

    void Generate();
    void Run();
    void Pause();
    void Stop();
    void PurgeActiveProcesses();
  }
}
