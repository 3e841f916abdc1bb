/*
 * Adds each INFOMATION row of the Units table to the units dictionary, name to value, and returns
 * that dictionary. If the table is not found or is empty, the dictionary comes back unchanged.
 */
using System.Collections.Generic;
using System.Xml;

namespace ResultReader.XMLDAO
{
    /// <summary>
    /// Reads the "Units" table: unit key (e.g. Time) to unit (e.g. s).
    /// </summary>
    public class UnitsXMLDAO : AbstractXMLDAO
    {
        public UnitsXMLDAO(XmlReader aReader, Dictionary<string, string> aUnits) : base(aReader, aUnits) { }

        public Dictionary<string, string> GetUnits()
        {
            if (MoveTo("TABLE", "Units") && !reader.IsEmptyElement)
            {
                while (reader.Read() && !IsEnd("TABLE"))
                {
                    if (IsElement("INFOMATION") && reader.GetAttribute("name") != null)
                    {
                        // A repeated name overwrites the earlier value. Rows without a name
                        // attribute are skipped.
                        units[reader.GetAttribute("name")] = reader.GetAttribute("value");
                    }
                }
            }
            return units;
        }
    }
}
