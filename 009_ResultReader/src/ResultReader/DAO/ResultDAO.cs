/*
 * Reads the header block of a result file, the lines before "@ROIS:", into a ResultsDTO. The
 * stream is rewound first, so this read does not depend on where earlier DAO calls left the shared
 * reader.
 */
using ResultReader.DTO;
using System.Linq;
using static ResultReader.DAO.AbstractDAO;
using static ResultReader.Managers.StreamReaderSequence;

namespace ResultReader.DAO
{
    class ResultDAO:AbstractDAO
    {
        public ResultDAO(Managers.StreamManger sm) : base(sm)
        {
        }
        public ResultsDTO Select()
        {
            ResultsDTO lfResult = new ResultsDTO();
            ResetStream();

            // Materialised with ToList so the header is read once; "@ROIS:" must match the whole
            // line, ignoring case.
            var xLines = Lines(mStreamManager.Reader).
                TakeWhile(a => string.Compare("@ROIS:", a, true) != 0)
                .Select(line => line).ToList();

            // The first header line is a format marker and must parse as an integer, or int.Parse
            // throws; indexing throws if the file opens with "@ROIS:". Any marker other than -995
            // returns the DTO without these fields being set here.
            if (int.Parse(xLines[0]) == -995)
            {
                // Fields start empty so that keys missing from the header read as empty strings.
                lfResult.LicenseOwner = string.Empty;
                lfResult.LicenseType = string.Empty;
                lfResult.KeyNumber = string.Empty;
                lfResult.MusValidity = string.Empty;
                lfResult.Version = string.Empty;
                lfResult.ProjectTitle = string.Empty;

                foreach (var str in xLines)
                {
                    if (str.IndexOf(':') > 0)
                    {
                        // Splits at the first colon only, so "Project Title: Tank A: stage 2"
                        // gives key "Project Title" and value "Tank A: stage 2"; IndexOf > 0 skips
                        // lines that begin with a colon.
                        string[] strArr = str.Split(new[] { ':' }, 2);

                        if (strArr.Count() == 2)
                        {
                            // Keys are compared exactly, case included, after trimming; unknown
                            // keys are ignored and a repeated key keeps its last value.
                            switch (strArr[0].Trim())
                            {
                                case "Licence Owner":
                                    lfResult.LicenseOwner = strArr[1].Trim();
                                    break;
                                case "Licence Type":
                                    lfResult.LicenseType = strArr[1].Trim();
                                    break;
                                case "Key Number":
                                    lfResult.KeyNumber = strArr[1].Trim();
                                    break;
                                case "MUS Validity":
                                    lfResult.MusValidity = strArr[1].Trim();
                                    break;
                                case "Version No.":
                                    lfResult.Version = strArr[1].Trim();
                                    break;
                                case "Project Title":
                                    lfResult.ProjectTitle = strArr[1].Trim();
                                    break;
                            }
                        }
                    } 
                }
            }

            return lfResult;

        }
    }
}
