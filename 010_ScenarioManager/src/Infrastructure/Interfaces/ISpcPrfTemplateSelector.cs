/*
 * Picks the WPF DataTemplate for a spec definition at an index.
 */
using System.Windows;
using System.Windows.Controls;
using ScenarioManager;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface ISpcPrfTemplateSelector
  {
     System.Windows.DataTemplate SelectTemplate(ISpecDef specDef, int ind);
  }
}
