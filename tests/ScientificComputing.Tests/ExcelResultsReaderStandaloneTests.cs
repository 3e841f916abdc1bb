extern alias RS2CSV;
using System.IO;
using System.Linq;
using System.Xml;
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
                var units = new UnitsXMLDAO(reader, null).GetUnits();
                Assert.Equal("s", units["Time"]);
                Assert.Equal("bar", units["Pressure"]);

                Assert.True(reader.ReadToFollowing("RESULT"));
                var points = new XYXMLDAO(reader, units).GetResults("RESULT");
                Assert.Equal(new[] { 0.0, 1.0, 0.5, 1.5 }, points.SelectMany(p => new[] { p.X, p.Y }));
            }
        }
    }
}
