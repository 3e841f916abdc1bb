/*
 * Reads the Y series of a chart title from the shared stream. GetYForTitle finds the "#<ROI>,
 * <title>" section and pairs each number with an X computed from the title's XData start and
 * interval. GetYForEnvelope writes Y values onto the points that SelectXForEnvelope already
 * created. Both rewind the stream, build the Y axis header through GetYDataDto and replace the
 * title's XYData.
 */
using ResultReader.DAO;
using ResultReader.DTO;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using static ResultReader.DAO.AbstractDAO;
using static ResultReader.DAO.DAOExtensions;
using ResultReader.Factories;
using static ResultReader.Managers.StreamReaderSequence;
using static ResultReader.Factories.DataDtoFactory;

namespace ResultReader.DAO
{
    using static System.Math;

    class YDataDAO : AbstractDAO
    {
        public YDataDAO(ResultReader.Managers.StreamManger sm) : base(sm)
        {
        }

        internal AxisDTO GetYForTitle(TitlesDTO aDto)
        {
            AxisDTO lfY = null;
            var lfXYData = new ObservableCollection<XYDto>();
            // XData must already be set on the title; its Start is the X of the first point.
            double xVal = aDto.XData.Start;
            ResetStream();
            // from the current position to find the ydata just call #{rois}, {title index} where rois is the index of
            //the the Rois collection and title is the index of its title from the title collection
            var pattern = $"#{aDto.RoisKey}, {aDto.PK}";

            // The whole line is compared, ignoring case, with the pattern, e.g. "#2, 3" for the
            // third title of the second ROI; entry 0 is that line and entry 1 the axis header.
            var xLines = Lines(mStreamManager.Reader).SkipWhile(a => string.Compare(a, pattern, true) != 0).Select(line => line);

            int num = 0;

            foreach (var str in xLines)
            {
                if (num == 1)
                {
                    lfY = GetYDataDto(str);
                }
                else if (num > 1)
                {
                    if (str.Contains("#"))
                        break;

                    if (str.Contains("@"))
                        break;

                    // Decimal places of the interval, used to round each running X so repeated
                    // addition does not drift: with Start 0 and Interval 0.1, 0.2 + 0.1 gives
                    // 0.30000000000000004, which is rounded to 0.3.
                    double precision = FindRequiredPrecision(aDto.XData.Interval);

                    MatchCollection collection = Regex.Matches(str, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");
                    foreach (Match ymatch in collection)
                    {
                        var dto = new XYDto
                        {
                            X = xVal,
                            Y = double.Parse(ymatch.Value, CultureInfo.InvariantCulture),
                        };
                        lfXYData.Add(dto);
                        xVal += aDto.XData.Interval;
                        xVal = Math.Round(xVal, (int)precision);
                    }
                }

                num++;
            }
            
            aDto.XYData = lfXYData;

            return lfY;
        }

        /// <summary>
        /// Required precision is the number of 0 after the . including the first non zero number which appears after the .
        /// The maximum precision is 15
        /// </summary>
        /// <param name="intval"></param>
        /// <returns></returns>
        private double FindRequiredPrecision(double intval)
        {
            double precision = 0;

            // F15 always yields fifteen decimals, so trailing zeros can be stripped: 0.25 becomes
            // "0.250000000000000", the scan stops on '5' at index 3, the point is at index 1, and
            // the precision is 2.
            string asString = intval.ToString("F15", CultureInfo.InvariantCulture);

            int posOfFullstop = asString.IndexOf(".");
            int end = asString.Length - 1;
            int i = end;

            // The scan stops at the decimal point at the latest, since '.' is not '0'.
            while (asString.ElementAt(i) == '0')
            {
                i--;
            }

            // Whole intervals such as 5 stop on the point itself and give 0.
            precision = (i - posOfFullstop <= 0) ? 0 : i - posOfFullstop;

            if (precision > 15)
                precision = 15;

            return precision;
        }

        internal AxisDTO GetYForEnvelope(TitlesDTO aDto)
        {
            AxisDTO lfY = null;

            // Expects XYData from SelectXForEnvelope with at least as many points as this section
            // has numbers; any extra number makes the indexer throw ArgumentOutOfRangeException.
            ObservableCollection<XYDto> lfXYData = aDto.XYData;
            ResetStream();
            // from the current position to find the @PRESSURE-ENVELOPE
            var xLines = Lines(mStreamManager.Reader).SkipWhile(a => string.Compare("@PRESSURE-ENVELOPE:", a, true) != 0).Select(line => line)
                .SkipWhile(a => string.Compare(string.Format("#{0}", aDto.PK), a, true) != 0).Select(line => line);

            // The section key is "#<title PK>", i.e. "#3" to "#5" for envelope titles, searched
            // only after the "@PRESSURE-ENVELOPE:" line.
            int num = 0;

            int i = 0;

            foreach (var str in xLines)
            {
                if (num == 1)
                {
                    lfY = GetYDataDto(str);
                }
                else if (num > 0)
                {
                    if (str.Contains("#"))
                        break;

                    if (str.Contains("@"))
                        break;

                    MatchCollection collection = Regex.Matches(str, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");
                    foreach (Match ymatch in collection)
                    {
                        // The i-th number of the section, counted across all its lines, sets Y of
                        // the i-th point.
                        lfXYData[i++].Y = double.Parse(ymatch.Value, CultureInfo.InvariantCulture);
                    }
                }

                num++;
            }


            aDto.XYData = lfXYData;

            return lfY;
        }
    }
}
