/*
 * Builds the ROI lists offered for selection: SelectAll reads the plain ROI names after "@ROIS:",
 * and SelectAllPressureEnvelopes reads the two envelope names from the "@PRESSURE-ENVELOPE:"
 * block. Entries are numbered from 1, and those PK values are what TitleDAO, XDataDAO and YDataDAO
 * later use to find "#<PK>" sections.
 */
using ResultReader.DTO;
using System.Collections.ObjectModel;
using System.Linq;
using static ResultReader.DAO.AbstractDAO;
using static ResultReader.Managers.StreamReaderSequence;

namespace ResultReader.DAO
{
    class RoisDAO : AbstractDAO
    {
        public RoisDAO(Managers.StreamManger sm) : base(sm)
        {
        }

        public ObservableCollection<RoisDTO> SelectAllPressureEnvelopes()
        {
            ObservableCollection<RoisDTO> lfCollection = new ObservableCollection<RoisDTO>();
            ResetStream();

            // from the current position to find the @PRESSURE-ENVELOPE:
            var xLines = Lines(mStreamManager.Reader).SkipWhile(a => string.Compare("@PRESSURE-ENVELOPE:", a, true) != 0).Select(line => line)
                .TakeWhile(a => !a.Contains("#1")).Select(line => line);

            int num = 1;
            // The block runs from the "@PRESSURE-ENVELOPE:" line up to the first line containing
            // "#1": index 0 is that header, index 1 is parsed by TitleDAO, indexes 2 and 3 are the
            // envelope names, and TitleDAO reads its titles from indexes 4 to 6.
            var data = xLines.ToList();
            // With fewer than four lines, for example when the block is absent, an empty
            // collection is returned.
            if (data.Count >= 4)
            {
                RoisDTO lFdto = new RoisDTO();
                lFdto.PK = num++;
                lFdto.Title = data[2];
                lfCollection.Add(lFdto);

                lFdto = new RoisDTO();
                lFdto.PK = num++;
                lFdto.Title = data[3];

                lfCollection.Add(lFdto);
            }

            return lfCollection;

        }

        public ObservableCollection<RoisDTO> SelectAll()
        {
            ObservableCollection<RoisDTO> lfCollection = new ObservableCollection<RoisDTO>();
            ResetStream();
            var xLines = Lines(mStreamManager.Reader).TakeWhile(a => string.Compare("@ROIS:", a, true) != 0).Select(line => line);

            // Enumerating the header consumes it from the shared reader, so the next Lines call
            // continues from that point instead of rewinding. A first line other than -995 throws.
            if (int.Parse(xLines.ToList<string>()[0]) == -995)
            {
                // from the current position to find the next @
                var xxLines = Lines(mStreamManager.Reader).TakeWhile(a => !a.Contains("@")).Select(line => line);

                // Every line up to the next one containing "@" becomes an ROI, numbered 1, 2, 3 in
                // file order.
                int num = 1;
                foreach (var str in xxLines)
                {
                    RoisDTO lFdto = new RoisDTO();
                    lFdto.PK = num;
                    num++;
                    lFdto.Title = str;
                    lfCollection.Add(lFdto);
                }
            }
            else
            {
                throw new System.Exception("Wrong file format");
            }

            return lfCollection;
        }
    }
}
