using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using static ResultReader.DAO.DAOExtensions;
using ResultReader.DTO;
using ResultReader.Factories;
using ResultReader.Managers;
using static ResultReader.Managers.StreamReaderSequence;

namespace ResultReader.DAO
{
    class MovieDAO:AbstractDAO
    {
        public MovieDAO(StreamManger sm):base(sm)
        {
        }
        /// <summary>
        /// Does not rewind, so an earlier read must have left the reader at this section. The first
        /// line is a title shared by every row, and each '#n' line sets the ROI key for the rows
        /// after it.
        /// </summary>
        internal ObservableCollection<MovieXDataDTO> SelectAllMovieXData()
        {
            ObservableCollection<MovieXDataDTO> lfCollection = new ObservableCollection<MovieXDataDTO>();

            // load lines that contain x values info and content until find the ydata
            var xLines = Lines(mStreamManager.Reader).TakeWhile(a => !a.Contains("@YDATA-MOVIE:")).Select(line => line).ToList();

            // Rows that come before any '#' line keep ROI key -1.
            int pipePk = -1;

            string title = xLines[0];

            for (int i = 1; i < xLines.Count; i++)
            {
                string line = xLines[i];

                if (line.StartsWith("#"))
                {
                    pipePk = int.Parse(line.Substring(1));
                    continue;
                }

                MovieXDataDTO lfXDataDTO = new MovieXDataDTO();
                lfXDataDTO.MovieRoisPk = pipePk;
                lfXDataDTO.Title = title;

                // Each row needs at least two numbers, the item count and then the pipe length. A
                // row with fewer makes matches[1] throw.
                MatchCollection matches = Regex.Matches(line, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");

                lfXDataDTO.NumberOfDataItemsInSet = int.Parse(matches[0].Value, CultureInfo.InvariantCulture);
                lfXDataDTO.PipeLength = double.Parse(matches[1].Value, CultureInfo.InvariantCulture);

                // Example: 50 items over a length of 12.5 gives 0.25. A count of 0 gives 0 instead
                // of dividing.
                lfXDataDTO.InterDataDistance = lfXDataDTO.NumberOfDataItemsInSet > 0 ? lfXDataDTO.PipeLength / lfXDataDTO.NumberOfDataItemsInSet : 0;

                lfCollection.Add(lfXDataDTO);

            }

            return lfCollection;
        }

        internal MovieTimeDTO SelectMovieTime()
        {
            MovieTimeDTO rstrTimeDto = new MovieTimeDTO();

            // from the current position to find the @XDATA-MOVIE
            var tiLines = Lines(mStreamManager.Reader).TakeWhile(a => !a.Contains("@XDATA-MOVIE:")).Select(line => line).ToList();

            if (tiLines.Count != 2)
                throw new Exception("Faulty @TIME-MOVIE: Section");

            rstrTimeDto.Title = tiLines[0];

            // Drops the first 7 characters, so a title shorter than 7 throws here.
            rstrTimeDto.MovieTimeUnit = tiLines[0].Substring(7);

            MatchCollection matches = Regex.Matches(tiLines[1], @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");

            rstrTimeDto.Start = double.Parse(matches[0].Value, CultureInfo.InvariantCulture);
            rstrTimeDto.End = double.Parse(matches[1].Value, CultureInfo.InvariantCulture);
            rstrTimeDto.Interval = double.Parse(matches[2].Value, CultureInfo.InvariantCulture);

            return rstrTimeDto;
        }

        internal ObservableCollection<MovieTitlesDTO> SelectAllMovieTitles()
        {
            ObservableCollection<MovieTitlesDTO> lfCollection = new ObservableCollection<MovieTitlesDTO>();

            // load lines that contain x values info and content until find the ydata
            var xLines = Lines(mStreamManager.Reader).TakeWhile(a => !a.Contains("@TIME-MOVIE:")).Select(line => line).ToList();

            int pipePk = -1;
            // Numbering restarts at 1 after each '#' line. Titles before any '#' get ROI -1 and Pk
            // values -1, 0, and so on.
            int ind = -1;

            for (int i = 0; i < xLines.Count; i++)
            {
                string line = xLines[i];

                if (line.StartsWith("#"))
                {
                    pipePk = int.Parse(line.Substring(1));
                    ind = 1;
                    continue;
                }

                MovieTitlesDTO lfDto = new MovieTitlesDTO();
                lfDto.MovieRoisPk = pipePk;
                lfDto.Pk = ind++;
                lfDto.Title = line;

                lfCollection.Add(lfDto);

            }

            return lfCollection;
        }

        internal ObservableCollection<MovieRoisDTO> SelectAllMovieRois()
        {
            ResetStream();

            ObservableCollection<MovieRoisDTO> lfCollection = new ObservableCollection<MovieRoisDTO>();

            // from the current position to find the @ROIS-MOVIE
            var xLines = Lines(mStreamManager.Reader).SkipWhile(a => string.Compare("@ROIS-MOVIE:", a, true) != 0).Select(line => line).TakeWhile(a => !a.Contains("@TITLES-MOVIE:")).Select(line => line); ;

            int num = 1;

            var data = xLines.ToList();

            for (int i = 1; i < data.Count; i++)
            {
                MovieRoisDTO lFdto = new MovieRoisDTO();
                lFdto.PipeNumber = data[i];
                lFdto.PK = num++;
                lfCollection.Add(lFdto);
            }

            return lfCollection;

        }

        internal List<string> SelectYDataForMovie(MovieTitlesDTO aMovieTitleDto)
        {
            string yDataKey = string.Format("#{0}, {1}", aMovieTitleDto.MovieRois.PK, aMovieTitleDto.Pk);

            ResetStream();

            IEnumerable<string> ydatalines = Lines(mStreamManager.Reader).SkipWhile(a => string.Compare("@YDATA-MOVIE:", a, true) != 0).Select(line => line)
                .SkipWhile(a => string.Compare(yDataKey, a, true) != 0).Select(line => line);

            // The key line itself contains '#', so it is let through explicitly. Without that,
            // TakeWhile would stop at once and return nothing.
            return ydatalines.TakeWhile(a => (!a.Contains("#") && !a.Contains("@")) || a.Contains(yDataKey)).Select(line => line).ToList();
        }
    }
}
