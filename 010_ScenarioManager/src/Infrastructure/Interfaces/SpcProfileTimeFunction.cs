/*
 * Time-function kinds for a spec profile. Each member carries a longer text and a short title
 * through NorrelixDescriptionTitle, and the numeric values are explicit, from 0 to 9.
 */
using ScenarioManager.Infrastructure.Attributes;

namespace ScenarioManager.Infrastructure.Interfaces
{
  // Read-in representation of function types.
  public enum SpecProfileTimeFunction
  {
    /// <summary>
    /// Zero is kept for an unrecognised time function, so a default or unset value reads as
    /// Unknown.
    /// </summary>
    [NorrelixDescriptionTitle("Time function in model file was not recognised","Unknown")]
    Unknown = 0,
    [NorrelixDescriptionTitle("Simple constant value","Constant value")]
    Constant = 1,
    [NorrelixDescriptionTitle("Exponential change between two simulation times","Power ramp")]
    PowerRamp = 2,
    [NorrelixDescriptionTitle("Simple sine wave","Sine wave")]
    SineWave = 3,
    [NorrelixDescriptionTitle("Positive decay constant causes amplification","Damped sine wave")]
    DampedSineWave = 4,
    [NorrelixDescriptionTitle("Exponential change over entire simulation time","Exponential")]
    Exponential = 5,
    [NorrelixDescriptionTitle("Pulse where value-after may differ from value-before","Asymmetric pulse")]
    AsymmetricPulse = 6,
    /// <summary>
    /// The three point-defined profiles share one longer text and differ only in their titles:
    /// Linear, Step or Cubic profile.
    /// </summary>
    [NorrelixDescriptionTitle("Defined by set a of (time,value) points","Linear profile")]
    LinearX = 7,
    [NorrelixDescriptionTitle("Defined by set a of (time,value) points","Step profile")]
    StepX = 8,
    [NorrelixDescriptionTitle("Defined by set a of (time,value) points","Cubic profile")]
    CubicX = 9,
  }
}
