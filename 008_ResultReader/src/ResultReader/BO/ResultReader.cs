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

        private static void setXData(ObservableCollection<MovieXDataDTO> l3, MovieRoisDTO lmrDto)
        {
            var xDataListFromMovieXDataList = new ObservableCollection<MovieXDataDTO>(l3.Where(x => x.MovieRoisPk == lmrDto.PK));
            lmrDto.XData = xDataListFromMovieXDataList;
        }

        private static void setTitles(ObservableCollection<MovieTitlesDTO> l2, MovieRoisDTO lmrDto)
        {
            var titlesListFromMovieTitlesList = new ObservableCollection<MovieTitlesDTO>(l2.Where(x => x.MovieRoisPk == lmrDto.PK));
            lmrDto.Titles = titlesListFromMovieTitlesList;
            foreach (var mTitle in titlesListFromMovieTitlesList)
            {
                mTitle.MovieRois = lmrDto;
            }
        }
    }
}
