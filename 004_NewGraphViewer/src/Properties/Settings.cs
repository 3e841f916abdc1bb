/*
 * Holds the user's graph display choices as user-scoped application settings. Each property reads
 * and writes a typed value through the base class indexer, keyed by the property's own name. Until
 * a value is stored, the property falls back to the string in its DefaultSettingValue attribute,
 * converted to the property's type. All access goes through the single Default instance, and
 * changes persist only when Save is called on it.
 */
using System.Configuration;

namespace NewGraphViewer.Properties
{
    /// <summary>
    /// The user's graph defaults: axis, annotation and legend fonts, line thicknesses and grid choices.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialised. The cast is needed because Synchronized returns the base type.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Sharing this one instance means a value set in one place is seen everywhere else.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The indexer key must match the property name exactly. A mismatch throws
        /// SettingsPropertyNotFoundException at the first access, not at compile time.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("14")]
        public double XAxisFontSize
        {
            get { return (double)this["XAxisFontSize"]; }
            set { this["XAxisFontSize"] = value; }
        }

        /// <summary>
        /// Default strings are converted to the property's type, so "12" becomes the double 12.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("12")]
        public double XAxisLabelFontSize
        {
            get { return (double)this["XAxisLabelFontSize"]; }
            set { this["XAxisLabelFontSize"] = value; }
        }

        /// <summary>
        /// Font family, weight and style are kept as plain strings, and nothing here checks that
        /// they name a real font, weight or style.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Segoe UI")]
        public string XAxisFontFamily
        {
            get { return (string)this["XAxisFontFamily"]; }
            set { this["XAxisFontFamily"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public string XAxisFontWeight
        {
            get { return (string)this["XAxisFontWeight"]; }
            set { this["XAxisFontWeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public string XAxisFontStyle
        {
            get { return (string)this["XAxisFontStyle"]; }
            set { this["XAxisFontStyle"] = value; }
        }

        /// <summary>
        /// The Y axis settings mirror the X axis ones one for one, with the same defaults.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("14")]
        public double YAxisFontSize
        {
            get { return (double)this["YAxisFontSize"]; }
            set { this["YAxisFontSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("12")]
        public double YAxisLabelFontSize
        {
            get { return (double)this["YAxisLabelFontSize"]; }
            set { this["YAxisLabelFontSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Segoe UI")]
        public string YAxisFontFamily
        {
            get { return (string)this["YAxisFontFamily"]; }
            set { this["YAxisFontFamily"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public string YAxisFontWeight
        {
            get { return (string)this["YAxisFontWeight"]; }
            set { this["YAxisFontWeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public string YAxisFontStyle
        {
            get { return (string)this["YAxisFontStyle"]; }
            set { this["YAxisFontStyle"] = value; }
        }

        /// <summary>
        /// Annotation text has its own size, family, weight and style, with the same defaults as
        /// the axis labels.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("12")]
        public double AnnotationFontSize
        {
            get { return (double)this["AnnotationFontSize"]; }
            set { this["AnnotationFontSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Segoe UI")]
        public string AnnotationFontFamily
        {
            get { return (string)this["AnnotationFontFamily"]; }
            set { this["AnnotationFontFamily"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public string AnnotationFontWeight
        {
            get { return (string)this["AnnotationFontWeight"]; }
            set { this["AnnotationFontWeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public string AnnotationFontStyle
        {
            get { return (string)this["AnnotationFontStyle"]; }
            set { this["AnnotationFontStyle"] = value; }
        }

        /// <summary>
        /// Nothing here limits the thickness, so zero or negative values can be stored.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double CurveLineThickness
        {
            get { return (double)this["CurveLineThickness"]; }
            set { this["CurveLineThickness"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("12")]
        public double LegendFontSize
        {
            get { return (double)this["LegendFontSize"]; }
            set { this["LegendFontSize"] = value; }
        }

        /// <summary>
        /// The strings "True" and "False" in the default attributes are converted into bool values.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowLegend
        {
            get { return (bool)this["ShowLegend"]; }
            set { this["ShowLegend"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowZoomBars
        {
            get { return (bool)this["ShowZoomBars"]; }
            set { this["ShowZoomBars"] = value; }
        }

        /// <summary>
        /// ShareYAxes and ColourMatchYGrid default to off, unlike the other switches here, which
        /// default to on.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShareYAxes
        {
            get { return (bool)this["ShareYAxes"]; }
            set { this["ShareYAxes"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ColourMatchYGrid
        {
            get { return (bool)this["ColourMatchYGrid"]; }
            set { this["ColourMatchYGrid"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowXGrid
        {
            get { return (bool)this["ShowXGrid"]; }
            set { this["ShowXGrid"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowYGrid
        {
            get { return (bool)this["ShowYGrid"]; }
            set { this["ShowYGrid"] = value; }
        }

        /// <summary>
        /// Grid line thickness is kept separately for the X and Y grids, and both default to 1.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double XGridLineThickness
        {
            get { return (double)this["XGridLineThickness"]; }
            set { this["XGridLineThickness"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double YGridLineThickness
        {
            get { return (double)this["YGridLineThickness"]; }
            set { this["YGridLineThickness"] = value; }
        }
    }
}
