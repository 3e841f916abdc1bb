namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Base for every unit: SI = value × Factor + Offset. Derived constructors set the names and
    /// factor, and Offset defaults to 0.
    /// </summary>
    public class Unit
    {
        #region Constants

        protected const double Milli = 0.001;

        protected const double Centi = 0.01;

        protected const double Kilo = 1000.0;

        protected const double Mega = 1000000.0;

        protected const double Giga = 1000000000.0;

        #endregion

        #region British Unit Constants

        protected const double InchFactor = 0.0254;

        /// <summary>
        /// Built from the inch, so the foot stays exactly 12 × 0.0254 = 0.3048 m.
        /// </summary>
        protected const double FootFactor = InchFactor * 12; //0.3048

        protected const double YardFactor = 0.9144;

        protected const double PoundFactor = 0.45359237; //lb →  kg

        protected const double LongTonFactor = 1016.0469088000001; //Leta →  kg

        #endregion

        #region US Unit Constants

        #endregion

        #region British and US Unit Constants

        protected const double MinuteFactor = 60;

        /// <summary>
        /// Chained from seconds: an hour is 3600 and a day 86400.
        /// </summary>
        protected const double HourFactor = MinuteFactor * 60;

        protected const double DayFactor = HourFactor * 24;

        /// <summary>
        /// Size of one rankine degree in kelvins; per-°R units divide by it.
        /// </summary>
        protected const double RankineFactor = 5.0 / 9;

        protected const double PoundPerSquareInchFactor = 6894.7570000000005; //psi → Pa factor

        #endregion

        #region Protected Properties

        //Factors to conversions.

        //Unit offset.
        protected const double Gauge = 101325.0;

        protected const double KilogramForcePerCentimetreSquaredFactor = 98066.5;

        /// <summary>
        /// Pascals per metre of fluid. The ft, in and mm fluid factors are this value times their
        /// length in metres.
        /// </summary>
        protected const double MetreFluidFactor = 9797.000256399999;

        protected const double BritishThermalUnitFactor =
            1055.05585; //Value taken from: https://en.wikipedia.org/wiki/British_thermal_unit

        protected const double CalorieFactor = 4.2;

        protected const double PoundForceFactor =
            4.4482216152605; //Value taken from https://en.wikipedia.org/wiki/Pound-force

        protected const double UKGallonFactor = 0.004546090000000001;

        protected const double USGallonFactor = 0.003785411784;

        #endregion

        /// <summary>
        /// Protected, so only derived units or reflection can create instances.
        /// </summary>
        protected Unit()
        {
        }

        #region Properties

        /// <summary>
        /// Full name of the unit.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Short name of the unit.
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Factor that must be applied to the value to convert it to the reference system (normally SI).
        /// </summary>
        public double Factor { get; set; }

        /// <summary>
        /// Offset that must be applied to convert the value to reference system (normally SI).
        /// </summary>
        public double Offset { get; set; }

        #endregion

        #region Public Methods

        #endregion    
    }
}
