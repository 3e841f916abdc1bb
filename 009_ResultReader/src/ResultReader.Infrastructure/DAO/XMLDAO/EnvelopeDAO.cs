/*
 * Turns a "Pressure envelope" table into chart data. Each ENVELOPE element yields two RoisDTO
 * groups, one for the x1 axis and one for x2, and each group holds three TitlesDTO series against
 * y1, y2 and y3. SelectAll must start with the reader already on that TABLE element and with
 * rDto.UnitDic filled, because every axis label is built from a unit lookup. getXYData then reads
 * the DATA rows, and each row adds one point to all six series through getXYPoints. addTitlesDTO
 * and setupDTO attach each series to its group, which also serves as the series' X graph limits.
 */
using static ResultReader.BO.ResultReader;
using ResultReader.DAO.XMLDAO;
using ResultReader.DTO;
using ResultReader.Factories;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace ResultReader.DAO.XMLDAO
{
    public class EnvelopeDAO : AbstractDAO
    {
        /// <summary>
        /// Optional logging callback; null turns logging off.
        /// </summary>
        private LoggingVDelegate loggerV;

        /// <summary>
        /// Forwards the message to the logging callback with the fixed value 3, and does nothing
        /// when no callback was given.
        /// </summary>
        private void logThis(string msg, params object[] os)
        {
            if (loggerV != null)
            {
                loggerV(msg, 3, os);
            }
        }
        public EnvelopeDAO(XmlReader reader, LoggingVDelegate lgr = null) : base(reader) { loggerV = lgr; }

        /// <summary>
        /// Builds the series title by upper-casing the first character of the x name, so "network
        /// distance" and "Height" give "Network distance - Height" and a display title ending in "
        /// envelope"; an empty x name makes xTitle[0] throw.
        /// </summary>
        private TitlesDTO setupDTO(RoisDTO r1, string xTitle, string yTitle)
        {
            TitlesDTO tDto = new TitlesDTO();
            tDto.RoisDTO = r1;
            
            xTitle = xTitle[0].ToString().ToUpper() + xTitle.Substring(1);
            tDto.Title = xTitle + " - " + yTitle;
            logThis("  Constructing Envelope TitlesDTO {0}.", tDto.Title);
            tDto.DisplayTitle = tDto.Title + " envelope";
            return tDto;
        }

        internal ObservableCollection<RoisDTO> SelectAll(ResultsDTO rDto)
        {
            var toReturn = new ObservableCollection<RoisDTO>();

            // Does nothing unless the reader is already on the envelope TABLE start element, which
            // is where RoisDAOX.SelectAll leaves it when it returns.
            if (reader.NodeType == XmlNodeType.Element && reader.Name == "TABLE" && reader.GetAttribute("name") == "Pressure envelope")
            {
                // Keeps reading until the reader is exhausted, so any ENVELOPE element later in
                // the input adds another pair of groups.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "ENVELOPE")
                    {
                        // Getting the units associated with the upcoming data.
                        var xUnitKey1 = reader.GetAttribute("x1_unit");  // type is Network Distance / [unit]
                        var xUnitKey2 = reader.GetAttribute("x2_unit");  // type is Ground Distance / [unit]
                        var yUnitKey1 = reader.GetAttribute("y1_unit");  // type is Height / [unit]
                        var yUnitKey2 = reader.GetAttribute("y2_unit");  // type is Pressure / [unit]
                        var yUnitKey3 = reader.GetAttribute("y3_unit");  // type is Pressure / [unit]

                        // A unit key that is missing from UnitDic gives a default pair whose Value
                        // is null, so the label ends in "Network Distance / " with no unit text
                        // instead of throwing.
                        var xUnitStrN = "Network Distance / " + rDto.UnitDic.Where(e => e.Key == xUnitKey1).FirstOrDefault().Value;
                        var xUnitStrG = "Ground Distance / " + rDto.UnitDic.Where(e => e.Key == xUnitKey2).FirstOrDefault().Value;
                        var yUnitStrH = "Height / " + rDto.UnitDic.Where(e => e.Key == yUnitKey1).FirstOrDefault().Value;
                        var yUnitStrP = "Pressure / " + rDto.UnitDic.Where(e => e.Key == yUnitKey2).FirstOrDefault().Value;
                        var yUnitStrGC = "Pressure / " + rDto.UnitDic.Where(e => e.Key == yUnitKey3).FirstOrDefault().Value;

                        var xTitler1 = reader.GetAttribute("x1_name");  // type is Network Distance
                        var xTitler2 = reader.GetAttribute("x2_name");  // type is Ground Distance
                        var yTitler1 = reader.GetAttribute("y1_name");  // type is Height
                        var yTitler2 = reader.GetAttribute("y2_name");  // type is Pressure
                        var yTitler3 = reader.GetAttribute("y3_name");  // type is Pressure

                        var xAxisN = DataDtoFactory.GetXDataDto(xUnitStrN);
                        var xAxisG = DataDtoFactory.GetXDataDto(xUnitStrG);
                        var yAxisH = DataDtoFactory.GetYDataDto(yUnitStrH);
                        var yAxisP = DataDtoFactory.GetYDataDto(yUnitStrP);
                        var yAxisG = DataDtoFactory.GetYDataDto(yUnitStrGC);

                        // making the RoisDTOs
                        var titlers = new ObservableCollection<TitlesDTO>();
                        RoisDTO r1 = new RoisDTO();
                        r1.Results = rDto;
                        r1.Title = xTitler1;
                        toReturn.Add(r1);

                        ObservableCollection<XYDto> XYData11, XYData12, XYData13, XYData21, XYData22, XYData23;
                        // Must run after the attributes above are read, because it moves the
                        // reader past this ENVELOPE element.
                        getXYData(out XYData11, out XYData12, out XYData13, out XYData21, out XYData22, out XYData23);

                        addTitlesDTO(xTitler1, yTitler1, xAxisN, yAxisH, titlers, r1, XYData11);
                        addTitlesDTO(xTitler1, yTitler2, xAxisN, yAxisP, titlers, r1, XYData12);
                        addTitlesDTO(xTitler1, yTitler3, xAxisN, yAxisG, titlers, r1, XYData13);
                        r1.Titles = titlers;

                        var titlers2 = new ObservableCollection<TitlesDTO>();
                        RoisDTO r2 = new RoisDTO();
                        r2.Results = rDto;
                        r2.Title = xTitler2;
                        toReturn.Add(r2);

                        addTitlesDTO(xTitler2, yTitler1, xAxisG, yAxisH, titlers2, r2, XYData21);
                        addTitlesDTO(xTitler2, yTitler2, xAxisG, yAxisP, titlers2, r2, XYData22);
                        addTitlesDTO(xTitler2, yTitler3, xAxisG, yAxisG, titlers2, r2, XYData23);
                        r2.Titles = titlers2;
                        // Calculating the interval
                        var interval = XYData11.Count > 0 ? (XYData11.Last().X - XYData11.First().X) / XYData11.Count : 1;
                        var interval2 = XYData21.Count > 0 ? (XYData21.Last().X - XYData21.First().X) / XYData21.Count : 1;
                        // Both groups are set under this one check because each DATA row adds a
                        // point to all six series, so XYData21 always has as many points as
                        // XYData11.
                        if (XYData11.Count > 0)
                        {
                            r1.setGraphLimits(XYData11.First().X, XYData11.Last().X, interval);
                            r2.setGraphLimits(XYData21.First().X, XYData21.Last().X, interval2);
                        }
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Attaches one series to its group; because XGraphLimits is the group itself, later
        /// setGraphLimits calls on the group apply to all three of its series.
        /// </summary>
        private void addTitlesDTO(string xTitle,
                                  string yTitle,
                                  AxisDTO xunitAxis,
                                  AxisDTO yunitAxis,
                                  ObservableCollection<TitlesDTO> tts,
                                  RoisDTO r,
                                  ObservableCollection<XYDto> xyData)
        {
            TitlesDTO tDto = setupDTO(r, xTitle, yTitle);
            tDto.XData = xunitAxis;
            tDto.YData = yunitAxis;
            tDto.XYData = xyData;
            tDto.XGraphLimits = r;
            tts.Add(tDto);
        }

        /// <summary>
        /// Fills the six series from the DATA rows of the current ENVELOPE, named by their x and y
        /// indices, so xyData23 pairs x2 with y3.
        /// </summary>
        private void getXYData(out ObservableCollection<XYDto> xyData11,
                        out ObservableCollection<XYDto> xyData12,
                        out ObservableCollection<XYDto> xyData13,
                        out ObservableCollection<XYDto> xyData21,
                        out ObservableCollection<XYDto> xyData22,
                        out ObservableCollection<XYDto> xyData23)
        {
            xyData11 = new ObservableCollection<XYDto>();
            xyData12 = new ObservableCollection<XYDto>();
            xyData13 = new ObservableCollection<XYDto>();
            xyData21 = new ObservableCollection<XYDto>();
            xyData22 = new ObservableCollection<XYDto>();
            xyData23 = new ObservableCollection<XYDto>();
            // A self-closing ENVELOPE has no children and no end tag, so reading is skipped and
            // all six series stay empty.
            var isEmpty = reader.IsEmptyElement;
            while (!isEmpty && reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "DATA")
                {
                    getXYPoints(xyData11, "x1", "y1");
                    getXYPoints(xyData12, "x1", "y2");
                    getXYPoints(xyData13, "x1", "y3");
                    getXYPoints(xyData21, "x2", "y1");
                    getXYPoints(xyData22, "x2", "y2");
                    getXYPoints(xyData23, "x2", "y3");
                }
                else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "ENVELOPE")
                {
                    // Stops at the ENVELOPE end tag so that the caller's loop resumes after this
                    // element.
                    break;
                }
            }
            xyData11.makeXIncrement();
            xyData12.makeXIncrement();
            xyData13.makeXIncrement();
            xyData21.makeXIncrement();
            xyData22.makeXIncrement();
            xyData23.makeXIncrement();

        }

        /// <summary>
        /// Parses the named attributes with the invariant culture, so "1.5" reads the same on any
        /// locale; a missing attribute makes double.Parse throw.
        /// </summary>
        private void getXYPoints(ObservableCollection<XYDto> xyData, string xAxis, string yAxis)
        {
            var xyd = new XYDto()
            {
                X = double.Parse(reader.GetAttribute(xAxis), CultureInfo.InvariantCulture),
                Y = double.Parse(reader.GetAttribute(yAxis), CultureInfo.InvariantCulture)
            };
            xyData.Add(xyd);
        }


    }
}
