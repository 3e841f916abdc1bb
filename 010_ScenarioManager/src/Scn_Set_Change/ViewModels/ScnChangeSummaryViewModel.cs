/*
 * Lists how one scenario's specifications differ from the master model. Assigning Scenario runs
 * collectChanges, which replaces Changes with one SpecChangeSummary row per differing item: a
 * single "Profile modified" row for a point profile whose points differ, or one row per differing
 * numeric property, with both values converted from SI into display units chosen by chooseUnitQty.
 * The data manager supplies which properties to compare for each specification. AutoGenColumnCmd
 * is meant for a grid's column auto-generation event.
 */
using Microsoft.Windows.Controls;
using Prism.Commands;
using Prism.Mvvm;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;
using System;
using System.Collections.ObjectModel;
using System.Reflection;

namespace ScenarioManager.ViewModels
{
    public class ScnChangeSummaryViewModel : BindableBase
    {
        #region FIELDS
        private readonly IDataManager dataMgr;
        /// <summary>
        /// Created in createCommands, which both constructors call.
        /// </summary>
        public DelegateCommand<DataGridAutoGeneratingColumnEventArgs> AutoGenColumnCmd;
        private IScenario _Scenario;
        private string _ScnName = "";
        #endregion FIELDS

        #region CONSTRUCTORS
        public ScnChangeSummaryViewModel(IDataManager dm)
        {
            dataMgr = dm;
            createCommands();
        }

        public ScnChangeSummaryViewModel(IDataManager dm, IScenario scn)
        {
            dataMgr = dm;
            createCommands();
            Scenario = scn;
        }
        #endregion CONSTRUCTORS

        #region COMMANDS
        private void createCommands()
        {
            AutoGenColumnCmd = new DelegateCommand<DataGridAutoGeneratingColumnEventArgs>(onAutogeneratingColumns,
                e => { return true; });
        }

        private void onAutogeneratingColumns(DataGridAutoGeneratingColumnEventArgs e)
        {
            // Only the MasterValue and ScenarioValue columns are touched, with Cancel set to
            // false; every other column keeps whatever Cancel value it arrived with.
            if ((e.PropertyName == "MasterValue") || (e.PropertyName == "ScenarioValue"))
            {
                e.Cancel = false;
                return;
            }
        }
        #endregion COMMANDS

        #region MEMBER FUNCTIONS

        /// <summary>
        /// A property name ending in "Time" gives Time. When isTrans is false, Value1 and Exponent
        /// map to Pressure, Value2 and Frequency to FlowRate, and PhaseShift to Temperature; any
        /// other case falls back to the spec's ProfileQuantity.
        /// </summary>
        private SpecificationQuantity chooseUnitQty(string dispName, ISpecProfile spc, PropertyInfo pi, bool isTrans)
        {
            if(pi.Name.EndsWith("Time"))
            {
                return SpecificationQuantity.Time;
            }
            if(!isTrans)
            {
                switch(pi.Name)
                {
                    case "Value1":
                    case "Exponent":
                        return SpecificationQuantity.Pressure;
                    case "Value2":
                    case "Frequency":
                        return SpecificationQuantity.FlowRate;
                    case "PhaseShift":
                        return SpecificationQuantity.Temperature;
                }
            }
            return spc.ProfileQuantity;
        }

        private void collectChanges(IScenario scn)
        {
            // A fresh collection is built on each call, so rows from the previous scenario are
            // dropped.
            Changes = new ObservableCollection<SpecChangeSummary>();
            ScnName = scn.Name;

            foreach (ISpecProfile spc in scn.SpecProfiles)
            {
                if(spc.IsPointsProfileSpec)
                {
                    // Differing point counts count as a change on their own and skip the loop;
                    // otherwise the loop stops at the first pair of points whose X or Y differ.
                    // Example: three points each, with only the second Y differing, ends the loop
                    // after index 1 and yields one row.
                    bool needsPointChange = spc.SpecDef.Profile.Points.Count != spc.Points.Count;
                    for(int i =0; ((i< spc.Points.Count) && (needsPointChange == false)); i++)
                    {
                        needsPointChange |= Utils.AreNotEqualDbls(spc.SpecDef.Profile.Points[i].X, spc.Points[i].X);
                        needsPointChange |= Utils.AreNotEqualDbls(spc.SpecDef.Profile.Points[i].Y, spc.Points[i].Y);
                    }
                    if(needsPointChange)
                    {
                        SpecChangeSummary summary = new SpecChangeSummary()
                        {
                            SpecName = spc.NodeName,
                            SpecQty = spc.ProfileQuantity,
                            TimeFunction = spc.ProfileTimeFunction,
                            AttributeName = "",
                            MasterValue = "",
                            ScenarioValue = "Profile modified",
                            UnitName = ""
                        };
                        Changes.Add(summary);
                    }
                }
                else
                {
                    var props = dataMgr.GetPropertiesForSpec(spc.SpecDef);

                    foreach (string nm in props.Keys)
                    {
                        PropertyInfo pi = props[nm];
                        // Both values are read through the same PropertyInfo, from the master
                        // profile and from the scenario's spec, and unboxed as double, so each
                        // listed property must hold a double.
                        double mstrVal = (double)(pi.GetValue(spc.SpecDef.Profile));
                        double spcVal = (double)(pi.GetValue(spc));
                        if (Utils.AreNotEqualDbls(mstrVal, spcVal))
                        {
                            bool thisIsTrans = Utils.IsTrans(scn.ScenarioSet.ModelType);
                            var specUnitQty = chooseUnitQty(nm, spc, pi, thisIsTrans);
                            // Chooses between the absolute-quantity unit name and the normal one
                            // for the quantity picked just above.
                            var spcUnitName = spc.IsAbsQtyProp(pi, thisIsTrans) ? UnitConversionFactory.GetEquivAbsUnitShortName(specUnitQty) : UnitConversionFactory.GetSpcQtyUnitShortName(specUnitQty);
                            // Conversion happens after the comparison, so equality is judged on
                            // the SI values.
                            mstrVal = UnitConversionFactory.ConvertFromSI(specUnitQty, mstrVal);
                            spcVal = UnitConversionFactory.ConvertFromSI(specUnitQty, spcVal);
                            SpecChangeSummary summary = new SpecChangeSummary()
                            {
                                SpecName = spc.NodeName,
                                SpecQty = spc.ProfileQuantity,
                                TimeFunction = spc.ProfileTimeFunction,
                                AttributeName = nm,
                                MasterValue = Utils.DoubleAsString(mstrVal),
                                ScenarioValue = Utils.DoubleAsString(spcVal),
                                UnitName = spcUnitName
                            };
                            Changes.Add(summary);
                        }
                    }
                }
            }
        }
        #endregion MEMBER FUNCTIONS

        #region PROPERTIES
        public ObservableCollection<SpecChangeSummary> Changes { get; set; }

        public IScenario Scenario
        {
            get { return _Scenario;  }
            set
            {
                if (_Scenario == value)
                {
                    return;
                }
                // value is dereferenced, so it must not be null. collectChanges runs before
                // SetProperty, so Changes is already filled when Scenario's change notification
                // fires.
                ScnName = value.Name;
                collectChanges(value);
                SetProperty(ref _Scenario, value);
            }
        }

        public string ScnName
        {
            get { return _ScnName; }
            private set
            {
                if(_ScnName != value)
                {
                    SetProperty(ref _ScnName, value);
                }
            }
        }
        #endregion PROPERTIES
    }
}
