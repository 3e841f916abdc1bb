/*
 * Reads X-axis definitions from the shared stream. Select takes the axis range from the "@X-DATA:"
 * block. SelectXForEnvelope reads explicit X values for a pressure envelope and stores them as
 * points on the title, ready for GetYForEnvelope to fill in Y values in the same order. Both
 * rewind the stream first and build the axis header through GetXDataDto.
 */
using static ResultReader.DAO.DAOExtensions;
using ResultReader.DTO;
using ResultReader.Factories;
using ResultReader.Managers;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using static ResultReader.Managers.StreamReaderSequence;
using static ResultReader.Factories.DataDtoFactory;

namespace ResultReader.DAO
{
    class XDataDAO : AbstractDAO
    {
        public XDataDAO(Managers.StreamManger sm) : base(sm)
        {
        }

        internal AxisDTO Select()
        {
            AxisDTO lfX = null;
            ResetStream();
            // from the current position to find the @X-DATA
            var xLines = Lines(mStreamManager.Reader).SkipWhile(a => string.Compare("@X-DATA:", a, true) != 0).Select(line1 => line1);
            // num counts from the "@X-DATA:" header itself as 0, because SkipWhile yields the
            // matching line; entry 1 is the axis header and entry 2 the range.
            int num = 0;
            foreach (var line in xLines)
            {
                if (num == 1)
                {
                    lfX = GetXDataDto(line);
                }
                else if (num == 2)
                {
                    // The first three signed numbers on the line are start, end and interval: "0
                    // 10.5 0.5" gives Start 0, End 10.5 and Interval 0.5.
                    MatchCollection matches = Regex.Matches(line, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");

                    // Start is set before End: with End still at its default 0, setting Start to 0
                    // coerces End to 0.01, which the next line overwrites.
                    lfX.Start = double.Parse(matches[0].Value, CultureInfo.InvariantCulture);
                    lfX.End = double.Parse(matches[1].Value, CultureInfo.InvariantCulture);
                    lfX.Interval = double.Parse(matches[2].Value, CultureInfo.InvariantCulture);
                    break;
                }
                num++;
            }

            // If the block is missing the loop never runs and null is returned.
            return lfX;
        }

        internal AxisDTO SelectXForEnvelope(TitlesDTO aDto)
        {
            AxisDTO lfX = null;
            ObservableCollection<XYDto> lftemp = new ObservableCollection<XYDto>();
            ResetStream();
            // from the current position to find the @PRESSURE_ENVELOPE
            var xLines = Lines(mStreamManager.Reader).SkipWhile(a => string.Compare("@PRESSURE-ENVELOPE:", a, true) != 0).Select(line => line)
                .SkipWhile(a => string.Compare(string.Format("#{0}", aDto.RoisDTO.PK), a, true) != 0).Select(line => line);

            // Entry 0 is the "#<PK>" line of the title's ROI, entry 1 the axis header, and later
            // entries are number lines up to the next "#" or "@" line.
            int num = 0;
            foreach (var line in xLines)
            {
                if (num == 1)
                {
                    lfX = GetXDataDto(line);
                }
                else if (num > 0)
                {
                    if (line.Contains("#"))
                        break;

                    if (line.Contains("@"))
                        break;

                    // Every number becomes a point with only X set; Y is filled in later by
                    // position.
                    MatchCollection collection = Regex.Matches(line, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");
                    foreach (Match ymatch in collection)
                    {
                        var dto = new XYDto
                        {
                            X = double.Parse(ymatch.Value, CultureInfo.InvariantCulture),
                        };
                        lftemp.Add(dto);
                    }
                }
                num++;
            }

            // Runs of equal X values are nudged apart cumulatively: 2, 2, 2 becomes 2, 2.0000001,
            // 2.0000002.
            lftemp.makeXIncrement();

            aDto.XYData = lftemp;

            return lfX;
        }

    }
}
