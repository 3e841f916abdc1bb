/*
 * Produces the chart titles that belong to one ROI. SelectAllForRois continues from wherever the
 * shared reader stands, so its result depends on earlier reads. SelectAllForEnvelope rewinds and
 * reads fixed entries of the "@PRESSURE-ENVELOPE:" block. Each TitlesDTO keeps its ROI and a
 * numbered PK, which YDataDAO combines into the section key it searches for.
 */
using ResultReader.DTO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static ResultReader.DAO.AbstractDAO;
using static ResultReader.Managers.StreamReaderSequence;

namespace ResultReader.DAO
{
    class TitleDAO : AbstractDAO
    {
        public TitleDAO(Managers.StreamManger sm) : base(sm)
        {
        }

        internal ObservableCollection<TitlesDTO> SelectAllForRois(RoisDTO aRois)
        {
            ObservableCollection<TitlesDTO> lfCollection = new ObservableCollection<TitlesDTO>();

            // No ResetStream here, so the reader keeps its current position. Lines are skipped up
            // to the section key "#<PK>" (e.g. "#2") only when LastRead is not already that key.
            string lastRead = mStreamManager.Reader.LastRead;
            string roisPkKey = string.Format("#{0}", aRois.PK);

            if (lastRead != roisPkKey)
            {
                // from the current position to find the next #
                var xxLines = Lines(mStreamManager.Reader).TakeWhile(a => string.Compare(roisPkKey, a, true) != 0).Select(line1 => line1).ToList();
            }

            // from the current position to find the next # or @
            var xLines = Lines(mStreamManager.Reader).TakeWhile(a => !a.Contains("#") && !a.Contains("@")).Select(line1 => line1);

            // Titles are the lines after the key up to the next line containing "#" or "@",
            // numbered from 1 within this ROI.
            int num = 1;
            foreach (var title in xLines)
            {
                TitlesDTO lfDto = new TitlesDTO();
                lfDto.Title = title;
                lfDto.DisplayTitle = title;
                lfDto.PK = num++;
                lfDto.RoisKey = aRois.PK;
                lfDto.RoisDTO = aRois;
                lfDto.XGraphLimits = aRois;

                lfCollection.Add(lfDto);
            }

            return lfCollection;

        }

        internal ObservableCollection<TitlesDTO> SelectAllForEnvelope(RoisDTO roisDTO)
        {
            ObservableCollection<TitlesDTO> lfCollection = new ObservableCollection<TitlesDTO>();

            ResetStream();
            // from the current position to find the @PRESSURE-ENVELOPE:
            var xLines = new List<string>(Lines(mStreamManager.Reader).SkipWhile(a => string.Compare("@PRESSURE-ENVELOPE:", a, true) != 0).Select(line => line)
                .TakeWhile(a => !a.Contains("#1")).Select(line => line));

            int pageCnt = int.Parse(xLines[1]);
            string roisValue = roisDTO.Title;

            // Drops the first 15 characters of the envelope name, capitalises the 16th and appends
            // " - " to form a display prefix; a name shorter than 16 characters throws here.
            roisValue = char.ToUpper(roisValue[15]).ToString() + roisValue.Substring(16) + " - ";

            // Entries at indexes 4 to 6 are the three envelope titles and the block needs at least
            // seven entries. Their PKs become 3, 4 and 5, which GetYForEnvelope looks up as "#3"
            // to "#5", while the X values come from the section of the envelope's own PK.
            for (int i = 4; i < 7; i++)
            {
                TitlesDTO lfDto = new TitlesDTO();
                lfDto.Title = xLines[i];
                lfDto.DisplayTitle = roisValue + xLines[i]; ;
                lfDto.RoisDTO = roisDTO;
                lfDto.PK = i - 1;
                lfDto.XGraphLimits = roisDTO;
                lfCollection.Add(lfDto);
            }

            return lfCollection;
        }
    }
}
