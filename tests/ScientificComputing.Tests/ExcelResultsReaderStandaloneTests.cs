/*
 * Checks the results reader on input that needs no WPF brushes: the units and XY points of a Smart
 * Output XML file, the per-time-step distance series OldResultReader builds for a movie title, and
 * the order in which movie DTOs store a value and raise PropertyChanged. The first test shares one
 * XmlReader between two readers. UnitsXMLDAO consumes the Units table first, then the reader is
 * moved to the first RESULT for XYXMLDAO.
 */
extern alias RS2CSV;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using RS2CSV::ResultReader.BO;
using RS2CSV::ResultReader.DTO;
using RS2CSV::ResultReader.XMLDAO;
using Xunit;

namespace ScientificComputing.Tests
{
    public class ExcelResultsReaderStandaloneTests
    {
        // Titles carry WPF brushes, which Mono lacks: the units and points of a Smart Output file run here.
        [Fact]
        public void SmartOutputUnits_AndThePointsOfOneResult()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, @"<?xml version=""1.0"" encoding=""UTF-8""?>
<XDSET version=""1.0"">
<TABLE name=""Basic Information""><INFOMATION name=""MUS Validity"" value=""2030""/></TABLE>
<TABLE name=""Units""><INFOMATION name=""Time"" value=""s""/><INFOMATION name=""Pressure"" value=""bar""/></TABLE>
<TABLE name=""Variable against time"">
  <COMPONENT name=""TP3"" label=""North"" value=""2"">
    <RESULT name=""Pressure"" x_unit=""Time"" y_unit=""Pressure""><POINT x=""0.0"" y=""1.0""/><POINT x=""0.5"" y=""1.5""/></RESULT>
    <RESULT name=""Flow"" x_unit=""Time"" y_unit=""Pressure""><POINT x=""0.0"" y=""9""/></RESULT>
  </COMPONENT>
</TABLE>
</XDSET>
");
            using (XmlReader reader = XmlReader.Create(path))
            {
                // GetUnits maps each INFOMATION name of the Units table to its value: Time to s,
                // Pressure to bar.
                var units = new UnitsXMLDAO(reader, null).GetUnits();
                Assert.Equal("s", units["Time"]);
                Assert.Equal("bar", units["Pressure"]);

                // Moves the shared reader on to the first RESULT, the Pressure result of TP3;
                // false would mean that no RESULT follows.
                Assert.True(reader.ReadToFollowing("RESULT"));
                var points = new XYXMLDAO(reader, units).GetResults("RESULT");
                // The expected x, y pairs are only (0, 1) and (0.5, 1.5), so GetResults must stop
                // at the end of that RESULT and not read the (0, 9) of Flow.
                Assert.Equal(new[] { 0.0, 1.0, 0.5, 1.5 }, points.SelectMany(p => new[] { p.X, p.Y }));
            }
        }

        // The data of the distance CSVs of a text file (a movie title can't be constructed on Mono, see ResultReaderTests).
        [Fact]
        public void TextMovieData_OneSeriesPerTimeStep_ForItsPipeAndTitle()
        {
            var title = (MovieTitlesDTO)FormatterServices.GetUninitializedObject(typeof(MovieTitlesDTO));
            // One x-data set of 3 items over a pipe of length 100 gives the distances 0, 50 and
            // 100 of the expected series, 100 / (3 - 1) = 50 apart.
            title.MovieRois = new MovieRoisDTO { PK = 2, XData = new ObservableCollection<MovieXDataDTO> { new MovieXDataDTO { NumberOfDataItemsInSet = 3, PipeLength = 100 } } };
            title.Pk = 1;
            var series = new OldResultReader(ResultReaderTests.Write(ResultReaderTests.MovieText)).GetMovieDataForTitle(title);
            // Two time steps give two series, with y values 1, 2, 3 and then 1.1, 2.1, 3.1.
            Assert.Equal(2, series.Count);
            Assert.Equal(new[] { 0, 1, 50, 2, 100, 3, 0, 1.1, 50, 2.1, 100, 3.1 }, series.SelectMany(s => s.SelectMany(p => new[] { p.X, p.Y })));
        }

        // A listener of a movie DTO reads the new value when it is told of a change.
        [Fact]
        public void MovieDTOs_StoreTheValueBeforeRaisingPropertyChanged()
        {
            var seen = new List<string>();
            // The handler reads the property by reflection when the event arrives, so an entry
            // shows the new value only if the setter stored it before raising PropertyChanged.
            PropertyChangedEventHandler read = (s, e) => seen.Add(e.PropertyName + "=" + s.GetType().GetProperty(e.PropertyName).GetValue(s));
            var title = (MovieTitlesDTO)FormatterServices.GetUninitializedObject(typeof(MovieTitlesDTO));
            var time = new MovieTimeDTO();
            var xData = new MovieXDataDTO();
            title.PropertyChanged += read;
            time.PropertyChanged += read;
            xData.PropertyChanged += read;

            title.Pk = 3; title.MovieRoisPk = 2; title.Title = "Pressure / bar";
            time.Title = "Time / s"; time.Start = 1; time.End = 9; time.Interval = 2;
            xData.MovieRoisPk = 2; xData.Title = "Distance / m"; xData.NumberOfDataItemsInSet = 3; xData.PipeLength = 100;

            // One event per assignment, in assignment order; Title appears three times because
            // each of the three DTOs has one.
            Assert.Equal(new[] { "Pk=3", "MovieRoisPk=2", "Title=Pressure / bar", "Title=Time / s", "Start=1", "End=9", "Interval=2",
                "MovieRoisPk=2", "Title=Distance / m", "NumberOfDataItemsInSet=3", "PipeLength=100" }, seen);
        }
    }
}
