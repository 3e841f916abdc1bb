/*
 * Loads one XML file from the temp directory and exposes its parsed contents through getter-only
 * properties. The Instance getter creates the single object lazily. The private constructor loads
 * the document and runs ParseData, and any exception shows an error box and ends the process.
 * ParseData reads the first Vessel element's type and child dimensions, then the Flow-Density unit
 * and formatting. It then reads the Nozzle-List spray angle and flow, hands them to
 * Nozzle.SetNozzleInfo, and builds one Nozzle per child node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Globalization;

namespace SprayDiagram
{
    class XMLFile
    {
        String filename;
        XmlDocument doc;

        string unit;
        private double toUnitFactor;
        int decimalPlaces;
        string decimalFormat;

        VesselTypeEnum.Type vesselType;
        double[] vesselDimensions;

        public string Unit
        {
            get { return unit; }
        }

        public double ToUnitFactor
        {
            get { return toUnitFactor; }
        }

        public int DecimalPlaces
        {
            get { return decimalPlaces; }
        }

        public string DecimalFormat
        {
            get { return decimalFormat; }
        }

        public VesselTypeEnum.Type VesselType
        {
            get { return vesselType; }
        }

        public double[] VesselDimensions
        {
            get { return vesselDimensions; }
        }

        List<Nozzle> nozzleList;

        public List<Nozzle> NozzleList
        {
            get { return nozzleList; }
        }

        private void ParseData()
        {
            // Only the first Vessel element is read. Every child node needs an SI-Value attribute,
            // and the array length equals the child count.
            XmlNode vesselNode = doc.GetElementsByTagName("Vessel")[0];
            
            string vesselTypeStr = vesselNode.Attributes.GetNamedItem("Type").InnerText;
            XmlNodeList dims = vesselNode.ChildNodes;
            vesselDimensions = new double[dims.Count];
            int i = 0;
            foreach (XmlNode dim in dims)
            {
                // Invariant culture makes a dot the decimal separator whatever the machine locale.
                vesselDimensions[i] = Double.Parse(dim.Attributes.GetNamedItem("SI-Value").InnerText, CultureInfo.InvariantCulture);
                i = i+1;
            }

            XmlAttributeCollection unitAttrs = doc.GetElementsByTagName("Flow-Density")[0].Attributes;
            unit = unitAttrs.GetNamedItem("Unit").InnerText;
            toUnitFactor = Double.Parse(unitAttrs.GetNamedItem("Factor").InnerText, CultureInfo.InvariantCulture);
            decimalPlaces = int.Parse(unitAttrs.GetNamedItem("Decimal-Places").InnerText, CultureInfo.InvariantCulture);
            // For example, Decimal-Places 3 yields "N3", a standard numeric format with grouped
            // digits and three decimals.
            decimalFormat = String.Format("N" + decimalPlaces);
            
            XmlNode nozzleListNode = doc.GetElementsByTagName("Nozzle-List")[0];
            double sprayAngle = Double.Parse(nozzleListNode.Attributes.GetNamedItem("SprayAngle").InnerText, CultureInfo.InvariantCulture);
            double flowPerNozzle = Double.Parse(nozzleListNode.Attributes.GetNamedItem("FlowPerNozzle").InnerText, CultureInfo.InvariantCulture);
            // Angle and flow are set once on Nozzle itself, so they are shared by all nozzles in
            // the list.
            Nozzle.SetNozzleInfo(sprayAngle, flowPerNozzle);
            nozzleList = new List<Nozzle>();
            foreach (XmlNode nozzleNode in nozzleListNode.ChildNodes)
            {
                double x = Double.Parse(nozzleNode.Attributes.GetNamedItem("x").InnerText, CultureInfo.InvariantCulture);
                double y = Double.Parse(nozzleNode.Attributes.GetNamedItem("y").InnerText, CultureInfo.InvariantCulture);
                double z = Double.Parse(nozzleNode.Attributes.GetNamedItem("z").InnerText, CultureInfo.InvariantCulture);
                
                nozzleList.Add(new Nozzle(new c3(x, y, z)));
            }

            
            // An unrecognised Type string leaves vesselType at its default value, SPHERE, the
            // first enum member.
            if (vesselTypeStr == "Sphere")
                vesselType = VesselTypeEnum.Type.SPHERE;
            else if (vesselTypeStr == "Vertical-Cylinder")
                vesselType = VesselTypeEnum.Type.VERTICAL_CYLINDER;
            else if (vesselTypeStr == "Horizontal-Cylinder")
                vesselType = VesselTypeEnum.Type.HORIZONTAL_CYLINDER;
            else if (vesselTypeStr == "Rectangular-Area")
                vesselType = VesselTypeEnum.Type.RECTANGULAR_AREA;
        }

        static XMLFile instance = null;

        public static XMLFile Instance
        {
            get
            {
                // Created on first access, and later calls return the same object.
                if (null == instance)
                    instance = new XMLFile();
                return instance;
            }
        }

        private XMLFile()
        {

            try
            {
                // ************ HARD CODED FILENAME *************
                filename = Path.GetTempPath() + "NozzleList.xml";
                doc = new XmlDocument();
                // With no resolver, external resources referenced by the file are not fetched
                // during Load.
                doc.XmlResolver = null;
                
                doc.Load(filename);
                ParseData();
            }
            catch (System.Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message, "Error Loading file", MessageBoxButton.OK, MessageBoxImage.Error);
                // Runs after the modal message box is dismissed, so no caller receives a partly
                // parsed instance.
                Environment.Exit(1);
            }
            
        }


    }






}
