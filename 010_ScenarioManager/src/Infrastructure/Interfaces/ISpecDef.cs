/*
 * Describes one node's specification as read from a model: the node's name and type, its time
 * function and quantity, its profile, and which kinds of spec it carries.
 */
using ScenarioManager.Infrastructure.Attributes;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioManager.Infrastructure.Interfaces
{
  public interface ISpecDef
  {
    // Node name
    string NodeName { get; set; }
    NodeType NodeType { get; set; }

    SpecProfileTimeFunction ProfileTimeFunction { get; set; }
    SpecificationQuantity SpecificationQuantity { get; set; }

    // Profile related stuff
    string ProfileQtyDescription { get; set; }

    // Spec Profile
    ISpecProfile Profile { get; set; }

    /// <summary>
    /// These are independent flags, so a node can report more than one kind of spec at once.
    /// </summary>
    bool HasDesSpec { get; set; }
    bool HasAnlSpec { get; set; }
    bool HasTmpSpec { get; set; }
  }

}
