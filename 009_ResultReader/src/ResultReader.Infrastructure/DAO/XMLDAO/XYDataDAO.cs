/*
 * Loads the points of one series on demand. Each call reopens the results file named in the
 * TitlesDTO and scans it with its own XmlReader, which is disposed when the method ends.
 * SelectPointsFor finds a time series by position, counting COMPONENT and RESULT elements the same
 * way RoisDAOX.readRois numbered them. SelectMoviePointsFor finds a distance series by component
 * name, label and result name. Both store the points on the DTO and return an X axis built from
 * table or component attributes, or null when those attributes are missing (or, for distance
 * series, when nothing matches).
 */
using static ResultReader.BO.ResultReader;
using ResultReader.DAO.XMLDAO;
using ResultReader.DTO;
using ResultReader.Factories;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace ResultReader.DAO.XMLDAO
{
    public class XYDataDAO
    {
        public XYDataDAO() { }

        /// <summary>
        /// Reads every node of the file even after the wanted series is found. Points from the
        /// matching RESULT are collected, passed through makeXIncrement and assigned to
        /// aDto.XYData, which replaces the previous collection even when nothing matched.
        /// </summary>
        public AxisDTO SelectPointsFor(TitlesDTO aDto)
        {
            using var reader = XmlReader.Create(aDto.FilePath); // this assumes we'll read in all the values.
            ObservableCollection<XYDto> XYValues = new ObservableCollection<XYDto>();
            AxisDTO toReturn = null;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "TABLE" && reader.GetAttribute("name") == "Variable against time")
                {
                    // This is the <table> etc where the data lives.
                    // Work out the start, end and interval.
                    var tstart = reader.GetAttribute("tstart");
                    var tend = reader.GetAttribute("tend");
                    var tinterval = reader.GetAttribute("tinterval");

                    // The axis is built only when the TABLE element carries all three time
                    // attributes; otherwise the method returns null but still loads the points.
                    if (tstart != null && tend != null && tinterval != null)
                    {
                        toReturn = DataDtoFactory.GetXDataDto(aDto.XUnitStr);
                        toReturn.Start = double.Parse(tstart, CultureInfo.InvariantCulture);
                        toReturn.End = double.Parse(tend, CultureInfo.InvariantCulture);
                        toReturn.Interval = double.Parse(tinterval, CultureInfo.InvariantCulture);
                    }

                    // Finding the component.
                    int componentCounter = 1;
                    while (reader.Read())
                    {
                        if(reader.NodeType == XmlNodeType.Element && reader.Name == "COMPONENT")
                        {
                            if (aDto.RoisKey == componentCounter)
                            {
                                int resultCounter = 1;                                
                                while(reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "RESULT")
                                    {
                                        // PK is the result's 1-based position inside its
                                        // component, so RoisKey 2 with PK 3 reads the third RESULT
                                        // of the second COMPONENT.
                                        if (resultCounter == aDto.PK)
                                        {
                                            while (reader.Read())
                                            {
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "POINT")
                                                {
                                                    var xyd = new XYDto()
                                                    {
                                                        X = double.Parse(reader.GetAttribute("x"), CultureInfo.InvariantCulture),
                                                        Y = double.Parse(reader.GetAttribute("y"), CultureInfo.InvariantCulture)
                                                    };
                                                    XYValues.Add(xyd);
                                                }
                                                else if(reader.NodeType == XmlNodeType.EndElement && reader.Name == "RESULT")
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Closing the subtree reader skips a non-matching
                                            // RESULT's points and leaves the reader on its end
                                            // tag, which keeps the count in step.
                                            reader.ReadSubtree().Close();
                                        }
                                        resultCounter++;
                                    }
                                    else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "COMPONENT")
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Skips a whole non-matching component so that its RESULT elements
                                // are not counted against the wanted one.
                                reader.ReadSubtree().Close();
                            }
                            componentCounter++;
                        }
                        else if(reader.NodeType == XmlNodeType.EndElement && reader.Name == "TABLE")
                        {
                            break;
                        }
                    }
                }
            }

            // Runs on the collected points before they are stored, even when the list is empty.
            XYValues.makeXIncrement();
            aDto.XYData = XYValues;
            return toReturn;
        }

        /// <summary>
        /// Finds the distance series whose component name and label equal aDto.ParentName and
        /// aDto.ParentLabel and whose RESULT name equals aDto.Title, as RoisDAOX.readMovies set
        /// them, and stores its points on the DTO.
        /// </summary>
        internal AxisDTO SelectMoviePointsFor(TitlesDTO aDto)
        {
            using var reader = XmlReader.Create(aDto.FilePath); // this assumes we'll read in all the values.
            // Set after the first match so that the nested loops stop; the outermost loop still
            // reads the rest of the file but never re-enters them.
            var finished = false;
            AxisDTO toReturn = null;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "TABLE" && reader.GetAttribute("name") == "Variable against distance")
                {
                    while (!finished && reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "COMPONENT")
                        {
                            var COMPONENTname = reader.GetAttribute("name");
                            var COMPONENTlabel = reader.GetAttribute("label");
                            var COMPONENTlength = reader.GetAttribute("length");
                            var COMPONENTdivisions = reader.GetAttribute("divisions");
                            // Non-matching components are not skipped as a block; their RESULT
                            // children are passed over because the enclosing loop only reacts to
                            // COMPONENT start tags.
                            if (COMPONENTname == aDto.ParentName && COMPONENTlabel == aDto.ParentLabel)
                            {
                                while (!finished && reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "RESULT")
                                    {
                                        var RESULTname = reader.GetAttribute("name");
                                        if (RESULTname == aDto.Title)
                                        {
                                            // Without a length or a divisions count the axis stays
                                            // null, but the points are still read.
                                            if (COMPONENTlength != null && COMPONENTdivisions != null)
                                            {
                                                toReturn = DataDtoFactory.GetXDataDto(aDto.XUnitStr);
                                                toReturn.Start = 0;
                                                toReturn.End = double.Parse(COMPONENTlength, CultureInfo.InvariantCulture);

                                                // One is subtracted from the divisions count before
                                                // dividing, so length 100000 with 101 divisions
                                                // gives an interval of 1000; with one division or
                                                // fewer, the interval keeps the value the factory
                                                // gave it.
                                                var x = double.Parse(COMPONENTdivisions, CultureInfo.InvariantCulture) - 1;
                                                if (x > 0)
                                                {
                                                    toReturn.Interval = (toReturn.End - toReturn.Start) / x;
                                                }
                                            }

                                            var XYValues = new ObservableCollection<XYDto>();

                                            while (reader.Read())
                                            {
                                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "POINT")
                                                {
                                                    var xyd = new XYDto()
                                                    {
                                                        X = double.Parse(reader.GetAttribute("x"), CultureInfo.InvariantCulture),
                                                        Y = double.Parse(reader.GetAttribute("y"), CultureInfo.InvariantCulture)
                                                    };
                                                    XYValues.Add(xyd);
                                                }
                                                else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "RESULT")
                                                {
                                                    break;
                                                }
                                            }
                                            // The points are stored as they were read, with no
                                            // makeXIncrement step.
                                            aDto.XYData = XYValues;
                                            finished = true;
                                        }
                                        else
                                        {
                                            // Skips a non-matching RESULT's points and leaves the
                                            // reader on its end tag.
                                            reader.ReadSubtree().Close();
                                        }
                                    }
                                    else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "COMPONENT")
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "TABLE")
                        {
                            break;
                        }
                    }
                }
            }
            // Null when no series matched or when its component lacks a length or divisions.
            return toReturn;
        }
    }
}
