using System.Collections.Generic;
using System.Xml;

namespace ResultReader.XMLDAO
{
    /// <summary>
    /// Reads a part of a Smart Output (XML) results file from a reader shared with the other DAOs.
    /// </summary>
    public abstract class AbstractXMLDAO
    {
        protected readonly XmlReader reader;
        protected readonly Dictionary<string, string> units;

        protected AbstractXMLDAO(XmlReader aReader, Dictionary<string, string> aUnits)
        {
            reader = aReader;
            units = aUnits ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// Moves to the element eleType named name, staying on the current node if it is that element.
        /// Stops (false) at the end of the file or at an element eleType named stopName.
        /// </summary>
        protected bool MoveTo(string eleType, string name, string stopName = null)
        {
            do
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == eleType)
                {
                    string lName = reader.GetAttribute("name");
                    if (lName == name)
                    {
                        return true;
                    }
                    if (lName == stopName)
                    {
                        return false;
                    }
                }
            } while (reader.Read());
            return false;
        }

        protected bool IsEnd(string eleType)
        {
            return reader.NodeType == XmlNodeType.EndElement && reader.Name == eleType;
        }

        protected bool IsElement(string eleType)
        {
            return reader.NodeType == XmlNodeType.Element && reader.Name == eleType;
        }

        /// <summary>
        /// "Pressure / bar" for the unit key "Pressure".
        /// </summary>
        protected string AxisTitle(string unitKey)
        {
            string lUnit;
            return units.TryGetValue(unitKey ?? "", out lUnit) ? unitKey + " / " + lUnit : unitKey;
        }
    }
}
