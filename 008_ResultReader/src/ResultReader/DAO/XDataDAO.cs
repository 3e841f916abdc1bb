/*
 * Builds the x-axis description from the @X-DATA: section after rewinding the shared stream. The
 * line after the marker goes to DataDtoFactory, and the line after that supplies start, end and
 * interval.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ResultReader.DTO;
using ResultReader.Factories;
using ResultReader.Managers;

namespace ResultReader.DAO
{
    class XDataDAO : AbstractDAO
    {
        public XDataDAO(StreamManger sm) : base(sm)
        {
        }

        internal AxisDTO Select()
        {
            AxisDTO xData = null;
            ResetStream();
            var restOfLines = from line1 in mStreamManager.Reader.Lines()
                                  .SkipWhile(a => String.Compare("@X-DATA:", a, true) != 0)
                              select line1;
            // count 0 is the marker line itself. If the marker is never found, the loop body never
            // runs and null is returned. If the range line has fewer than three numbers, indexing
            // the missing match throws.
            int count = 0;
            foreach (String s in restOfLines)
            {
                if (count == 1)
                {
                    xData = DataDtoFactory.GetXDataDto(s);
                    
                }
                else if (count == 2)
                {
                    MatchCollection matches = Regex.Matches(s, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");
                    xData.Start = Double.Parse(matches[0].Value, CultureInfo.InvariantCulture);
                    xData.End = Double.Parse(matches[1].Value, CultureInfo.InvariantCulture);
                    xData.Interval = Double.Parse(matches[2].Value, CultureInfo.InvariantCulture);
                    break;
                }
                count++;
            }

            return xData;
        }
    }
}
