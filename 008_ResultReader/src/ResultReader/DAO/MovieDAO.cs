/*
 * Parses the movie block of a result file into DTOs, one section at a time: ROI pipe names up to
 * @TITLES-MOVIE:, titles grouped under #n lines up to @TIME-MOVIE:, a two-line time section up to
 * @XDATA-MOVIE:, and x-data rows up to @YDATA-MOVIE:. Only SelectAllMovieRois and
 * SelectYDataForMovie rewind the shared stream. The other three read on from wherever the reader
 * stands, so they depend on being called in section order. Numbers are pulled from lines with one
 * regex and parsed with the invariant culture.
 */
using ResultReader.DTO;
using ResultReader.Managers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ResultReader.DAO
{
    class MovieDAO : AbstractDAO
    {
        public MovieDAO(StreamManger sm) : base(sm)
        {
        }

        /// <summary>
        /// The first collected line is the title shared by every row, and an empty section makes
        /// list[0] throw. Rows met before any #n line keep MovieRoisPk -1.
        /// </summary>
        internal ObservableCollection<MovieXDataDTO> SelectAllMovieXData()
        {
            ObservableCollection<MovieXDataDTO> movieXDatas = new ObservableCollection<MovieXDataDTO>();
            List<String> list = (from line in mStreamManager.Reader.Lines()
                                     .TakeWhile(a => !a.Contains("@YDATA-MOVIE:"))
                                 select line).ToList();
            int movieRoisPk = -1;
            String title = list[0];

            for (int i = 1; i < list.Count; i++)
            {
                String line = list[i];
                if (line.StartsWith("#"))
                {
                    movieRoisPk = Int32.Parse(line.Substring(1));
                    continue;
                }

                MovieXDataDTO movieXData = new MovieXDataDTO();
                movieXData.MovieRoisPk = movieRoisPk;
                movieXData.Title = title;
                // Only the first two numeric tokens are used: for "12 3.5" the count is 12 and the
                // pipe length is 3.5. Fewer than two tokens makes the index throw.
                MatchCollection matches = Regex.Matches(line, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");

                movieXData.NumberOfDataItemsInSet = Int32.Parse(matches[0].Value, CultureInfo.InvariantCulture);
                movieXData.PipeLength = Double.Parse(matches[1].Value, CultureInfo.InvariantCulture);

                movieXDatas.Add(movieXData);
            }
            return movieXDatas;
        }

        internal MovieTimeDTO SelectMovieTime()
        {
            MovieTimeDTO movieTimeDTO = new MovieTimeDTO();

            List<String> list = (from line in mStreamManager.Reader.Lines()
                                     .TakeWhile(a => !a.Contains("@XDATA-MOVIE:"))
                                 select line).ToList();

            // Exactly two lines are accepted: a title line and one value line.
            if (list.Count != 2)
            {
                throw new Exception("Faulty @TIME-MOVIE: Section");
            }

            movieTimeDTO.Title = list[0];
            // The value line must hold at least three numbers, read in order as start, end and
            // interval; for example, "0 10 0.5" gives 0, 10 and 0.5.
            MatchCollection matches = Regex.Matches(list[1], @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");

            movieTimeDTO.Start = Double.Parse(matches[0].Value, CultureInfo.InvariantCulture);
            movieTimeDTO.End = Double.Parse(matches[1].Value, CultureInfo.InvariantCulture);
            movieTimeDTO.Interval = Double.Parse(matches[2].Value, CultureInfo.InvariantCulture);

            return movieTimeDTO;
        }

        internal ObservableCollection<MovieTitlesDTO> SelectAllMovieTitles()
        {
            ObservableCollection<MovieTitlesDTO> titles = new ObservableCollection<MovieTitlesDTO>();

            List<String> list = (from line in mStreamManager.Reader.Lines()
                                     .TakeWhile(a => !a.Contains("@TIME-MOVIE:"))
                                 select line).ToList();
            int movieRoisPk = -1;
            int pk = -1;

            // Pk restarts at 1 after each #n line, so "#2", "A", "B", "#3", "C" yields (2,1,A),
            // (2,2,B), (3,1,C). Titles before any #n line get MovieRoisPk -1 and Pk -1, 0 and so
            // on.
            for (int i = 0; i < list.Count; i++)
            {
                String line = list[i];
                if (line.StartsWith("#"))
                {
                    movieRoisPk = Int32.Parse(line.Substring(1));
                    pk = 1;
                    continue;
                }

                MovieTitlesDTO movieTitle = new MovieTitlesDTO();
                movieTitle.MovieRoisPk = movieRoisPk;
                movieTitle.Pk = pk++;
                movieTitle.Title = line;
                titles.Add(movieTitle);
            }

            return titles;
        }

        internal ObservableCollection<MovieRoisDTO> SelectAllMovieRois()
        {
            ResetStream();

            ObservableCollection<MovieRoisDTO> movieRois = new ObservableCollection<MovieRoisDTO>();

            // SkipWhile keeps the @ROIS-MOVIE: line itself, matched whole and case-insensitively,
            // so it becomes list[0] and the loop starts at 1. PKs then run 1, 2, 3 over the pipe
            // names.
            var linesBefore = from line in
                              (from line1 in mStreamManager.Reader.Lines()
                                   .SkipWhile(a => String.Compare("@ROIS-MOVIE:", a, true) != 0)
                               select line1).TakeWhile(a => !a.Contains("@TITLES-MOVIE:"))
                              select line;
            int pk = 1;
            var list = linesBefore.ToList();
            for (int i = 1; i < list.Count; i++)
            {
                MovieRoisDTO movieRoisDTO = new MovieRoisDTO();
                movieRoisDTO.PipeNumber = list[i];
                movieRoisDTO.PK = pk++;
                movieRois.Add(movieRoisDTO);
            }

            return movieRois;
        }

        internal List<string> SelectYDataForMovie(MovieTitlesDTO aMovieTitleDto)
        {
            // The key joins the ROI PK and the title Pk; for example, ROI 2 and title 3 give "#2,
            // 3".
            String yDataKey = string.Format("#{0}, {1}", aMovieTitleDto.MovieRois.PK, aMovieTitleDto.Pk);

            ResetStream();
            var betweenYData = from line1 in (from line in
                                                  (
                                                      from line2 in mStreamManager.Reader.Lines()
                                                          .SkipWhile(a => String.Compare("@YDATA-MOVIE:", a, true) != 0)
                                                      select line2)
                                              select line).SkipWhile(a => String.Compare(yDataKey, a, true) != 0)
                               select line1;

            // The key line passes because it contains the key, so it is the first returned line.
            // The run then ends at the first line holding # or @ that is not the key.
            Func<String, bool> check = delegate(string av) { return (!av.Contains("#") && !av.Contains("@")) || av.Contains(yDataKey); };

            var foundYdata = from line in (
                                 from line1 in betweenYData.TakeWhile(check)
                                 select line1)
                             select line;

            return foundYdata.ToList();
        }
    }
}
