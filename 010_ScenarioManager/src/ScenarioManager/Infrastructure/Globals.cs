/*
 * Holds app-wide constants: region names, resource keys, command-line option letters, the
 * comparison tolerance and the unset sentinel. Once per process, the static constructor resolves
 * the common and per-user data folders and the path of the external executable that runs
 * scenarios. The viewer paths are derived from that executable path, so they become empty strings
 * when it was not found. InvertableBool wraps a bool with a negated view.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Text.RegularExpressions;

namespace ScenarioManager.Infrastructure.Utils
{
	public static class Globals
	{
		public const string ScenSetDefRegion = "ScenSetDefRegion";
		public const string RibbonRegion = "RibbonRegion";
		public const string ScenDataGridRegion = "ScenDataGridRegion";
		public static readonly string ScnMgrApplicationDataCommon;
		public static readonly string ScnMgrApplicationDataUser;
		public const string TransientSelector = "Transient";
		public const string SuggestedModelKey = "SuggestedModelKey";
		public const string IoCKey = "IoCKey";
		public const string LogFileKey = "LogFileKey";
		public const string LogFileOpt = "l";
		public const string SuggestedModelOpt = "m";

		public const double DefaultDoubleCompTolerance = 1e-8;
		/// <summary>
		/// Sentinel for an unset number; Utils.IsUnset and DblFromXEleAttr compare against it.
		/// </summary>
		public const double UnsetValue = double.MinValue;

		public static string PipenetExecutable { get; set; }

		static Globals()
		{
			ScnMgrApplicationDataCommon = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine("Contoso Software", "Scenario Manager"));
			ScnMgrApplicationDataUser = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("Contoso Software", "Scenario Manager"));
			var scenDir = AppDomain.CurrentDomain.BaseDirectory;
			if (scenDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				scenDir = scenDir.Substring(0, scenDir.Length - 1);
			var cdir = Path.GetDirectoryName(scenDir);
			PipenetExecutable = Path.GetFullPath(Path.Combine(cdir, "Exec", "uic.exe"));
			if (!File.Exists(PipenetExecutable))
			{
				MessageBox.Show(String.Format("Unable to find PIPENET® Vision at \"{0}\".\n", PipenetExecutable) + "It will not be possible to run any scenarios.", "PIPENET® not found.", MessageBoxButton.OK, MessageBoxImage.Warning);
				// Null marks the executable as unavailable; the warning appears the first time
				// Globals is used.
				PipenetExecutable = null;
			}
		}

		public static string GraphViewerExecutable => Regex.Replace(PipenetExecutable ?? "", @"Exec\\uic.exe", @"Viewers\NewGraphViewer.exe", RegexOptions.IgnoreCase);
		public static string OutReportExecutable => Regex.Replace(PipenetExecutable ?? "", @"Exec\\uic.exe", @"Viewers\Print.exe", RegexOptions.IgnoreCase);
	}

	/// <summary>
	/// Just a bool value with extra Inverse property.
	/// </summary>
	public class InvertableBool
	{
		public bool Value { get; set; }
		public bool Inverse
		{
			get { return !Value; }
			set { Value = !value; }
		}
		public InvertableBool(bool b)
		{
			Value = b;
		}

		public static implicit operator InvertableBool(bool b)
		{
			return new InvertableBool(b);
		}
		public static implicit operator bool(InvertableBool b)
		{
			return b.Value;
		}

	}
}
