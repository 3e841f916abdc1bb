using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using ResultReader.DTO;
using ResultReader.Factories;

namespace ResultReader.XMLDAO
{
    /// <summary>
    /// Reads the pipes of the "Variable against distance" table with their points: the results
    /// of one pipe that follow each other with the same y unit form one movie title.
    /// RoisKey and PK count from 0, as SmartResultReader finds the points.
    /// </summary>
    public class MovieXMLDAO : AbstractXMLDAO
    {
        public MovieXMLDAO(XmlReader aReader, Dictionary<string, string> aUnits) : base(aReader, aUnits) { }

        public ObservableCollection<MovieRoisDTO> SelectAll(string eleType)
        {
            ObservableCollection<MovieRoisDTO> lPipes = new ObservableCollection<MovieRoisDTO>();
            if (!MoveTo(eleType, "Variable against distance") || reader.IsEmptyElement)
            {
                return lPipes;
            }
            XYXMLDAO lXYDao = new XYXMLDAO(reader, units);
            MovieRoisDTO lPipe = null;
            ObservableCollection<MovieTitlesDTO> lTitles = new ObservableCollection<MovieTitlesDTO>();
            MovieTitlesDTO lTitle = null;
            string lYUnit = null;
            int lResults = 0;
            while (reader.Read() && !IsEnd(eleType))
            {
                if (IsElement("COMPONENT"))
                {
                    lPipe = new MovieRoisDTO(reader.GetAttribute("label"));
                    lPipe.PK = lPipes.Count;
                    lPipes.Add(lPipe);
                    lTitles = new ObservableCollection<MovieTitlesDTO>();
                    lPipe.Titles = lTitles; // set again at the end of the component, so that the selection counts its titles
                    lTitle = null;
                    lResults = 0;
                }
                else if (IsElement("RESULT") && lPipe != null)
                {
                    string lY = reader.GetAttribute("y_unit");
                    if (lTitle == null || lY != lYUnit)
                    {
                        lTitle = new MovieTitlesDTO();
                        lTitle.Title = AxisTitle(lY);
                        lTitle.Pk = lTitles.Count;
                        lTitle.MovieRois = lPipe;
                        lTitle.MovieRoisPk = lPipe.PK;
                        lTitles.Add(lTitle);
                        lYUnit = lY;
                    }
                    TitlesDTO lGraph = new TitlesDTO();
                    lGraph.Title = reader.GetAttribute("name");
                    lGraph.RoisKey = lPipe.PK;
                    lGraph.PK = lResults++;
                    lGraph.XData = DataDtoFactory.GetXDataDto(AxisTitle(reader.GetAttribute("x_unit")));
                    lGraph.YData = DataDtoFactory.GetYDataDto(lTitle.Title);
                    lGraph.XYData = lXYDao.GetResults("RESULT");
                    lTitle.Add(lGraph);
                }
                else if (IsEnd("COMPONENT"))
                {
                    lPipe.Titles = lTitles;
                }
            }
            return lPipes;
        }
    }
}
