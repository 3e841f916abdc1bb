/*
 * Converts specification quantities between SI and the units chosen by the active scenario set.
 * The static constructor indexes every concrete Unit subclass in the unit library by its XML name
 * and maps gauge pressure units to their absolute counterparts. SetupActiveUnitScheme then selects
 * one unit per quantity, and the lookup and conversion methods read that selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ScenarioManager.Infrastructure.Interfaces;
using NormeMex.Utility.UnitsBasic;

namespace ScenarioManager.Infrastructure.Utils
{
	public class UnitConversionFactory
	{
		/// <summary>
		/// Every concrete unit keyed by its XML name, filled once in the static constructor.
		/// </summary>
		private static readonly Dictionary<string, Unit> unitLookup;
		/// <summary>
		/// The active unit for each quantity; SetupActiveUnitScheme empties and refills it.
		/// </summary>
		private static readonly Dictionary<SpecificationQuantity, Unit> sqLookup;
		private static readonly Dictionary<Unit, Unit> pressureGauge2AbsMap;

		static UnitConversionFactory()
		{
			unitLookup = new Dictionary<string, Unit>();
			sqLookup = new Dictionary<SpecificationQuantity, Unit>();
			pressureGauge2AbsMap = new Dictionary<Unit, Unit>();

			var list = from t in Assembly.GetAssembly(typeof(Unit)).GetTypes()
					   where t.IsClass && (!t.IsAbstract) && (t.IsSubclassOf(typeof(Unit)))
					   select t;

			foreach (var t in list.Select(t => t))
			{
				unitLookup[XmlNameAttribute.GetXmlName(t)] = UnitFactory.GetUnit(t);
			}
			// create mapping of Gauge units to Abs units.
			pressureGauge2AbsMap[UnitFactory.GetUnit(typeof(PascalGauge))] = UnitFactory.GetUnit(typeof(PascalAbs));
			pressureGauge2AbsMap[UnitFactory.GetUnit(typeof(KilopascalGauge))] = UnitFactory.GetUnit(typeof(KilopascalAbs));
			pressureGauge2AbsMap[UnitFactory.GetUnit(typeof(MegapascalGauge))] = UnitFactory.GetUnit(typeof(MegapascalAbs));
			pressureGauge2AbsMap[UnitFactory.GetUnit(typeof(BarGauge))] = UnitFactory.GetUnit(typeof(BarAbs));
			pressureGauge2AbsMap[UnitFactory.GetUnit(typeof(PoundPerSquareInchGauge))] = UnitFactory.GetUnit(typeof(PoundPerSquareInchAbs));
			pressureGauge2AbsMap[UnitFactory.GetUnit(typeof(KilogramForcePerCentimetreSquaredGauge))] = UnitFactory.GetUnit(typeof(KilogramForcePerCentimetreSquaredAbs));
		}

		public static string GetEquivAbsUnitShortName(SpecificationQuantity gaugeQty)
		{
			// Information has no unit; any other quantity missing from the active scheme makes the
			// dictionary lookup throw.
			if (gaugeQty == SpecificationQuantity.Information)
				return "";
			var gugeUnit = sqLookup[gaugeQty];
			return (pressureGauge2AbsMap.ContainsKey(gugeUnit) ? pressureGauge2AbsMap[gugeUnit] : gugeUnit).ShortName;
		}

		public static string GetSpcQtyUnitShortName(SpecificationQuantity sq)
		{
			return sqLookup.ContainsKey(sq) ? sqLookup[sq].ShortName : "";
		}

		public static void SetConversionUnit(SpecificationQuantity sq, string unitXmlName)
		{
			// The first unit set for a quantity stays until the scheme is cleared; an unknown XML
			// name throws KeyNotFoundException.
			if (!sqLookup.ContainsKey(sq))
				sqLookup[sq] = unitLookup[unitXmlName];
		}

		public static double ConvertToSI(SpecificationQuantity sq, double value)
		{
			// Quantities with no active unit pass through unchanged; PressureDrop is exempt
			// because it uses the Pressure unit.
			if (sq != SpecificationQuantity.PressureDrop && !sqLookup.ContainsKey(sq))
				return value;
			var unit = findUnit(sq);
			// With Factor 1000 and Offset 0, a value of 2.5 becomes 2500; ConvertFromSI applies
			// the inverse, (value - Offset) / Factor.
			if (unit != null)
				return (value * unit.Factor + unit.Offset);
			else
				return value;
		}
		public static double ConvertFromSI(SpecificationQuantity sq, double value)
		{
			if (sq != SpecificationQuantity.PressureDrop && !sqLookup.ContainsKey(sq))
				return value;
			var unit = findUnit(sq);
			if (unit != null)
				return (value - unit.Offset) / unit.Factor;
			else
				return value;
		}

		private static Unit findUnit(SpecificationQuantity sq)
		{
			Unit unit = null;
			// PressureDrop uses the absolute counterpart of the active pressure unit; this lookup
			// throws if no pressure unit is set.
			if (sq == SpecificationQuantity.PressureDrop)
			{
				// get the pressure gauge unit
				var gugeUnit = sqLookup[SpecificationQuantity.Pressure];
				// convert to abs when available
				unit = pressureGauge2AbsMap.ContainsKey(gugeUnit) ? pressureGauge2AbsMap[gugeUnit] : gugeUnit;
			}
			else
				unit = sqLookup[sq];
			return unit;
		}

		public static void SetupActiveUnitScheme(IScenarioSet scnSet)
		{
			// Clearing first lets the new set's units take effect, because SetConversionUnit never
			// overwrites an existing entry.
			ClearUnitScheme();
			foreach (var x in scnSet.UnitXmlForSpcQty)
			{
				SetConversionUnit(x.Key, x.Value);
			}
		}
		public static void ClearUnitScheme()
		{
			sqLookup.Clear();
		}
	}
}
