using System;
using System.Globalization;
using StringResources;

namespace StringResourcesExample
{
    // Prints the UI texts of a few keys from the string table, and what an unknown key gives.
    internal static class Program
    {
        private static void Main(string[] args)
        {
            WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = CultureInfo.CurrentCulture;
            string[] keys = args.Length > 0 ? args : new[] { "Axis_Left", "Axis_Bottom", "Results_File_Too_Big", "Share_Y_TT", "Pump_Curve", "No_Such_Key" };
            foreach (string key in keys)
                Console.WriteLine(key + ": " + key.gls());
        }
    }
}
