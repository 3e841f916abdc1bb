/*
 * Holds one row of a scenario change summary: the specification's name, quantity and time
 * function, the changed attribute, master and scenario values as display strings, and their unit
 * name. Every setter stores the value and raises PropertyChanged only when it differs from the
 * current one, so a grid bound to a row updates field by field.
 */
using ScenarioManager.Annotations;
using ScenarioManager.Infrastructure.Interfaces;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ScenarioManager.ViewModels
{
    public class SpecChangeSummary : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, e.g. "UnitName" from
        /// the UnitName setter, so the setters pass no argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void onPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged

        #region FIELDS
        private string _SpecName = "";
        /// <summary>
        /// Unknown until set; rows built by ScnChangeSummaryViewModel copy the spec's
        /// ProfileQuantity here.
        /// </summary>
        private SpecificationQuantity _SpecQty = SpecificationQuantity.Unknown;
        private SpecProfileTimeFunction _TimeFunction;
        private string _AttributeName = "";
        /// <summary>
        /// Values are stored already formatted; for a changed point profile MasterValue stays empty
        /// and ScenarioValue reads "Profile modified".
        /// </summary>
        private string _MasterValue = "";
        private string _ScenarioValue = "";
        private string _UnitName = "";
        #endregion FIELDS

        #region PROPERTIES
        public string SpecName
        {
            get { return _SpecName; }
            set
            {
                if (_SpecName != value)
                {
                    _SpecName = value;
                    onPropertyChanged();
                }
            }
        }

        public SpecificationQuantity SpecQty
        {
            get { return _SpecQty; }
            set
            {
                if (_SpecQty != value)
                {
                    _SpecQty = value;
                    onPropertyChanged();
                }
            }
        }

        public SpecProfileTimeFunction TimeFunction
        {
            get { return _TimeFunction; }
            set
            {
                if( _TimeFunction != value)
                {
                    _TimeFunction = value;
                    onPropertyChanged();
                }
            }
        }

        public string AttributeName
        {
            get { return _AttributeName; }
            set
            {
                if (_AttributeName != value)
                {
                    _AttributeName = value;
                    onPropertyChanged();
                }
            }
        }

        public string MasterValue
        {
            get { return _MasterValue; }
            set
            {
                if (_MasterValue != value)
                {
                    _MasterValue = value;
                    onPropertyChanged();
                }
            }
        }

        public string ScenarioValue
        {
            get { return _ScenarioValue; }
            set
            {
                if (_ScenarioValue != value)
                {
                    _ScenarioValue = value;
                    onPropertyChanged();
                }
            }
        }

        public string UnitName
        {
            get { return _UnitName; }
            set
            {
                if (_UnitName != value)
                {
                    _UnitName = value;
                    onPropertyChanged();
                }
            }
        }
        #endregion PROPERTIES
    }
}
