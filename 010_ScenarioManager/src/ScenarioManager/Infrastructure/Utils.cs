/*
 * Static helpers used across the app: launching the report viewer for a scenario, reading string
 * resources, comparing doubles with a tolerance and the unset sentinel, classifying modules as
 * transient or steady-state, and reading or writing typed XElement attributes with defaults for
 * missing or unparsable text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using ScenarioManager.Infrastructure.Interfaces;

namespace ScenarioManager.Infrastructure.Utils
{
	public static class Utils
	{
		public static void ShowPnvReportFile(IScenario scn, bool minMax = false)
		{
			var browserFullPath = Globals.OutReportExecutable;
			if (!File.Exists(browserFullPath))
			{
				MessageBox.Show($"Output report browser could not be found at '{browserFullPath}'");
				return;
			}

			// Prefers the file at ScenarioOutPath; only steady-state models fall back to
			// ScenarioDavPath, and only when that file exists.
			var outRptPath = File.Exists(scn.ScenarioOutPath) ? scn.ScenarioOutPath : (scn.ScenarioSet.IsSteadyStateModel && File.Exists(scn.ScenarioDavPath) ? scn.ScenarioDavPath : null);
			if (outRptPath == null)
			{
				var dav = (scn.ScenarioSet.IsSteadyStateModel ? $"nor '{scn.ScenarioDavPath}'" : "");
				MessageBox.Show($"Report file could not be found at '{scn.ScenarioOutPath}'{dav}.");
				return;
			}
			var minMaxFlag = minMax ? "-mm " : "";
			// Passes -t with the quoted report path, preceded by -mm when minMax is set; the
			// process is started and not waited on.
			var psi = new ProcessStartInfo(browserFullPath) { Arguments = $" {minMaxFlag}-t \"{outRptPath}\"", UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = false };
			var proc = new Process { StartInfo = psi };
			proc.Start();
		}

		public static string LoadFileContentsResource(string resourceName, Assembly assembly = null)
		{
			// With no assembly, reads this application's resources; a missing key gives an empty
			// string.
			if (assembly == null)
				return ScenarioManager.Properties.Resources.ResourceManager.GetString(resourceName) ?? string.Empty;
			// For another assembly the base name comes from the namespace of its first type, so
			// namespace Foo gives Foo.Properties.Resources.
			var ns = assembly?.GetTypes().FirstOrDefault()?.Namespace ?? "";
			var rm = new ResourceManager($"{ns}.Properties.Resources", assembly);
			return rm.GetString(resourceName) ?? "";
		}

		public static string GetSafeFilePath(this string filename)
		{
			// Each invalid file-name character becomes an underscore: "a:b?c" gives "a_b_c" and
			// "a<>b" gives "a__b".
			return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
		}

		public static bool TryDeleteFolderAndContents(string folderFullPath, out string errMsg)
		{
			errMsg = string.Empty;
			try
			{
				// Deletes recursively; a failure is returned as false with its message instead of
				// being thrown.
				Directory.Delete(folderFullPath, true);
			}
			catch (Exception e)
			{
				errMsg = e.Message;
				return false;
			}
			return true;
		}

		public static bool AreEqualDbls(double v1, double v2)
		{
			// Uses a strict absolute tolerance of 1e-8, so 1.0 and 1.0 + 1e-9 compare equal while
			// 1.0 and 1.1 do not.
			return Math.Abs(v1 - v2) < Globals.DefaultDoubleCompTolerance;
		}
		public static bool AreNotEqualDbls(double v1, double v2)
		{
			return !AreEqualDbls(v1, v2);
		}
		public static bool IsUnset(double v)
		{
			// Negative infinity also counts as unset, in addition to values within tolerance of
			// double.MinValue.
			return AreEqualDbls(v, Globals.UnsetValue) || double.IsNegativeInfinity(v);
		}
		public static string DoubleAsString(double v)
		{
			return IsUnset(v) ? "Unset" : v.ToString(CultureInfo.InvariantCulture);
		}

		public static bool IsTrans(PipenetModule pm)
		{
			return pm == PipenetModule.TransientSpray || pm == PipenetModule.TransientStandard ||
				   pm == PipenetModule.TransientSprayV2 || pm == PipenetModule.TransientStandardV2;
		}

		public static bool IsSteadyState(PipenetModule pm)
		{
			return !IsTrans(pm);
		}

		public static void SetEleAttributeSafe(this XElement baseEle, string xpath, string attrName, string attrValue, string attrName1 = null, string attrValue1 = null)
		{
			// When the XPath selects nothing, nothing changes; when it selects several elements,
			// only the first is changed.
			var tgtEle = baseEle.XPathSelectElement(xpath);
			if (tgtEle == null)
				return;
			tgtEle.SetAttributeValue(attrName, attrValue);
			if (attrName1 != null)
				tgtEle.SetAttributeValue(attrName1, attrValue1);
		}

		public static bool IsValidDoubleString(string text)
		{
			// Parses with the current culture, unlike DblFromXEleAttr, which uses the invariant
			// culture.
			return double.TryParse( text,out _);
		}
		// not unit friendly!
		public static double DblFromXEleAttr(this XElement ele, string attrName, double deflt = 0)
		{
			string sv = ele.Attribute(attrName)?.Value.ToString(CultureInfo.InvariantCulture);
			if (sv == null)
				return deflt;
			// A missing attribute gives deflt, but the text "Unset" or unparsable text gives
			// Globals.UnsetValue; "1.5" gives 1.5 whatever the current culture.
			return !string.Equals(sv, Utils.DoubleAsString(Globals.UnsetValue)) && double.TryParse(sv, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : Globals.UnsetValue;
		}
		// not unit friendly!
		public static string StringFromXEleAttr(this XElement ele, string attrName, string deflt = "")
		{
			return ele.Attribute(attrName)?.Value ?? deflt;
		}
		public static bool BoolFromXEleAttr(XElement ele, string attrName, bool deflt = false)
		{
			var s = ele.Attribute(attrName)?.Value;
			return bool.TryParse(s, out var v) ? v : deflt;
		}

		public static int IntFromXEleAttr(XElement ele, string attrName, int deflt = 0)
		{
			// A missing attribute turns deflt into text and parses it back, so the result is
			// deflt; present text is trimmed before parsing.
			var s = ele.Attribute(attrName)?.Value.Trim().ToLowerInvariant() ?? deflt.ToString();
			return int.TryParse(s, out var nt) ? nt : deflt;
		}

		private static readonly List<string> trueValues = new List<string> { "true", "1", "yes", "on" };
		public static bool BoolLiberalFromXEleAttr(this XElement ele, string attrName, bool deflt = false)
		{
			var s = ele.Attribute(attrName)?.Value;
			// Once the attribute exists, deflt is ignored: "Yes" or " 1 " give true, and any other
			// text, such as "false" or "2", gives false.
			return s == null ? deflt : trueValues.Contains(s.Trim().ToLowerInvariant());
		}
		public static InvertableBool InvertableBoolFromXEleAttr(XElement ele, string attrName, bool deflt = false)
		{
			var v = BoolFromXEleAttr(ele, attrName, deflt);
			return new InvertableBool(v);
		}

		public static T EnumValFromXEleAttr<T>(XElement ele, string attrName, T deflt) where T : struct, IConvertible
		{
			if (!typeof(T).IsEnum)
				return deflt;

			var s = StringFromXEleAttr(ele, attrName, "");
			// Returns deflt for a non-enum T, for "Unset" and for text that Enum.TryParse rejects;
			// the match is case-sensitive.
			return s != null && !(s == "Unset") && Enum.TryParse(s, out T v) ? v : deflt;

		}
	}
}
