/*
 * Physical quantities a specification can set, each tagged through NorrelixDescriptionTitle with a
 * longer text and a title. IScenarioSet keys unit XML by these values and uses one of them as
 * FlowType.
 */
using ScenarioManager.Infrastructure.Attributes;
using System.Collections.Concurrent;
using System.Linq;

namespace ScenarioManager.Infrastructure.Interfaces
{
  // Spec quantity read in from .sdf, and then acted upon, but not itself saved
  public enum SpecificationQuantity
  {
    [NorrelixDescriptionTitle("Time","Time")]
    Time = 0,
    [NorrelixDescriptionTitle("Pressure","Pressure")]
    Pressure = 1,
    [NorrelixDescriptionTitle("Pressure drop","Pressure drop")]
    PressureDrop = 2,
    [NorrelixDescriptionTitle("Volume flow rate","Volume flow rate")]
    VolFlowRate = 3,
    [NorrelixDescriptionTitle("Mass flow rate","Mass flow rate")]
    MassFlowRate = 4,
    [NorrelixDescriptionTitle("Flow rate","Flow rate")]
    FlowRate = 5,
    [NorrelixDescriptionTitle("Temperature","Temperature")]
    Temperature = 6,
    /// <summary>
    /// Information values are settings on the stated range 0.0 to 1.0 inclusive.
    /// </summary>
    [NorrelixDescriptionTitle("Setting/information (0.0 to 1.0 inc.)","Setting")]
    Information = 7,
    /// <summary>
    /// Unknown comes last here, with value 8, so default(SpecificationQuantity) is Time rather than
    /// Unknown.
    /// </summary>
    [NorrelixDescriptionTitle("Quantity was unrecognised","Unknown")]
    Unknown = 8
  }
}
