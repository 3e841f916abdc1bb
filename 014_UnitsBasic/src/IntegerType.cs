using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Integer based quantities.  They are dimensionless.
    /// </summary>
    public abstract class IntegerType : IQuantityType
    {
        #region Constants

        /// <summary>
        /// int.MinValue + 1, used as the no-value sentinel for integer quantities.
        /// </summary>
        public const int Unset = -2147483647;

        #endregion

        #region Delegates

        /// <summary>
        /// A function that takes a value and tests some restriction e.g. value > 0
        /// </summary>
        /// <param name="inputValue"></param>
        /// <returns>True if the value is within the restriction.</returns>
        public delegate bool IntegerRestriction(double inputValue);

        #endregion

        #region Private fields

        /// <summary>
        /// Guards the singletons dictionary, which is not safe for concurrent writes.
        /// </summary>
        private static object _PadLock = new object();

        /// <summary>
        /// Singleton instances, keyed by type.
        /// </summary>
        private static readonly Dictionary<Type, IQuantityType> singletons = new Dictionary<Type, IQuantityType>();

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns the restriction that must be met on the input value.
        /// </summary>
        /// <returns></returns>
        protected abstract IntegerRestriction restriction();

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static IQuantityType Instance(Type type)
        {
            // Lookup and creation share one lock, so two threads cannot build separate instances
            // of the same type.
            lock (_PadLock)
            {
                // Instances are cached per Type and shared, so state set on one of them, such as
                // Unit, is seen by every caller.
                if (singletons.ContainsKey(type))
                    return singletons[type];

                try
                {
                    // Only non-public instance constructors are found; a type that exposes only a
                    // public constructor fails here.
                    var constructors = type.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance);

                    // Single throws when there are no constructors or more than one, and that
                    // lands in the catch below.
                    var constructor = constructors.Single();

                    var result = (IQuantityType)constructor.Invoke(null);

                    // A type is cached only after construction succeeds, so a type that fails is
                    // tried again on every call.
                    singletons[type] = result;

                    return result;
                }
                catch
                {
                    // Every failure here, including a throwing constructor body or a type that is
                    // not IQuantityType, is reported with this one message.
                    throw new Exception(type + " has no parameterless constructor.");
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Contains a list of all the available units that can be used.
        /// </summary>
        public ObservableCollection<Unit> AvailableUnits { get; set; }

        /// <summary>
        /// Precision of the value to be displayed in the UI, when nothing is entered.
        /// </summary>
        public int GeneralPrecision { get; set; }

        /// <summary>
        /// Schematic precision of the value.
        /// </summary>
        public int SchematicPrecision { get; set; }

        /// <summary>
        /// Any error message associated with the quantity type.
        /// </summary>
        public bool InvalidityMessage { get; private set; }

        /// <summary>
        /// IS the quantity seen to be valid.
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Name of the quantity.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The unit to be used by the quantity.
        /// </summary>
        public Unit Unit { get; set; }

        #endregion 


        #region Public Fields

        #region "Restrictions"

        public static IntegerRestriction Positive = i => i > 0;

        #endregion

        #endregion
        #region IQuantityType implementations (not implemented).

        public double ConvertToUI(double? value, Unit unitToUse = null)
        {
            throw new NotImplementedException();
        }

        public double ConvertToUI(string value, Unit unitToUse = null)
        {
            throw new NotImplementedException();
        }

        public string ConvertToUIString(double? value, Unit unitToUse = null)
        {
            throw new NotImplementedException();
        }

        public double ConvertToSI(double? value, Unit unitToUse = null)
        {
            throw new NotImplementedException();
        }

        public double ConvertToSI(string value, Unit unitToUse = null)
        {
            throw new NotImplementedException();
        }

        public string ConvertToSIString(double? value, Unit unitToUse = null)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
