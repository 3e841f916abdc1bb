/*
 * Reads a results file through StreamManger and the DAO classes into a ResultsDTO that holds ROI
 * results and movie results, and links each child back to that ResultsDTO. LoadResults gets the
 * ROIs and their titles on one stream. GetMovieResults then opens its own stream, reads the movie
 * ROIs, titles, X data and time, and uses GetMovieDataForTitle to split each title's raw values
 * into one column per time step. Point data for a single ROI title is read later, on demand, by
 * GetPointsForTitle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ResultReader.DAO;
using ResultReader.DTO;
using ResultReader.Managers;
using ResultReader.Factories;
using System.Globalization;

namespace ResultReader.BO
{
    public class OldResultReader : ResultReader
    {
        /// <summary>
        /// Kept here because the base class stores its own copy privately. Every read opens a new
        /// StreamManger on this path.
        /// </summary>
        private string mFilePath = "";
        public OldResultReader(String aFilePath) : base(aFilePath) 
        {
            mFilePath = aFilePath;
        }

        public override ResultsDTO LoadResults()
        {
            ResultsDTO rDto = new ResultsDTO();
            rDto.FilePath = mFilePath;
            ObservableCollection<RoisDTO> lRoisDtoList = new ObservableCollection<global::ResultReader.DTO.RoisDTO>();
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                RoisDAO rDao = new RoisDAO(sm);
                lRoisDtoList = rDao.SelectAll();
                foreach(RoisDTO lRoisDto in lRoisDtoList)
                {
                    lRoisDto.Results = rDto;
                }
                // Titles are loaded on the same open stream after the ROI list, so each ROI gets
                // its own title collection.
                SelectAllTitles(lRoisDtoList,sm);
                // The movie part is read through a second StreamManger, opened inside
                // GetMovieResults while this one is still open.
                rDto.MovieRoisCollection = GetMovieResults();
                foreach (MovieRoisDTO lmrDto in rDto.MovieRoisCollection)
                {
                    lmrDto.Results = rDto;
                }
            }
            rDto.RoisCollection = lRoisDtoList;
            return rDto;
        }

        public override TitlesDTO GetPointsForTitle(TitlesDTO aDto)
        {
            
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                XDataDAO xDao = new XDataDAO(sm);
                AxisDTO axis = xDao.Select();
                aDto.XData = axis;

                YDataDAO yDao = new YDataDAO(sm);
                aDto.YData = yDao.GetYForTitle(aDto);
            }
                
            return aDto;
        }

        protected ObservableCollection<MovieRoisDTO> GetMovieResults()
        {
            ObservableCollection<MovieRoisDTO> lmrDtoList = null;
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                MovieDAO lmrDao = new MovieDAO(sm);
                lmrDtoList = lmrDao.SelectAllMovieRois();
                // Titles, time and X data are read only when at least one movie ROI exists;
                // otherwise the empty list is returned as is.
                if (lmrDtoList.Count > 0)
                {
                    ObservableCollection<MovieTitlesDTO> movieTitlesList = lmrDao.SelectAllMovieTitles();
                    MovieTimeDTO movieTime = lmrDao.SelectMovieTime();
                    ObservableCollection<MovieXDataDTO> movieXDataList = lmrDao.SelectAllMovieXData();

                    //link titles with objects in lmrDtoLists
                    foreach (var lmrDto in lmrDtoList)
                    {
                        // Gives each movie ROI only the titles and X data whose MovieRoisPk equals
                        // its PK. It also lets each title reach back to its ROI, which
                        // GetMovieDataForTitle needs.
                        setTitles(movieTitlesList, lmrDto);
                        setXData(movieXDataList, lmrDto);
                        lmrDto.Time = movieTime;
                    }

                    double timeInterval = movieTime.Interval;
 
                    foreach (var mTitle in movieTitlesList)
                    {
           
                        // Time restarts at Start for each title and grows by Interval per column.
                        // With Start 0 and Interval 0.5, the columns are labelled 0, 0.5, 1 and so
                        // on, each followed by the time title. The format keeps at most two
                        // decimals.
                        double time = movieTime.Start;
                        foreach (var xyCol in GetMovieDataForTitle(mTitle))
                        {
                            TitlesDTO lTitle = new TitlesDTO();
                            lTitle.isHighLowNotSet = true;
                            lTitle.Title = String.Format("{0:0.##} {1}", time, movieTime.Title);
                            time += timeInterval;
                            lTitle.XYData = xyCol;
                            

                            lTitle.YData = DataDtoFactory.GetYDataDto(mTitle.Title);
                            // The X axis comes from the first X data entry of the title's movie
                            // ROI and is reset to start at 0.
                            lTitle.XData = DataDtoFactory.GetXDataDto(mTitle.MovieRois.XData[0].Title);
                            lTitle.XData.Start = 0;
                            mTitle.Add(lTitle);
                            
                        }
                    }

                }
            }

            return lmrDtoList;
            
        }

        private static void setXData(ObservableCollection<MovieXDataDTO> movieXDataList, MovieRoisDTO lmrDto)
        {
            var xDataListFromMovieXDataList = new ObservableCollection<MovieXDataDTO>(movieXDataList.Where(x => x.MovieRoisPk == lmrDto.PK));
            lmrDto.XData = xDataListFromMovieXDataList;
        }

        private static void setTitles(ObservableCollection<MovieTitlesDTO> movieTitlesList, MovieRoisDTO lmrDto)
        {
            var titlesListFromMovieTitlesList = new ObservableCollection<MovieTitlesDTO>(movieTitlesList.Where(x => x.MovieRoisPk == lmrDto.PK));
            lmrDto.Titles = titlesListFromMovieTitlesList;
            foreach (var mTitle in titlesListFromMovieTitlesList)
            {
                mTitle.MovieRois = lmrDto;
            }
        }

        public MovieDTO GetMovieForTitle(MovieTitlesDTO aDto)
        {
            MovieDTO rMdto = null;
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                MovieDAO mDao = new MovieDAO(sm);
            }

                return rMdto;
        }

        private void SelectAllTitles(ObservableCollection<RoisDTO> lRoisDtoList,StreamManger sm)
        {
            TitleDAO lTitleDao = new TitleDAO(sm);
            foreach (RoisDTO roisDto in lRoisDtoList)
            {
                roisDto.Titles = lTitleDao.SelectAllForRois(roisDto);
            }
        }


        /// <summary>
        /// Builds one list of points per time step. X positions are spread evenly along the pipe
        /// length, and Y values are taken in file order from the movie's raw data.
        /// </summary>
        public List<ObservableCollection<XYDto>> GetMovieDataForTitle(MovieTitlesDTO lDto)
        {
            List<ObservableCollection<XYDto>> rs = new List<ObservableCollection<XYDto>>();

            int numberOfYData = lDto.MovieRois.XData[0].NumberOfDataItemsInSet;
            double pipelen = lDto.MovieRois.XData[0].PipeLength;

            List<double> xVals = new List<double>();

            // For a pipe length of 10 with 5 items per set, space is 2.5 and the X values are 0,
            // 2.5, 5, 7.5 and 10.
            double space = pipelen / (numberOfYData - 1);
            xVals.Add(0);
            for (int i = 1; i < numberOfYData; i++)
            {
                xVals.Add(xVals[i - 1] + space);
            }


            using (StreamManger sm = new StreamManger(mFilePath))
            {
                MovieDAO mDao = new MovieDAO(sm);
                List<string> allData = mDao.SelectYDataForMovie(lDto);
                StringBuilder sb = new StringBuilder();
                // The first two strings returned for the movie are skipped. The rest are joined
                // with spaces so that numbers from separate strings stay apart.
                for (int i = 2; i < allData.Count; i++)
                {
                    sb.Append(allData[i]);
                    sb.Append(" ");
                }

                // Matches signed integers and decimals, with no exponent form. Values are parsed
                // with the invariant culture, so the dot is the decimal separator whatever the
                // machine's locale.
                MatchCollection mc = Regex.Matches(sb.ToString(), @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");

                int counter = 0;
                ObservableCollection<XYDto> xyColumn = new ObservableCollection<XYDto>();
                foreach (Match match in mc)
                {
                    XYDto lDt = new XYDto();
                    lDt.Y = double.Parse(match.Value, CultureInfo.InvariantCulture);
                    lDt.X = xVals[counter];
                    xyColumn.Add(lDt);
                    counter++;
                    // Each full set of numberOfYData values closes a column. With 5 items per set,
                    // 12 numbers give two columns, and the last two values are not added to the
                    // result.
                    if (counter == numberOfYData)
                    {
                        rs.Add(xyColumn);
                        xyColumn = new ObservableCollection<XYDto>();
                        counter = 0;
                    }


                }
            }


            return rs;
        }
    }
}
