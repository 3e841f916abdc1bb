/*
 * Holds the serialization name given to a unit class and reads it back from a type.
 */
using System;
using System.Linq;

namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// Attribute for specifying the name used for serialization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class XmlNameAttribute : Attribute
    {
        public XmlNameAttribute(string xmlName)
        {
            XmlName = xmlName;
        }

        public string XmlName { get; }

        public static string GetXmlName(Type xmlAttrNameCarrier)
        {
            // Matches only the exact XmlNameAttribute type, also searching inherited attributes,
            // and returns an empty string when none is found, as for Day.
            return (((from a in xmlAttrNameCarrier.GetCustomAttributes(true) where a.GetType() == typeof(XmlNameAttribute) select a).FirstOrDefault() as XmlNameAttribute)?.XmlName) ?? "";
        }
    }
}
