/*
 * Named outcomes of a scenario calculation, read from the batch process exit code.
 */
namespace ScenarioManager.Engine
{
  public enum CalcExitCode
  {
    StatusOk = 0,
    StatusWarnings = 1,
    StatusFail = 2,
    StatusLicenceFail = 3,
    StatusLicenceAbort = 4,
    StatusNotrun = 5,
    StatusExcessivePause = 6,
    StatusTimedOut = 7
  }
}
