/*
 * Reads the titles that belong to one ROI from the group after its #n marker line, numbering them
 * from 1 and linking each to that ROI. It does not rewind, so groups are expected to be read in
 * file order.
 */
using ResultReader.DTO;
using ResultReader.Managers;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ResultReader.DAO
{
    class TitleDAO : AbstractDAO
    {
        public TitleDAO(StreamManger sm) : base(sm)
        {
        }

        internal ObservableCollection<TitlesDTO> SelectAllForRois(RoisDTO aRois)
        {
            ObservableCollection<TitlesDTO> titles = new ObservableCollection<TitlesDTO>();
            String lastRead = mStreamManager.Reader.LastRead;
            String pattern = String.Format("#{0}", aRois.PK);
            // A previous call ends by reading the next marker, because TakeWhile must read the
            // line that stops it. When LastRead already equals this ROI's marker, scanning ahead
            // again would skip the whole group.
            if (lastRead != pattern)
            {
                var checkLast = (from line1 in mStreamManager.Reader.Lines()
                                     .TakeWhile(a => String.Compare(pattern, a, true) != 0)
                                 select line1).ToList();
            }
            var restOfLines = from line in
                                  mStreamManager.Reader.Lines()
                                      .TakeWhile(a => !a.Contains("#") && !a.Contains("@"))
                              select line;
            int key = 1;
            foreach (String s in restOfLines)
            {
                TitlesDTO titleDTO = new TitlesDTO();
                titleDTO.Title = s;
                titleDTO.PK = key++;
                titleDTO.RoisKey = aRois.PK;
                titleDTO.RoisDTO = aRois;
                titles.Add(titleDTO);
            }

            return titles;
        }
    }
}
