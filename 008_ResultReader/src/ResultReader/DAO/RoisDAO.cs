/*
 * Reads the ROI list from the start of the file. The lines before the @ROIS: line are a header
 * whose first line must be the integer -995. The lines after it, up to the first line containing
 * @, become RoisDTO entries numbered from 1.
 */
using ResultReader.DTO;
using ResultReader.Managers;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ResultReader.DAO
{
    class RoisDAO : AbstractDAO
    {
        public RoisDAO(StreamManger sm) : base(sm)
        {
        }

        public ObservableCollection<RoisDTO> SelectAll()
        {
            ObservableCollection<RoisDTO> rois = new ObservableCollection<RoisDTO>();
            ResetStream();
            var headerLines = from line1 in mStreamManager.Reader.Lines()
                                   .TakeWhile(a => String.Compare("@ROIS:", a, true) != 0)
                               select line1;
            // A non-numeric first header line makes Int32.Parse throw, and an empty header makes
            // the index throw, both before the format check is reached.
            if (Int32.Parse(headerLines.ToList()[0]) == -995)
            {
                var restOfLines = from line in mStreamManager.Reader.Lines()
                                      .TakeWhile(a => !a.Contains("@"))
                                  select line;
                int key = 1;
                foreach (String s in restOfLines)
                {
                    RoisDTO roisDTO = new RoisDTO();
                    roisDTO.PK = key;
                    key++;
                    roisDTO.Title = s;
                    rois.Add(roisDTO);
                }
            }
            else
            {
                throw new Exception("Wrong file format");
            }

            return rois;
        }
    }
}
