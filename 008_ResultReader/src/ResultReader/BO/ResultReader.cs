/*
 * Declares the shared contract for result file readers, which receive the file path at
 * construction. A subclass loads the whole results tree with LoadResults and fills in point data
 * for one title with GetPointsForTitle.
 */
using System.Collections.ObjectModel;
using System.Linq;
using ResultReader.DTO;

namespace ResultReader.BO
{
    public abstract class ResultReader
    {
        public abstract ResultsDTO LoadResults();
        public abstract TitlesDTO GetPointsForTitle(TitlesDTO aDto);

        private string mFilePath = "";
        public ResultReader(string aFilePath)
        {
            mFilePath = aFilePath;
        }

        /// <summary>
        /// These helpers match movie X data and titles to a movie ROI by comparing MovieRoisPk with
        /// the ROI's PK. Being private, they can be called only from within this class.
        /// </summary>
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
    }
}
