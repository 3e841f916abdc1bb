/*
 * Declares a scenario specification's profile: its definition, node, quantity and time function as
 * read-only values, the settable profile parameters and points, and a check that takes a reflected
 * property with a transient flag. Change notification comes through ICheckedNotifyPropertyChanged,
 * so callers can test whether a handler is already attached.
 */
using System.Collections.Generic;
using System.Reflection;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;

namespace ScenarioManager.Infrastructure.Models
{
  // The values of one specification in one scenario; the profile's parameters depend on its time function.
  public interface ISpecProfile : ICheckedNotifyPropertyChanged
  {
    ISpecDef SpecDef { get; }
    string NodeName { get; }
    NodeType NodeType { get; }
    SpecificationQuantity ProfileQuantity { get; }
    SpecProfileTimeFunction ProfileTimeFunction { get; }
    bool IsPointsProfileSpec { get; }

    double Value1 { get; set; }
    double Value2 { get; set; }
    double Exponent { get; set; }
    double Frequency { get; set; }
    double PhaseShift { get; set; }
    double StartTime { get; set; }
    double StopTime { get; set; }
    bool Repeat { get; set; }
    List<BindablePoint> Points { get; set; }

    bool IsAbsQtyProp(PropertyInfo pi, bool isTrans);
  }
}
