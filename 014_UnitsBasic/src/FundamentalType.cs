using System;
using System.Collections.ObjectModel;
using System.Globalization;
namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Fundamental quantities have only a single value and a single unit.  Therefore, a double can have its units reduced to a single unit.
    /// </summary>
    public abstract class FundamentalType : IQuantityType
    {
        #region Constants

        /// <summary>
        /// No-value sentinel: the most negative double. Null inputs, failed parses and failed
        /// restrictions all come back as this value.
        /// </summary>
        public const double Unset = -1.7976931348623157E+308;

        #endregion

        #region Delegates

        /// <summary>
        /// A function that takes a value and tests some restriction e.g. value > 0
        /// </summary>
        /// <param name="inputValue"></param>
        /// <returns>True if the value is within the restriction.</returns>
        public delegate bool DoubleRestriction(double inputValue);

        #endregion

        #region Private Methods

        /// <summary>
        /// Convert
        /// </summary>
        /// <returns></returns>
        private double convertValue(double? inputValue, bool toSI, Unit unitToUse = null)
        {
            // Null is treated as Unset, so a missing value passes through unchanged instead of
            // throwing.
            double value = inputValue ?? Unset;

            // Unset is returned before any unit or restriction is touched. At this magnitude the
            // 1E-06 tolerance amounts to exact equality.
            if (Math.Abs(value - Unset) < 1E-06)
                return value;

            // If unitToUse and Unit are both null, reading Factor below throws
            // NullReferenceException.
            Unit unit = unitToUse ?? Unit;

            double returnValue;

            if (toSI)
            {
                // UI to SI is value × Factor + Offset, e.g. 2 bar G → 2 × 100000 + 101325 =
                // 301325.
                returnValue = unit.Factor * value + unit.Offset;

                // The restriction is judged on the SI result, so gauge and scaled inputs are
                // tested after conversion.
                if (!restriction().Invoke(returnValue))
                    returnValue = Unset;
            }
            else
            {
                // This check runs before converting, so in both directions a restriction always
                // sees an SI value.
                if (!restriction().Invoke(value))
                    return Unset;
                // Inverse of the SI formula: (301325 − 101325) / 100000 = 2 bar G. A zero Factor
                // gives infinity or NaN rather than an exception.
                returnValue = (value - unit.Offset) / unit.Factor;
            }

            return returnValue;
        }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="inVal"></param>
        /// <param name="toSI"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        private double internalConvert(string inVal, bool toSI, Unit unitToUse = null)
        {
            double inputValue = 0;

            // Parsing uses the current culture. Null, empty or unparsable text returns Unset
            // without reaching any restriction.
            if (!double.TryParse(inVal, out inputValue)) return Unset;

            return convertValue(inputValue, toSI, unitToUse);
        }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="inVal"></param>
        /// <param name="toSI"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        private string internalConvert(double? inVal, bool toSI, Unit unitToUse = null)
        {
            double val = convertValue(inVal, toSI, unitToUse);

            // Unset prints as the literal text "Unset"; other values show up to 12 significant
            // digits in the current culture.
            return Math.Abs(val - Unset) < 1E-06 ? "Unset" : val.ToString("G12", CultureInfo.CurrentCulture);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns a value which must be met otherwise the value is invalid (unset)
        /// </summary>
        /// <returns></returns>
        protected abstract DoubleRestriction restriction();

        #endregion

        #region Properties

        /// <summary>
        /// Contains a list of all the available units that can be used.
        /// </summary>
        public virtual ObservableCollection<Unit> AvailableUnits { get; set; }

        /// <summary>
        /// Precision of the value to be displayed in the UI, when nothing is entered.
        /// </summary>
        public int GeneralPrecision { get; set; } = 4;

        /// <summary>
        /// Schematic precision of the value.
        /// </summary>
        public int SchematicPrecision { get; set; } = 4;

        /// <summary>
        ///  Any error message associated with the quantity type.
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
        public virtual Unit Unit { get; set; }

        #endregion


        #region Public Fields

        #region "Restrictions"

        public static DoubleRestriction Unrestricted = d => true;

        public static DoubleRestriction Positive = d => d > 0;

        public static DoubleRestriction ZeroOrPositive = d => d >= 0;

        public static DoubleRestriction Negative = d => d < 0;

        /// <summary>
        /// Same test as ZeroOrPositive, and like all restrictions it is applied to SI values.
        /// </summary>
        public static DoubleRestriction AboveAbsolute = d => d >= 0;

        /// <summary>
        /// Both bounds are inclusive, so 0 and 100 pass.
        /// </summary>
        public static DoubleRestriction Percentage = d => d >= 0 && d <= 100;

        public static DoubleRestriction Fraction = d => d >= 0 && d <= 1;

        public static DoubleRestriction PositiveFraction = d => d > 0 && d <= 1;

        public static DoubleRestriction AboveTen = d => d >= 10;

        /// <summary>
        /// The OrUnset forms also accept the sentinel itself; their plain counterparts reject it.
        /// </summary>
        public static DoubleRestriction ZeroOrPositiveOrUnset = d => d >= 0 || d == Unset;

        public static DoubleRestriction PositiveOrUnset = d => d > 0 || d == Unset;

        public static DoubleRestriction NonZero = d => d != 0 || d == Unset;

        public static DoubleRestriction OneOrAbove = d => d >= 1;

        #endregion

        #endregion

        #region Public Methods

        public static bool IsUnset(double val)
        {
            return Math.Abs(val - Unset) < 1E+21;
        }

        #region Conversion methods

        /// <summary>
        /// Converts the input value from the system SI unit to the UI unit.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        public double ConvertToUI(double? value, Unit unitToUse = null)
        {
            return convertValue(value, false, unitToUse);
        }

        /// <summary>
        /// Converts the input value from the system SI unit to the UI unit.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        public double ConvertToUI(string value, Unit unitToUse = null)
        {
            return internalConvert(value, false, unitToUse);
        }

        /// <summary>
        /// Converts the input value from the system SI unit to the UI unit.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        public string ConvertToUIString(double? value, Unit unitToUse = null)
        {
            return internalConvert(value, false, unitToUse);
        }

        /// <summary>
        /// Converts the input value to the system SI unit.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        public double ConvertToSI(double? value, Unit unitToUse = null)
        {
            return convertValue(value, true, unitToUse);
        }

        /// <summary>
        /// Converts the input value to the system SI unit.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        public double ConvertToSI(string value, Unit unitToUse = null)
        {
            return internalConvert(value, true, unitToUse);
        }

        /// <summary>
        /// Converts the input value to the system SI unit.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitToUse"></param>
        /// <returns></returns>
        public string ConvertToSIString(double? value, Unit unitToUse = null)
        {
            return internalConvert(value, true, unitToUse);
        }

        #endregion

        #endregion
    }
}
