using System;

namespace ScenarioManager.Annotations
{
  // Marks a method that raises PropertyChanged for the property named by its argument.
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
  {
  }
}
