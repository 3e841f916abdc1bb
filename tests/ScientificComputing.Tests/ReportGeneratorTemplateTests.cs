/*
 * Checks ReportGeneratorTemplate against one shared host document. A results file is loaded into
 * the static XMLManager and embedded as a custom XML part. It then becomes an XDSET tree of DTOs
 * tied to that part's id, after which content controls are inserted for its nodes or UpdateReport
 * merges in a newer file. XMLManager holds one file at a time, so each test initialises it first.
 * The host keeps parts and controls from earlier tests, so control counts are taken by Guid tag or
 * as a difference.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using ReportGeneratorTemplate;
using ReportGeneratorTemplate.DocumentCreators;
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.Extensions;
using ReportGeneratorTemplate.Factories;
using ReportGeneratorTemplate.Lists;
using Xunit;

namespace ScientificComputing.Tests
{
    public class ReportGeneratorTemplateTests
    {
        // The document the host creates once; the customization keeps it in Globals.
        private static readonly Lazy<ThisDocument> Host = new Lazy<ThisDocument>(() =>
        {
            // Runs once on first use of Host; Initialize goes through IEntryPoint, and results
            // starts empty so each Open adds one report.
            var doc = new ThisDocument();
            ((IEntryPoint)doc).Initialize();
            doc.results = new SObservableCollection<XDSET>();
            return doc;
        });

        private const string Pipes = "/XDSET/RESOURCE[@name = \"Pipes\"]";

        /// <summary>
        /// Every file has the same layout: title fills the Title-1 INFO and otherInfo adds root
        /// INFOs after it. flowDescription becomes the Flow PARAM's DESCRIPTION, lastCell the Flow
        /// cell of row P2, and nested goes inside Pipes after its table. Units maps m3/h to m³/h.
        /// </summary>
        private static string WriteResults(string title, string flowDescription, string otherInfo, string lastCell, string nested = "")
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file,
                "<XDSET version=\"1.0\"><DESCRIPTION> Ring main </DESCRIPTION>" +
                "<INFO name=\"Title-1\" value=\"" + title + "\"/>" + otherInfo +
                "<RESOURCE name=\"Units\"><INFO name=\"m3/h\" value=\"m³/h\"/><TABLE name=\"Legend\"/></RESOURCE>" +
                "<RESOURCE name=\"Pipes\"><INFO name=\"Count\" value=\"2\"/>" +
                "<PARAM name=\"Flow\" value=\"12.5\" unit=\"m3/h\"><DESCRIPTION>" + flowDescription + "</DESCRIPTION></PARAM>" +
                "<TABLE name=\"Results\"><DESCRIPTION>Pipe results</DESCRIPTION><FIELD name=\"Pipe\"/><FIELD name=\"Flow\" unit=\"m3/h\"/>" +
                "<TR><TD>P1</TD><TD>1.5</TD></TR><TR><TD>P2</TD><TD>" + lastCell + "</TD></TR></TABLE>" + nested + "</RESOURCE></XDSET>");
            return file;
        }

        // SimpleReportCreator.OpenReport's steps; its XMLManager.GetRoot needs WPF (for its error box), not on Mono.
        private static XDSET Open(string file)
        {
            XMLManager.Initialise(file);
            // The part is added and made current before the DTOs are built, because CreateXdset
            // receives its id; the report joins results last.
            string id = Host.Value.AddCustomXmlPartToDictionary(XMLManager.Document.Root.ToString());
            Host.Value.SetCurrentXMLId(id);
            XDSET report = DTOCreationFactory.CreateXdset(XMLManager.GetRootElement(), id, file);
            Host.Value.results.Add(report);
            return report;
        }

        private static string PartText(XDSET report, string xpath)
        {
            // Queries the report's own part; null when the XPath matches nothing, which is how
            // removals are checked.
            var node = Host.Value.CustomXMLParts.SelectByID(report.Id).DocumentElement.SelectSingleNode(xpath);
            return node == null ? null : node.Text;
        }

        [Fact]
        public void OpenReport_BuildsTheTreeOfTheFileAndEmbedsIt()
        {
            XDSET report = Open(WriteResults("Plant A", "Inlet flow", "<INFO name=\"Date\" value=\"2024\"/>", "2.5"));

            Assert.Equal("Ring main", report.Description);
            // Only the root INFOs, in file order; the INFO inside Units belongs to that resource.
            Assert.Equal(new[] { "Title-1", "Date" }, report.Information.Select(i => i.Name));
            Assert.Equal(new[] { "Units", "Pipes" }, report.Resources.Select(r => r.Name));
            RESOURCE pipes = report.Resources[1];
            Assert.Equal("Count", pipes.Informations.Single().Name);
            PARAM flow = pipes.Parameters.Single();
            Assert.Equal(new[] { "12.5", "m3/h", "Inlet flow" }, new[] { flow.Value, flow.Unit, flow.Description });
            TABLE table = pipes.Tables.Single();
            Assert.Equal("Pipe results", table.Description);
            Assert.Equal(new[] { "Pipe", "Flow" }, table.Fields.Select(f => f.Name));
            Assert.Equal(2, table.TRs.Count);
            // A TR has no name, so it is addressed by position, [2] for the second row, under the
            // table named by @name.
            Assert.Equal(Pipes + "/TABLE[@name = \"Results\"]/TR[2]", table.TRs[1].XPath);
            TD cell = table.TRs[1].TDs[1];
            // The cell's Field is the FIELD of the same column, Flow for the second cell.
            Assert.Equal(new[] { "2.5", "Flow" }, new[] { cell.Value, cell.Field.Name });
            Assert.Equal("Plant A", PartText(report, "/XDSET/INFO[@name = \"Title-1\"]/@value"));
            Assert.Equal("2.5", PartText(report, cell.XPath));
        }

        [Fact]
        public void InsertResource_BindsParameterWithItsUnitAndTableCells()
        {
            XDSET report = Open(WriteResults("Plant A", "Inlet flow", "", "2.5"));
            RESOURCE pipes = report.Resources[1];
            var creator = new SimpleReportCreator();

            creator.InsertResource(pipes.Parameters[0]);
            // All three controls inserted for the parameter carry its Guid as tag.
            Assert.Equal(3, Host.Value.SelectContentControlsByTag(pipes.Parameters[0].Guid).Count);

            TABLE table = pipes.Tables[0];
            creator.InsertResource(table);
            // the description; a header cell per field, the second with its unit
            Assert.Equal(new[] { 1, 1, 2 }, new[] { table.Guid, table.Fields[0].Guid, table.Fields[1].Guid }
                .Select(tag => Host.Value.SelectContentControlsByTag(tag).Count));
            // Four cells, each bound by exactly one control tagged with its Guid.
            Assert.All(table.TRs.SelectMany(tr => tr.TDs),
                td => Assert.Equal(1, Host.Value.SelectContentControlsByTag(td.Guid).Count));
        }

        [Fact]
        public void UpdateReport_RefreshesValuesRemovesWhatIsGoneAndAddsWhatIsNew()
        {
            // A Pumps resource nested inside Pipes; its placeholders take the count and Head
            // values of the old and new files.
            const string Pumps = "<RESOURCE name=\"Pumps\"><INFO name=\"PumpCount\" value=\"{0}\"/><PARAM name=\"Head\" value=\"{1}\"/></RESOURCE>";
            XDSET report = Open(WriteResults("Plant A", "Inlet flow", "<INFO name=\"Date\" value=\"2024\"/>", "2.5", string.Format(Pumps, 1, 10)));
            // The newer file changes the title and pads the flow description with newlines and
            // spaces. It also replaces Date with Author and changes the last cell and both Pumps
            // values.
            string newer = WriteResults("Plant B", "\n    Outlet flow\n  ", "<INFO name=\"Author\" value=\"QA\"/>", "3.5", string.Format(Pumps, 2, 20));

            new SimpleReportCreator().UpdateReport(report, newer);

            // Date is gone and Author follows Title-1, in the DTOs and in the part alike.
            Assert.Equal(new[] { "Title-1", "Author" }, report.Information.Select(i => i.Name));
            Assert.Equal("Plant B", report.Information[0].Value);
            Assert.Equal("Plant B", PartText(report, "/XDSET/INFO[@name = \"Title-1\"]/@value"));
            Assert.Null(PartText(report, "/XDSET/INFO[@name = \"Date\"]"));
            Assert.Equal("QA", PartText(report, "/XDSET/INFO[@name = \"Author\"]/@value"));
            PARAM flow = report.Resources[1].Parameters.Single();
            // The DTO holds the description without its padding; the part's text is compared after
            // Trim.
            Assert.Equal("Outlet flow", flow.Description);
            Assert.Equal("Outlet flow", PartText(report, flow.XPath + "/DESCRIPTION").Trim());
            Assert.Single(report.Resources[0].Tables); // a table without a description is replaced, not added again
            TABLE table = report.Resources[1].Tables.Single();
            Assert.Equal("3.5", table.TRs[1].TDs[1].Value);
            Assert.Equal("3.5", PartText(report, table.TRs[1].TDs[1].XPath));
            // The nested resource is updated in place: count 2 and Head 20.
            RESOURCE pumps = report.Resources[1].Resources.Single();
            Assert.Equal(new[] { "2", "20" }, new[] { pumps.Informations.Single().Value, pumps.Parameters.Single().Value });
            Assert.Equal("2", PartText(report, pumps.Informations[0].XPath + "/@value"));

            // A file without Pumps removes that resource from the tree and from the part.
            new SimpleReportCreator().UpdateReport(report, WriteResults("Plant B", "Outlet flow", "", "3.5"));
            Assert.Empty(report.Resources[1].Resources);
            Assert.Null(PartText(report, Pipes + "/RESOURCE[@name = \"Pumps\"]"));
        }

        [Fact]
        public void XMLManager_LooksUpUnitsAndSingleDescriptions()
        {
            // Initialise replaces whatever document an earlier test left in XMLManager.
            XMLManager.Initialise(WriteResults("Plant A", "Inlet flow", "", "2.5"));

            // The unit comes from the Units resource, and its attribute's path is
            // /XDSET/RESOURCE[@name = "Units"]/INFO[@name = "m3/h"]/@value.
            Assert.Equal("m³/h", XMLManager.SelectUnitFromName("m3/h"));
            Assert.Equal(Pipes.Replace("Pipes", "Units") + "/INFO[@name = \"m3/h\"]/@value",
                XMLManager.SelectUnitAttrtibuteFromName("m3/h").GetAbsoluteXPath());
            // A unit missing from Units gives an empty string and a null attribute. Two
            // DESCRIPTION elements also give an empty string, as only a single one counts.
            Assert.Equal("", XMLManager.SelectUnitFromName("bar"));
            Assert.Null(XMLManager.SelectUnitAttrtibuteFromName("bar"));
            var twice = XElement.Parse("<PARAM><DESCRIPTION>a</DESCRIPTION><DESCRIPTION>b</DESCRIPTION></PARAM>");
            Assert.Equal("", XMLManager.SelectDescriptionFrom(twice));
        }

        [Fact]
        public void XMLManager_FindsRootResourcesDescriptionAndGroups_OfADocumentWithADefaultNamespace()
        {
            string file = Path.GetTempFileName();
            // The root carries a default namespace, yet every lookup below still finds its
            // elements.
            File.WriteAllText(file, "<XDSET xmlns=\"http://www.reportschema.example/XmlSchema\"><DESCRIPTION>Ring main</DESCRIPTION>" +
                "<RESOURCE name=\"Pipes\"><TABLE name=\"Results\"><GROUP name=\"Inlet\"/></TABLE></RESOURCE></XDSET>");
            XMLManager.Initialise(file);

            Assert.Equal(new[] { "Pipes" }, XMLManager.SelectAllRootResourceNames());
            Assert.Single(XMLManager.SelectAllRootResources());
            Assert.Equal("Ring main", XMLManager.SelectXDSETDescription());
            XElement table = XMLManager.SelectAllTablesFrom(XMLManager.SelectRootResourceByName("Pipes")).Single();
            Assert.Equal("Inlet", XMLManager.SelectAllGroupsFrom(table).Single().Attribute("name").Value);
        }

        [Fact]
        public void AddThreeBoundTextControls_AddsControlsForNameValueAndUnit()
        {
            Open(WriteResults("Plant A", "Inlet flow", "", "2.5"));
            // Counted before and after, since the shared host already holds controls from earlier
            // tests.
            int before = Host.Value.ContentControls.Count;
            string flow = Pipes + "/PARAM[@name = \"Flow\"]";

            Host.Value.AddThreeBoundTextControls(flow + "/@name", flow + "/@value", flow + "/@unit");

            Assert.Equal(before + 3, Host.Value.ContentControls.Count);
        }

        [Fact]
        public void GetAbsoluteXPath_NamesElementsByNameElsePosition()
        {
            XElement root = XElement.Parse(
                "<XDSET><INFO/><INFO/><RESOURCE name=\"R\"><TABLE name=\"T\"><FIELD name=\"a\"/><FIELD name=\"b\" unit=\"u\"/></TABLE></RESOURCE></XDSET>");
            XElement field = root.Descendants("FIELD").Last();

            Assert.Equal("/XDSET", root.GetAbsoluteXPath());
            Assert.Equal("/XDSET/INFO[2]", root.Elements("INFO").Last().GetAbsoluteXPath());
            // RESOURCE and TABLE are named by @name, an INFO without a name by position, and FIELD
            // by position [2] although it has a name; an attribute ends the path as /@unit.
            Assert.Equal("/XDSET/RESOURCE[@name = \"R\"]/TABLE[@name = \"T\"]/FIELD[2]/@unit",
                field.Attribute("unit").GetAbsoluteXPath());
        }
    }
}
