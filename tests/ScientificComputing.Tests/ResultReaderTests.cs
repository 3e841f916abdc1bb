using System.IO;
using ResultReader.DTO;
using Xunit;
using RR = ResultReader.BO.ResultReader;

namespace ScientificComputing.Tests
{
    public class ResultReaderTests
    {
        internal static string Write(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        // Title and movie objects carry WPF brushes, which Mono lacks: only the XML
        // header and the axis rules run here.
        [Fact]
        public void XmlHeaderIsRead_UpToMusValidity()
        {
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
            Assert.Equal(new[] { "Demo", "ACME", "2030", "" }, new[] { dto.ProjectTitle, dto.LicenseOwner, dto.MusValidity, dto.Version });
            Assert.Equal("s", dto.UnitDic["Time"]);
            Assert.Empty(dto.RoisCollection);
        }

        [Fact]
        public void AxisRange_CoversAllSeries_AndIntervalMustBePositive()
        {
            var axis = new AxisDTO();
            axis.AddMaxMin(10, 0);
            axis.AddMaxMin(3, -2);
            Assert.True(axis.Start <= -2 && axis.End >= 10 && axis.Interval > 0);
            axis.RemoveMaxMin(10, 0);
            Assert.True(axis.Start <= -2 && axis.End >= 3 && axis.End < 10);

            Assert.ThrowsAny<System.Exception>(() => axis.Interval = 0);
        }
    }
}
