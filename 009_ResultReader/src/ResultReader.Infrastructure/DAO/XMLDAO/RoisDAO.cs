/*
 * Reads the units, time-series and distance-series tables of a results file into DTOs by walking
 * one forward-only XmlReader. SelectAll scans for TABLE elements and hands each known table to
 * readUnits, readRois or readMovies, and each of these reads nodes up to that table's end tag.
 * readUnits fills rDto.UnitDic, which the other two use to build unit labels, so the Units table
 * has to come first in the file. Point data is not loaded here: each RESULT's POINT children are
 * skipped. The keys and names recorded on each TitlesDTO are what XYDataDAO later uses to find
 * those points again.
 */
using static ResultReader.BO.ResultReader;
using ResultReader.DAO.XMLDAO;
using ResultReader.DTO;
using ResultReader.Factories;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace ResultReader.DAO.XMLDAO
{
    public class RoisDAOX : AbstractDAO

    {
        private LoggingVDelegate loggerV;

        /// <summary>
        /// Passes the message to the logging callback with the fixed value 3 when a callback is
        /// set.
        /// </summary>
        private void logThis(string msg, params object[] os)
        {
            if (loggerV != null)
            {
                loggerV(msg, 3, os);
            }
        }

        public RoisDAOX(XmlReader reader, LoggingVDelegate lgr = null) : base(reader) { loggerV = lgr; }

        /// <summary>
        /// Both output collections are created before any reading, so callers get non-null,
        /// possibly empty results even when the matching tables are absent.
        /// </summary>
        internal void SelectAll(ResultsDTO rDto,
                                out ObservableCollection<RoisDTO> timeRes, 
                                out ObservableCollection<MovieRoisDTO> movieRes)
        {
            timeRes = new ObservableCollection<RoisDTO>();
            movieRes = new ObservableCollection<MovieRoisDTO>();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "TABLE")
                {
                    // Tables with any other name are not skipped as a block; this loop simply
                    // reads through their nodes.
                    switch (reader.GetAttribute("name"))
                    {
                        case "Units":
                            readUnits(rDto);
                            break;

                        case "Variable against time":
                            readRois(rDto, timeRes);
                            break;

                        case "Variable against distance":
                            readMovies(rDto, movieRes);
                            break;

                        // Returns with the reader still on the envelope TABLE element, which is
                        // where EnvelopeDAO.SelectAll expects to start.
                        case "Pressure envelope":
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one MovieRoisDTO for each COMPONENT of the distance table, numbered 1, 2, 3 in
        /// document order, and groups each component's RESULT entries under MovieTitlesDTO headings
        /// by y unit.
        /// </summary>
        private void readMovies(ResultsDTO rDto, ObservableCollection<MovieRoisDTO> movieRes)
        {
            int pk = 1;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "COMPONENT")
                {
                    //<COMPONENT name="TP3" label="North"       length="100000" divisions="101">
                    var mr = new MovieRoisDTO();
                    mr.PK = pk;
                    pk++;

                    var COMPONENTname = reader.GetAttribute("name");
                    var COMPONENTlabel = reader.GetAttribute("label");
                    var COMPONENTlength = reader.GetAttribute("length");

                    // With length 100000 and 101 divisions the interval is about 990.1. A
                    // divisions count of zero or less gives 0, and a length without divisions
                    // makes double.Parse throw.
                    if (!string.IsNullOrEmpty(COMPONENTlength))
                    {
                        var dblComp = double.Parse(COMPONENTlength, CultureInfo.InvariantCulture);
                        var dblIntervals = double.Parse(reader.GetAttribute("divisions"), CultureInfo.InvariantCulture);
                        var intervals = dblIntervals > 0 ? dblComp / dblIntervals : 0;
                        mr.setGraphLimits(0, dblComp, intervals);
                    }

                    //Titling
                    mr.Title = string.Format("{0} {1}", COMPONENTname, COMPONENTlabel);
                    logThis("  Constructing MovieRoisDTO {0}.", mr.Title);
                    mr.Results = rDto;
                    movieRes.Add(mr);

                    var titlers = new ObservableCollection<MovieTitlesDTO>();
                    // Tracks the y unit of the previous RESULT, so that runs of consecutive
                    // results that share a unit go under one heading.
                    var lastYUnitKey = "";
                    var yUnitString = "";
                    var mtDto = new MovieTitlesDTO();

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "RESULT")
                        {
                            var RESULTname = reader.GetAttribute("name");
                            var xUnitKey = reader.GetAttribute("x_unit");
                            var yUnitKey = reader.GetAttribute("y_unit");

                            // A change of y unit opens a new heading, so a unit that comes back
                            // after a different one gets a second, separate heading.
                            if (yUnitKey != lastYUnitKey) 
                            {
                                mtDto = new MovieTitlesDTO();
                                yUnitString = rDto.UnitDic.Where(e => e.Key == yUnitKey).FirstOrDefault().Value;
                                mtDto.Title = string.Format("{0} / {1}", yUnitKey, yUnitString);
                                logThis("    Constructing MovieTitlesDTO {0}.", mtDto.Title);
                                titlers.Add(mtDto);
                                lastYUnitKey = yUnitKey;
                            }

                            var tDto = new TitlesDTO();
                            tDto.Title = string.Format("{0}", RESULTname);
                            tDto.DisplayTitle = string.Format("{0} for {1}", RESULTname, mr.Title);
                            logThis("      Constructing TitlesDTO {0}.", tDto.Title);
                            tDto.ParentName = COMPONENTname;
                            tDto.ParentLabel = COMPONENTlabel;
                            // The series shares its component's graph limits, so the limits set
                            // above apply to it.
                            tDto.XGraphLimits = mr;
                            tDto.IsMovie = true;
                            var dataXUnit = rDto.UnitDic.Where(e => e.Key == xUnitKey).FirstOrDefault().Value;
                            tDto.XUnitStr = "Distance along pipe / " + dataXUnit;
                            tDto.XData = DataDtoFactory.GetXDataDto(tDto.XUnitStr);
                            tDto.YUnitStr = string.Format("{0}/{1}", yUnitKey, yUnitString);
                            tDto.YData = DataDtoFactory.GetYDataDto(tDto.YUnitStr);

                            // The file path, the parent name and label, and this title are what
                            // XYDataDAO.SelectMoviePointsFor matches on when it loads the points
                            // later.
                            tDto.FilePath = rDto.FilePath;

                            mtDto.DistanceGraphDTOs.Add(tDto);
                            // Closing a subtree reader leaves the main reader on the RESULT end
                            // tag, so the POINT children are skipped without being parsed.
                            reader.ReadSubtree().Close();
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "COMPONENT")
                        {
                            // Ends this component; the outer loop then looks for the next
                            // COMPONENT.
                            break;
                        }
                    }
                    mr.Titles = titlers;
                }
                else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "TABLE")
                {
                    // Stops at the end of the distance table and returns control to SelectAll.
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one RoisDTO for each COMPONENT of the time table and one TitlesDTO for each
        /// RESULT inside it; the positions recorded here are the keys that
        /// XYDataDAO.SelectPointsFor counts to find a series' points.
        /// </summary>
        private void readRois(ResultsDTO rDto, ObservableCollection<RoisDTO> rois)
        {
            int roiPk = 1;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "COMPONENT")
                {
                    //<COMPONENT name="TP3" label="North"       length="100000" divisions="101">
                    var roi = new RoisDTO();
                    roi.PK = roiPk;
                    roiPk++;
                    var COMPONENTname = reader.GetAttribute("name");
                    var COMPONENTlabel = reader.GetAttribute("label");
                    var COMPONENTvalue = reader.GetAttribute("value");
                    // With value 10, name TP3 and label North this gives "10 variables of TP3
                    // North".
                    roi.Title = string.Format("{0} variables of {1} {2}", COMPONENTvalue, COMPONENTname, COMPONENTlabel);
                    logThis("  Constructing RoiDTO {0}.", roi.Title);
                    roi.Results = rDto;
                    rois.Add(roi);
                    //<COMPONENT name="TP3" label="North" value="10" actions="0,0,0,0,0" limits="800,1000,1000,1000,1000" tstart="9.0" tend="30.0" tinterval="21.0">

                    var tstart = reader.GetAttribute("tstart");
                    // Only tstart is checked; when it is present, tend and tinterval must be
                    // present too, or double.Parse throws.
                    if (!string.IsNullOrEmpty(tstart))
                    {
                        roi.setGraphLimits(
                            double.Parse(tstart, CultureInfo.InvariantCulture),
                            double.Parse(reader.GetAttribute("tend"), CultureInfo.InvariantCulture),
                            double.Parse(reader.GetAttribute("tinterval"), CultureInfo.InvariantCulture)
                            );
                    }

                    var titlers = new ObservableCollection<TitlesDTO>();
                    // Result numbers restart at 1 for each component, so a series is identified by
                    // the pair RoisKey and PK, not by PK alone.
                    int pk = 1;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "RESULT")
                        {
                            var RESULTname = reader.GetAttribute("name");
                            var xUnitKey = reader.GetAttribute("x_unit");
                            var yUnitKey = reader.GetAttribute("y_unit");
                            var tDto = new TitlesDTO();
                            tDto.Title = string.Format("{0} for {1} {2}", RESULTname, COMPONENTname, COMPONENTlabel);
                            tDto.DisplayTitle = tDto.Title;
                            logThis("    Constructing TitlesDTO {0}.", tDto.Title);
                            tDto.XGraphLimits = roi;

                            var dataXUnit = rDto.UnitDic.Where(e => e.Key == xUnitKey).FirstOrDefault().Value;
                            // The label joins the key and its unit text, so key t with unit s
                            // gives "t/s"; an unknown key leaves the unit part empty.
                            tDto.XUnitStr = string.Format("{0}/{1}", xUnitKey, dataXUnit);
                            var dataYUnit = rDto.UnitDic.Where(e => e.Key == yUnitKey).FirstOrDefault().Value;
                            tDto.YUnitStr = string.Format("{0}/{1}", yUnitKey, dataYUnit);
                            tDto.PK = pk++;
                            tDto.RoisKey = roi.PK;
                            tDto.RoisDTO = roi;
                            titlers.Add(tDto);
                            reader.ReadSubtree().Close(); //<POINT x="560.00" y="820.83"/>
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "COMPONENT")
                        {
                            break;
                        }
                    }
                    roi.Titles = titlers;
                }
                else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "TABLE")
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Replaces UnitDic with a fresh dictionary filled from the INFOMATION entries of the Units
        /// table, mapping each name to its value.
        /// </summary>
        private void readUnits(ResultsDTO rDto)
        {
            rDto.UnitDic = new Dictionary<string, string>();

            // Read the unit entries until the end of the "Units" table.
            reader.MoveToContent();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "INFOMATION")
                {
                    var name = reader.GetAttribute("name");
                    var value = reader.GetAttribute("value");
                    // Entries without a name are ignored; a name that appears twice makes
                    // Dictionary.Add throw.
                    if (name != null)
                    {
                        rDto.UnitDic.Add(name, value);
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "TABLE")
                {
                    break;
                }
            }
        }
    }
}
