using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using ResultReader.DTO;
using Xunit;
using RR = ResultReader.BO.ResultReader;

namespace ScientificComputing.Tests
{
    public class ResultReaderTests
    {
        /// <summary>
        /// This helper is internal so that other test classes can write their own input files with
        /// it.
        /// </summary>
        internal static string Write(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        // Title and movie objects carry WPF brushes, which Mono lacks: only the XML
        // header, the movie data and the axis rules run here.
        [Fact]
        public void XmlHeaderIsRead_UpToMusValidity()
        {
            // Entries of Basic Information that come after MUS Validity are not read, so Version
            // stays empty.
            var reader = new RR(Write(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<XDSET version=""1.0"">
<TABLE name=""Basic Information"">
  <INFOMATION name=""Title - 1"" value=""Demo""/>
  <INFOMATION name=""Customer"" value=""ACME""/>
  <INFOMATION name=""MUS Validity"" value=""2030""/>
  <INFOMATION name=""Version"" value=""late""/>
</TABLE>
<TABLE name=""Units"">
  <INFOMATION name=""Time"" value=""s""/>
</TABLE>
</XDSET>
"));
            Assert.True(reader.IsXML);
            var dto = reader.LoadResults();
            Assert.True(dto.IsXml);
            // The Units table fills UnitDic. An XML file yields no result groups.
            Assert.Equal(new[] { "Demo", "ACME", "2030", "" }, new[] { dto.ProjectTitle, dto.LicenseOwner, dto.MusValidity, dto.Version });
            Assert.Equal("s", dto.UnitDic["Time"]);
            Assert.Empty(dto.RoisCollection);
        }

        // The distance data of a text file: the values of "#pipe, title", one series per time step along the pipe.
        // A movie title can't be constructed on Mono (its graph list holds brushes): its keys are set as MovieDAO sets them.
        [Fact]
        public void MovieData_OneSeriesPerTimeStep_ForItsPipeAndTitle()
        {
            var title = (MovieTitlesDTO)FormatterServices.GetUninitializedObject(typeof(MovieTitlesDTO));
            // Pipe PK 2 with title Pk 1 selects the "#2, 1" block. Three items over a length of
            // 100 put x at 0, 50 and 100.
            title.MovieRois = new MovieRoisDTO { PK = 2, XData = new ObservableCollection<MovieXDataDTO> { new MovieXDataDTO { NumberOfDataItemsInSet = 3, PipeLength = 100 } } };
            title.Pk = 1;
            var series = new RR(Write(MovieText)).GetMovieDataForTitle(title);
            Assert.Equal(2, series.Count);
            // Each data line of the block is one time step: 1 2 3, then 1.1 2.1 3.1.
            Assert.Equal(new[] { 0, 1, 50, 2, 100, 3, 0, 1.1, 50, 2.1, 100, 3.1 }, series.SelectMany(s => s.SelectMany(p => new[] { p.X, p.Y })));
        }

        internal const string MovieText = "-995\n@YDATA-MOVIE:\n#1, 1\nPressure / bar\n9 9 9\n#2, 1\nPressure / bar\n1.0 2.0 3.0\n1.1 2.1 3.1\n";

        // Each change names its own property, and a listener reading it sees the new value.
        [Fact]
        public void MovieDtos_AnnounceTheirPropertyWithTheNewValue()
        {
            var seen = new System.Collections.Generic.List<string>();
            // ?. gives null when no property carries the announced name, which would show up as
            // "Name=".
            System.ComponentModel.PropertyChangedEventHandler log = (s, e) => seen.Add(e.PropertyName + "=" + s.GetType().GetProperty(e.PropertyName)?.GetValue(s));
            var time = new MovieTimeDTO();
            time.PropertyChanged += log;
            time.Start = 2;
            time.MovieTimeUnit = "hours";
            var title = (MovieTitlesDTO)FormatterServices.GetUninitializedObject(typeof(MovieTitlesDTO));
            title.PropertyChanged += log;
            title.Title = "Pressure / bar";
            var x = new MovieXDataDTO();
            x.PropertyChanged += log;
            x.PipeLength = 100;
            x.InterDataDistance = 5;
            Assert.Equal(new[] { "Start=2", "MovieTimeUnit=hours", "Title=Pressure / bar", "PipeLength=100", "InterDataDistance=5" }, seen);
        }

        // The number patterns take a whole negative or one-digit value, not its sign alone.
        [Theory]
        [InlineData("Single")]
        [InlineData("Decimal")]
        public void NumberPattern_TakesNegativeAndOneDigitValues(string name)
        {
            // GetRawConstantValue needs the pattern to be a const field of RegexPatterns.
            var pattern = (string)typeof(RR).Assembly.GetType("ResultReader.Patterns.RegexPatterns").GetField(name).GetRawConstantValue();
            // Regex.Match returns the first match, so a pattern that took only "-" would fail
            // here.
            Assert.Equal(new[] { "-12.5", "7", "-3", "0.25" }, new[] { "-12.5", "7", "-3", "0.25" }.Select(v => Regex.Match(v, pattern).Value));
        }

        [Fact]
        public void AxisRange_CoversAllSeries_AndIntervalMustBePositive()
        {
            var axis = new AxisDTO();
            // The arguments are passed as (max, min). The axis may pad the range, so only its
            // bounds are checked.
            axis.AddMaxMin(10, 0);
            axis.AddMaxMin(3, -2);
            Assert.True(axis.Start <= -2 && axis.End >= 10 && axis.Interval > 0);
            // Removing the 10..0 series lets End fall below 10 again.
            axis.RemoveMaxMin(10, 0);
            Assert.True(axis.Start <= -2 && axis.End >= 3 && axis.End < 10);

            // The exception type is left open, and only that an interval of 0 is rejected is
            // checked.
            Assert.ThrowsAny<System.Exception>(() => axis.Interval = 0);
        }
    }
}
