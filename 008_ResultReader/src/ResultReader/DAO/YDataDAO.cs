/*
 * Reads the y-axis data for one title: it rewinds, finds the title's "#roi, pk" line, hands the
 * next line to DataDtoFactory and turns every number on the following lines into a point. The
 * points are stored on the title itself, and the axis is returned.
 */
using ResultReader.DTO;
using ResultReader.Factories;
using ResultReader.Managers;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ResultReader.DAO
{
    class YDataDAO : AbstractDAO
    {
        public YDataDAO(StreamManger sm) : base(sm)
        {
        }

        internal AxisDTO GetYForTitle(TitlesDTO aDto)
        {
            AxisDTO yData = null;

            ObservableCollection<XYDto> xyDataPoints = new ObservableCollection<XYDto>();

            // Requires aDto.XData to be set already. x starts at its Start and grows by its
            // Interval per value, so Start 0, Interval 0.5 and lines "1 2", "3" give (0,1),
            // (0.5,2), (1,3).
            double xValue = aDto.XData.Start;
            ResetStream();
            String pattern = String.Format("#{0}, {1}", aDto.RoisKey, aDto.PK);
            var restOfLines = from line in mStreamManager.Reader.Lines()
                                   .SkipWhile(a => String.Compare(a, pattern, true) != 0)
                              select line;

            int count = 0;
            foreach (String s in restOfLines)
            {
                if (count == 1)
                {
                    yData = DataDtoFactory.GetYDataDto(s);
                    
                }
                else if (count > 1)
                {
                    // The title's values end at the next # or @ line; x keeps counting on across
                    // value lines rather than restarting per line.
                    if (s.Contains("#"))
                    {
                        break;
                    }
                    if (s.Contains("@"))
                    {
                        break;
                    }
                    MatchCollection matches = Regex.Matches(s, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");
                    foreach (Match match in matches)
                    {
                        xyDataPoints.Add(new XYDto() {X = xValue,Y = Double.Parse(match.Value, CultureInfo.InvariantCulture)});
                        xValue += aDto.XData.Interval;
                    }
                }
                count++;
            }

            aDto.XYData = xyDataPoints;
            return yData;
        }
    }
}
