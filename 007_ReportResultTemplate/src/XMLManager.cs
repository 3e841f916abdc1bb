/*
 * Holds one loaded XML template in static state and answers LINQ to XML queries against it.
 * Initialise must run first: it loads Document from a file and sets schema_ns from the root's
 * xmlns attribute, and every query builds its element names from that namespace. The helpers
 * either return deferred sequences of child or descendant elements, or read single values. Many of
 * the single-value readers fall back to an empty string or null when the lookup fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Xml.XPath;

namespace ReportGeneratorTemplate
{ 
    public static class XMLManager
    {
        /// <summary>
        /// Parses DTDs with no resolver, so external resources that a DTD references are not
        /// fetched. Each call replaces Document and schema_ns for all later queries.
        /// </summary>
        public static void Initialise(string filePath)
        {           
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(filePath, settings))
            {
                // XDocument.Load reads the whole file inside the using block, so the reader is
                // closed before the namespace is read.
                Document = XDocument.Load(reader);
            }
            // A root without an xmlns attribute sets schema_ns to the empty namespace, so names
            // such as XDSET then match unqualified elements. With xmlns present, schema_ns +
            // "XDSET" matches only elements in that namespace.
            if (Document.Root.Attribute("xmlns") != null)
            {
                schema_ns = Document.Root.Attribute("xmlns").Value;                              
            }
            else
            {
                schema_ns = "";
            }
        }

        //Property
        public static XDocument Document { get; set; }

        /// <summary>
        /// Returns the root element's XML text. On failure, for example a null Document before
        /// Initialise has run, the exception message is shown in a WPF message box and "" is
        /// returned.
        /// </summary>
        public static string GetRoot()
        {
            string xmlFile = "";
           
            try
            {
                xmlFile = Document.Root.ToString();
            }
            catch (Exception ex)
            {
                  xmlFile = "";
                  System.Windows.MessageBox.Show(ex.Message,"Exception", System.Windows.MessageBoxButton.OK);
            }
            return xmlFile;
        }
        //------------------------

        //Use XPath
                
        internal static IEnumerable<XElement> SelectAllRootResources()
        {
            // Document.Elements yields only the root element, so this finds RESOURCE children only
            // when the root is an XDSET in schema_ns. The query is deferred and is read when it is
            // enumerated.
            IEnumerable<XElement> resources = from a in Document.Elements(schema_ns + "XDSET").Elements(schema_ns + "RESOURCE")
                                              select a;
            return resources;
        }

        internal static IEnumerable<string> SelectAllRootResourceNames()
        {
            // Each name is read during enumeration, so a RESOURCE without a name attribute throws
            // NullReferenceException at that point.
            IEnumerable<string> resourceNames = from b in Document.Elements(schema_ns + "XDSET").Elements(schema_ns + "RESOURCE")
                                                select
                                                b.Attribute("name").Value;
            return resourceNames;
        }

        internal static string SelectXDSETDescription()
        {
            string description;            
                        
            // Single throws InvalidOperationException unless the XDSET root has exactly one
            // DESCRIPTION child, and nothing here catches it.
            description = (from b in Document.Elements(schema_ns + "XDSET").Elements(schema_ns + "DESCRIPTION")
                           select
                           b.Value).Single<string>();                        
            return description;
        }

        internal static IEnumerable<XElement> SelectAllParamsFrom(XElement parent)
        {
            // This helper and the TABLE, TD, INFO, RESOURCE and GROUP helpers return only the
            // direct children of parent, as a deferred sequence.
            IEnumerable<XElement> parameters = from a in parent.Elements(schema_ns+"PARAM") 
                                               select a;
            return parameters;            
        }
        
        internal static IEnumerable<XElement> SelectAllTablesFrom(XElement parent)
        {
            IEnumerable<XElement> tables = from a in parent.Elements(schema_ns + "TABLE") 
                                           select a;
            return tables;
        }

        internal static IEnumerable<XElement> SelectAllTDFrom(XElement parent)
        {
            IEnumerable<XElement> tds = from a in parent.Elements(schema_ns + "TD")
                                        select a;
            return tds;
        }

        internal static IEnumerable<XElement> SelectAllInfosFrom(XElement parent)
        {
            IEnumerable<XElement> infos = from a in parent.Elements(schema_ns + "INFO")
                                          select a;
            return infos;
        }

        internal static string SelectDescriptionFrom(XElement parent)
        {
            string description = "";
            try 
            {                
                // Zero or several DESCRIPTION children make Single throw, which leaves description
                // as ""; a value that is found is returned trimmed.
                description = (from b in parent.Elements(schema_ns + "DESCRIPTION")
                               select
                               b.Value).Single<string>();
                description = description.Trim();
            }
            catch (Exception except)
            { 
            }            
            return description;
        }

        internal static IEnumerable<XElement> SelectAllResourcesFrom(XElement parent)
        {
            IEnumerable<XElement> resources = from a in parent.Elements(schema_ns + "RESOURCE")
                                              select a;
            return resources;
        }

        internal static IEnumerable<XElement> SelectAllFieldsFrom(XElement parent)
        {
            // Descendants also returns FIELD elements nested at any depth below parent, not only
            // its direct children; the TR lookup below works the same way.
            IEnumerable<XElement> fields = from a in parent.Descendants(schema_ns + "FIELD")
                                           select a;
            return fields;
        }

        internal static IEnumerable<XElement> SelectAllTRsFrom(XElement parent)
        {
            IEnumerable<XElement> trs = from a in parent.Descendants(schema_ns + "TR")
                                        select a;
            return trs;
        }

        /// <summary>
        /// Finds the one RESOURCE named Units anywhere in the document, then the one INFO inside it
        /// whose name attribute equals name, and returns that INFO's value attribute. A missing or
        /// duplicated Units resource or INFO, or a missing value attribute, yields "" instead of an
        /// exception.
        /// </summary>
        internal static string SelectUnitFromName(string name)
        {
            string unitValue = "";
            try
            {
                XElement unitsResource = (from a in Document.Descendants(schema_ns+"RESOURCE")
                                                       where (string)a.Attribute("name") == "Units"
                                                       select a).Single<XElement>();

                unitValue = (from b in unitsResource.Descendants(schema_ns + "INFO")
                             where (string)b.Attribute("name") == name
                             select b.Attribute("value").Value).Single<string>();
            }
            catch (Exception e)
            { }
            return unitValue;
        }

        /// <summary>
        /// Same lookup as SelectUnitFromName, but it returns the live value XAttribute, so setting
        /// its Value changes Document directly. Any failed lookup returns null.
        /// </summary>
        internal static XAttribute SelectUnitAttrtibuteFromName(string name)
        {
            XAttribute unitAttribute = null;
            try
            {
                XElement unitsResource = (from a in Document.Descendants(schema_ns + "RESOURCE")
                                                       where (string)a.Attribute("name") == "Units"
                                                       select a).Single<XElement>();

                unitAttribute = (from b in unitsResource.Descendants(schema_ns + "INFO")
                                 where (string)b.Attribute("name") == name
                                 select b.Attribute("value")).Single<XAttribute>();                
            }
            catch (Exception exc)
            { }
            return unitAttribute;
        }

        /// <summary>
        /// Unlike the unit lookups, this lets Single throw when no root RESOURCE, or more than one,
        /// has the given name.
        /// </summary>
        internal static XElement SelectRootResourceByName(string resourceName)
        {
            return (from a in Document.Elements(schema_ns + "XDSET").Elements(schema_ns + "RESOURCE")
                                               where (string)a.Attribute("name") == resourceName
                                               select a).Single<XElement>();
        }

        internal static void UpdateCustomerName(string name)
        {
        }

        internal static XElement GetRootElement()
        {
            return Document.Root;
        }

        /// <summary>
        /// This reader and the five below share one pattern: a missing attribute or a null element
        /// makes the access throw NullReferenceException. That exception is caught and "" is
        /// returned, so an absent attribute cannot be told apart from an empty one.
        /// </summary>
        internal static string SelectNameFromElement(XElement element)
        {
            string name = "";
            try
            {
                name = element.Attribute("name").Value;
            }
            catch (Exception e)
            { }
            return name;
        }

        internal static string SelectDatatypeFromElement(XElement element)
        {
            string datatype = "";
            try
            {
                datatype = element.Attribute("datatype").Value;
            }
            catch (Exception e)
            { }
            return datatype;
        }

        internal static string SelectPrecisionFromElement(XElement element)
        {
            string precision = "";
            try
            {
                precision = element.Attribute("precision").Value;
            }
            catch (Exception e)
            { }
            return precision;
        }

        internal static string SelectWidthFromElement(XElement element)
        {
            string width = "";
            try
            {
                width = element.Attribute("width").Value;
            }
            catch (Exception e)
            { }
            return width;
        }
        internal static string SelectValueFromElement(XElement element)
        {
            string value = "";
            try
            {
                value = element.Attribute("value").Value;
            }
            catch (Exception e)
            { }
            return value;
        }

        internal static string SelectUnitFromElement(XElement element)
        {
            string unit = "";
            try
            {
                unit = element.Attribute("unit").Value;
            }
            catch (Exception e)
            { }
            return unit;
        }

        internal static IEnumerable<XElement> SelectAllGroupsFrom(XElement parent)
        {
            IEnumerable<XElement> groups = from a in parent.Elements(schema_ns + "GROUP")
                                           select a;
            return groups;
        }

        internal static XElement SelectFromXPath(string xpath)
        {
            // Evaluates xpath with no namespace resolver and returns the first matching element,
            // or null if none matches. Unprefixed names in the expression match only elements that
            // are in no namespace.
            return Document.XPathSelectElement(xpath);
        }
        //-------------

        private static XNamespace schema_ns = @"http://www.reportschema.example/XmlSchema";
    }
}
