using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.XPath;
using ScenarioManager.Infrastructure;
using ScenarioManager.Infrastructure.Interfaces;

namespace ScenarioManager.Models
{
  /// <summary>
  /// Scenario set read from a network element that carries an Attributes/Units block.
  /// </summary>
  public abstract class ScenarioSetPnv1 : ScenarioSet
  {
    #region Fields and Properties

    /// <summary>
    /// Maps the name of a unit element under Attributes/Units to the quantity it sets; elements
    /// with other names are ignored.
    /// </summary>
    protected Dictionary<string, SpecificationQuantity> spcQtyForModelXmlName = new Dictionary<string, SpecificationQuantity>
    {
      {"Pressure-unit",            SpecificationQuantity.Pressure},
      {"Temperature-unit",         SpecificationQuantity.Temperature},
      {"Volumetric-flow-unit",     SpecificationQuantity.VolFlowRate},
      {"Mass-flow-unit",           SpecificationQuantity.MassFlowRate},
      {"Time-unit",                SpecificationQuantity.Time}
    };

    /// <summary>
    /// Rebuilt by setupUnitsFromModel; a quantity with no unit element has no entry.
    /// </summary>
    protected Dictionary<SpecificationQuantity, string> unitXmlForSpcQty = new Dictionary<SpecificationQuantity, string>();
    // This shouldn't be needed anymore, superceded by unitXmlForSpcQty. It's only here becasue
    // the C++ code still tries to use the latter
    public override Dictionary<SpecificationQuantity, string> UnitXmlForSpcQty => unitXmlForSpcQty;
    #endregion

    /// <summary>
    /// Starts from an empty map each time. FlowRate also gets the unit of the flow type in use,
    /// e.g. mass flow with 'kg/s' gives FlowRate 'kg/s'; if that unit is absent, FlowRate gets
    /// none.
    /// </summary>
    protected override void setupUnitsFromModel()
    {
      // fetch the units from the XML.
      this.unitXmlForSpcQty.Clear();
      // work out the menu we need to choose
      string flowtxt = this.networkElement.XPathSelectElements("Attributes/Units").FirstOrDefault()?.Attribute("flowtype")?.Value ?? "volumetric";
      // A missing Units element or flowtype attribute counts as volumetric; any value other than
      // 'volumetric' means mass flow.
      this.FlowType = (flowtxt == "volumetric") ? SpecificationQuantity.VolFlowRate : SpecificationQuantity.MassFlowRate;

      // Get the whole set of units and load into a dicionary, then look for popular ones
      var units = this.networkElement.XPathSelectElements("Attributes/Units/*");

      foreach (var unit in units)
      {
        // Elements without a 'unit' attribute are skipped, leaving any earlier entry in place.
        if (this.spcQtyForModelXmlName.ContainsKey(unit.Name.LocalName))
        {
          string unitTxt = unit.Attribute("unit")?.Value;
          if (unitTxt != null)
          {
            SpecificationQuantity quant = this.spcQtyForModelXmlName[unit.Name.LocalName];
            // A later element for the same quantity overwrites an earlier one.
            this.unitXmlForSpcQty[quant] = unitTxt;
          }
        }
      }
      // flow-rate unit so far hasn't been treated as a variable unit within the editor so
      // a specific XML wrapper of that units-value was used to create a single specification rather than with an x-path as above
      if (this.unitXmlForSpcQty.TryGetValue(this.FlowType, out string flowUnitTxt))
        this.unitXmlForSpcQty[SpecificationQuantity.FlowRate] = flowUnitTxt;
    }
  }
  /// <summary>
  /// Editable values of one specification; every setter raises PropertyChanged so bound views
  /// update.
  /// </summary>
  public class SpecProfile : Infrastructure.Models.ISpecProfile, Infrastructure.Utils.ICheckedNotifyPropertyChanged, INotifyPropertyChanged
  { //class SpecProfile
    #region Properties
    public string NodeName => this.SpecDef.NodeName;
    public NodeType NodeType => this.SpecDef.NodeType;
    public SpecificationQuantity ProfileQuantity => this.SpecDef.SpecificationQuantity;
    public string ProfileQtyDescription => this.SpecDef.ProfileQtyDescription;
    public SpecProfileTimeFunction ProfileTimeFunction => this.SpecDef.ProfileTimeFunction;

    public ISpecDef SpecDef { get; }
    #endregion

    #region Additional Member Variables
    /// <summary>
    //  For source and sink time-functions , Value1 is
    //  directly coupled to the simple quantity, but more
    //  specific specifications couple to specified
    //  properties 
    /// </summary>
    private double _Value1;
    public double Value1 
    {
      get => this._Value1;
      // Raises PropertyChanged on every set, even when the value is unchanged.
      set
      {
        this._Value1 = value;
        onPropertyChanged();
      }
    }

    /// <param name="mySpecDef"></param>
    public SpecProfile(ISpecDef mySpecDef)
    {
      SpecDef = mySpecDef;
    }

    /// <summary>
    /// SpecDef is shared with the source, but Points is rebuilt point by point, so editing the
    /// copy's points leaves the source's alone.
    /// </summary>
    public SpecProfile(Infrastructure.Models.ISpecProfile toCopy)
    {
      SpecDef = toCopy.SpecDef;
      Value1 = toCopy.Value1;
      Value2 = toCopy.Value2;
      Exponent = toCopy.Exponent;
      Frequency = toCopy.Frequency;
      PhaseShift = toCopy.PhaseShift;
      StartTime = toCopy.StartTime;
      StopTime = toCopy.StopTime;
      Repeat = toCopy.Repeat;
      // A null list stays null rather than becoming empty.
      Points = (toCopy.Points == null) ? null : new List<Infrastructure.Utils.BindablePoint>(toCopy.Points.Select(tcp => new Infrastructure.Utils.BindablePoint(tcp.X, tcp.Y)));
    }

    // What quantities make sense for the Value2
    private static readonly SpecProfileTimeFunction[] ampTimeFunctions = {SpecProfileTimeFunction.SineWave, SpecProfileTimeFunction.DampedSineWave, SpecProfileTimeFunction.Exponential};
    /// <summary>
    /// True only in transient sets, and only for Value2 of sine, damped sine and exponential
    /// profiles; every other property gives false.
    /// </summary>
    public bool IsAbsQtyProp(System.Reflection.PropertyInfo pi, bool isTrans) => isTrans && pi.Name == "Value2" && ampTimeFunctions.Contains(ProfileTimeFunction);

    // Used for flow-amplitudes etc (as above) Profile,, but NB, also used for pressure values profile
    private double _Value2;
    public double Value2 
    {
      get => this._Value2;
      set
      {
        this._Value2 = value;
        onPropertyChanged();
      }
    }

    private double _Exponent;
    public double Exponent
    {
      get => this._Exponent;
      set
      {
        this._Exponent = value;
        onPropertyChanged();
      }
    }
    private double _Frequency;
    public double Frequency 
    {
      get =>  this._Frequency;
      set
      {
        this._Frequency = value;
        onPropertyChanged();
      }
    }

    private double _PhaseShift;
    public double PhaseShift
    {
      get => this._PhaseShift;
      set
      {
        this._PhaseShift = value;
        onPropertyChanged();
      }
    }

    private double _StartTime;
    public double StartTime 
    {
      get => this._StartTime;
      set
      {
        this._StartTime = value;
        onPropertyChanged();
      }
    }

    private double _StopTime;
    public double StopTime 
    {
      get => this._StopTime;
      set
      {
        this._StopTime = value;
        onPropertyChanged();
      }
    }

    private bool _Repeat;
    public bool Repeat 
    {
      get => this._Repeat;
      set
      {
        // Unlike the numeric values, Repeat and Points notify only on a real change.
        if (this._Repeat != value)
        {
          this._Repeat = value;
          onPropertyChanged();
        }
      }
    }

    private List<Infrastructure.Utils.BindablePoint> _Points;
    public List<Infrastructure.Utils.BindablePoint> Points 
    {
      get => this._Points;
      set
      {
        // Compares references, so setting the same list again after changing its contents raises
        // nothing.
        if (this._Points != value)
        {
          this._Points = value;
          onPropertyChanged();
        }
      }
    }

    public bool IsPointsProfileSpec => ProfileTimeFunction == SpecProfileTimeFunction.LinearX ||
                                       ProfileTimeFunction == SpecProfileTimeFunction.CubicX  ||
                                       ProfileTimeFunction == SpecProfileTimeFunction.StepX;
    #endregion

    #region Implementation of INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// True only if this exact handler is subscribed; false when none is.
    /// </summary>
    public bool HasPropChgdHandler(PropertyChangedEventHandler hndlr)
    {
      return this.PropertyChanged?.GetInvocationList()?.Contains(hndlr) ?? false;
    }

    /// <summary>
    /// CallerMemberName fills in the calling property's name, so the setters pass no argument.
    /// </summary>
    [Annotations.NotifyPropertyChangedInvocator]
    protected virtual void onPropertyChanged([CallerMemberName] string propertyName = null)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
  } //class SpecProfile

  public class ScenarioSetSteadyState : ScenarioSetPnv1
  {
    #region Properties
    public override bool IsSteadyStateModel => true;
    #endregion

    protected override bool populateFromMasterFile()
    { // populateFromMasterFile
      // NOTE, because transient model uses some common spec fragments, the transient
      // version updates this method
      // In some cases, the temperature spec is not presenet (compliance nodes for e/ g / )
      var nodeSpcEles = networkElement.XPathSelectElements("Nodes/Node[@use-spec-in-scenarios = '1']");
      // Only nodes marked use-spec-in-scenarios='1' become specifications.
      foreach (XElement nodeSpcEle in nodeSpcEles)
      {
        // Also, a single element can contain a mixture of exponents and frequncy multipliers, which are distinct atrributes
        var desSpcEle = nodeSpcEle.XPathSelectElement("Design-spec");
        var calSpcEle = nodeSpcEle.XPathSelectElement("Calculation-spec");
        var tmpSpcEle = nodeSpcEle.XPathSelectElement("Temperature-spec");

        bool hasDesSpc = desSpcEle != null;
        bool hasAnlSpc = calSpcEle != null;
        bool hasTmpSpc = tmpSpcEle != null;

        // Both specs give BothSpec, only a calculation spec AnalysisSpec, anything else, including
        // a node with neither, DesignSpec.
        var spcDef = new SpecDef
        {
          NodeName = nodeSpcEle.Attribute("label")?.Value ?? "Unlabelled node",
          NodeType = (hasAnlSpc && hasDesSpc) ? NodeType.BothSpec : hasAnlSpc ? NodeType.AnalysisSpec : NodeType.DesignSpec,
          HasDesSpec = hasDesSpc,
          HasAnlSpec = hasAnlSpc,
          HasTmpSpec = hasTmpSpc
        };

        // Value1/Value2 hold the calculation pressure and flow, Exponent/Frequency the design
        // pressure and flow, PhaseShift the temperature; a missing spec element gives
        // double.MinValue, also the fallback passed to DblFromXEleAttr.
        spcDef.Profile = new SpecProfile(spcDef)
        {
          Value1 = hasAnlSpc ? ScenarioManager.Infrastructure.Utils.Utils.DblFromXEleAttr(calSpcEle, "pressure", double.MinValue) : double.MinValue,
          Value2 = hasAnlSpc ? ScenarioManager.Infrastructure.Utils.Utils.DblFromXEleAttr(calSpcEle, "flow",     double.MinValue) : double.MinValue,
          Exponent = hasDesSpc ? ScenarioManager.Infrastructure.Utils.Utils.DblFromXEleAttr(desSpcEle, "pressure", double.MinValue) : double.MinValue,
          Frequency = hasDesSpc ? ScenarioManager.Infrastructure.Utils.Utils.DblFromXEleAttr(desSpcEle, "flow",     double.MinValue) : double.MinValue,
          PhaseShift = hasTmpSpc ? ScenarioManager.Infrastructure.Utils.Utils.DblFromXEleAttr(tmpSpcEle, "temperature", double.MinValue) : double.MinValue
        };

        SpecDefs.Add(spcDef);
      }
      return validateScenarioSet();
    } // populateFromMasterFile
  }

  public class ScenarioSetTransient : ScenarioSetPnv1
  {
    #region Properties
    public override bool IsTransientModel => true;
    #endregion

    protected override bool populateFromMasterFile()
    {
      // NOTE, because this method overrides an abstract base class method
      // the analogous version for steady state operates differently
      // in some cases, the temperature spec is not presenet (compliance nodes for e/ g / )

      // Description :
      //    Each transient node can have a single spec element
      //    This element can continue (and often does) a heterogenous 
      //    collection of transient variables. To keep the UI functional,
      //    We need to create a UI Specification entity for each
      //    discrete transient (time-functional) spec

      // For transient models, Specification nodes are nested if there
      // are multiple sepecification spices for a node
      this.setupUnitsFromModel();

      // Units are read first; flow nodes are gathered before information nodes, so SpecDefs lists
      // them in that order.
      var nodeSpcEles = networkElement.XPathSelectElements("Nodes/Node[@use-spec-in-scenarios = '1']");
      this.gatherTransSpecDefs(nodeSpcEles, Infrastructure.Interfaces.NodeType.Flow);
      nodeSpcEles = networkElement.XPathSelectElements("Nodes/Information-node[@use-spec-in-scenarios = '1']");
      this.gatherTransSpecDefs(nodeSpcEles);

      return validateScenarioSet();
    }

    /// <summary>
    /// nodeType defaults to Info, whose specifications always have quantity Information.
    /// </summary>
    private void gatherTransSpecDefs(IEnumerable<XElement> specNodeEles, NodeType nodeType = NodeType.Info)
    {
      foreach (var nodeSpcEle in specNodeEles)
      {
        // For each specifier node, we need to subdivide into specification entities
        // Each specification could aplly to Flow or Information nodes
        // each information node's speicifcation (should) be a child ot the spec element.

        var specEle = nodeSpcEle.XPathSelectElement("Specification") ?? new XElement("Specification");
        // Then each spec can have a child element which has an attribute of "type" whose value
        // denotes whether it's a defined pressure or flow profile
        SpecificationQuantity spcQty = SpecificationQuantity.Information;
        // A node without a Specification child gets an empty one and still yields a spec. For flow
        // nodes a missing or 'pressure' type means Pressure, anything else FlowRate.
        if (nodeType == NodeType.Flow)
        {
          string spcType = specEle.Attribute("type")?.Value ?? "pressure";
          spcQty = (spcType == "pressure") ? SpecificationQuantity.Pressure : SpecificationQuantity.FlowRate;
        }

        var spcDef = new SpecDef
        {
          NodeName = nodeSpcEle.Attribute("label")?.Value ?? "Unlabelled node",
          NodeType = nodeType,
          SpecificationQuantity = spcQty
        };

      // Each node yields exactly one SpecDef here.
      DataMgrTransSpec.GetTransProfileFromSpecEle(spcDef, specEle);

      SpecDefs.Add(spcDef);
      }
    }
  }
}
