/*
 * Reads display text for enum values from attributes on their fields, and falls back to the
 * value's own name when no attribute is present.
 */
using ScenarioManager.Infrastructure.Attributes;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace ScenarioManager.Infrastructure.Utils
{
	internal static class EnumExtensions
	{
		public static string GetDescription(this Enum value)
		{
			if (!value.GetType().IsEnum)
				throw new ArgumentException("Extension method is only valid for an enum type");

			// Only the first DescriptionAttribute declared on the field counts; inherited
			// attributes are not searched.
			var da = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
			return da?.Description ?? value.ToString();
		}

		/// <summary>
		/// A null value yields an empty string, and a null getDesc is treated as false, so the
		/// title is returned.
		/// </summary>
		public static string GetNorrelixDescriptionOrTitle(this Enum value, bool? getDesc = true)
		{
			if (value == null)
				return "";

			if (!value.GetType().IsEnum)
				throw new ArgumentException("Extension method is only valid for an enum type");

			if (!getDesc.HasValue)
				getDesc = false;

			var fieldInfo = value.GetType().GetField(value.ToString());
			var attribArray = fieldInfo.GetCustomAttributes(typeof(NorrelixDescriptionTitleAttribute), false);

			// The custom description/title attribute takes precedence over DescriptionAttribute,
			// whichever of its two texts is requested.
			if (attribArray.FirstOrDefault() is NorrelixDescriptionTitleAttribute attrib)
				return getDesc.Value ? attrib.Description : attrib.Title;

			// if no custom attribute defined the look for Description attribute
			var da = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
			return da?.Description ?? value.ToString();
		}
	}
}
