/*
 * Collects the POINT children of the element the reader is on into a new collection and stops at
 * the closing tag named by eleType. x and y are parsed with the invariant culture, so a decimal
 * point reads the same on every locale.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using ResultReader.DTO;

namespace ResultReader.XMLDAO
{
    /// <summary>
    /// Reads the points of the result element the reader is on.
    /// </summary>
    public class XYXMLDAO : AbstractXMLDAO
    {
        public XYXMLDAO(XmlReader aReader, Dictionary<string, string> aUnits) : base(aReader, aUnits) { }

        public ObservableCollection<XYDto> GetResults(string eleType)
        {
            ObservableCollection<XYDto> lPoints = new ObservableCollection<XYDto>();
            // A self-closing element has no end tag, so reading on would run past it into the
            // following elements.
            if (reader.IsEmptyElement)
            {
                return lPoints;
            }
            while (reader.Read() && !IsEnd(eleType))
            {
                if (IsElement("POINT"))
                {
                    XYDto lPoint = new XYDto();
                    lPoint.X = double.Parse(reader.GetAttribute("x"), CultureInfo.InvariantCulture);
                    lPoint.Y = double.Parse(reader.GetAttribute("y"), CultureInfo.InvariantCulture);
                    lPoints.Add(lPoint);
                }
            }
            return lPoints;
        }
    }
}
