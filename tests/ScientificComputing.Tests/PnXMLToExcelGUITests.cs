/*
 * Drives the CollectParams form through private controls read by reflection: paths are typed in
 * and IdleUpdate refreshes the label and buttons. Clicks on Convert, View and Exit are judged by
 * the label text and colour, the enabled buttons and the SpreadsheetML file written. The static
 * constructor places PnXMLToExcel.exe beside the assembly actually loaded.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using PnXMLToExcelGUI;
using Xunit;

namespace ScientificComputing.Tests
{
    // Exit closes every open form of the process: these tests run apart from the other classes.
    [CollectionDefinition("PnXMLToExcelGUI", DisableParallelization = true)]
    public class PnXMLToExcelGUICollection { }

    [Collection("PnXMLToExcelGUI")]
    public class PnXMLToExcelGUITests
    {
        // The test run loads the program from a shadow copy: put the converter beside it there too.
        static PnXMLToExcelGUITests()
        {
            // The copy is made only when the file is absent, so later runs keep the existing file.
            string exe = Path.Combine(Path.GetDirectoryName(typeof(CollectParams).Assembly.Location), "PnXMLToExcel.exe");
            if (!File.Exists(exe)) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PnXMLToExcel.exe"), exe);
        }

        /// <summary>
        /// The name must be a private instance field of CollectParams; otherwise GetField gives
        /// null and the cast call fails.
        /// </summary>
        private static T Get<T>(Form form, string name) =>
            (T)typeof(CollectParams).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // The form as Program starts it, with the two paths typed in and one idle tick run.
        private static CollectParams Open(string input, string output)
        {
            var form = new CollectParams();
            form.Show();
            Get<TextBox>(form, "txbIPF").Text = input;
            Get<TextBox>(form, "txbOPF").Text = output;
            // Runs the idle update once, so the label already reflects the typed paths.
            form.IdleUpdate();
            return form;
        }

        private static string TempFile(string name, string text)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            // Each file gets its own random directory; with null text only the directory exists,
            // not the file.
            if (text != null) File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Convert_WritesOneWorksheetPerTable()
        {
            string input = TempFile("results.xml",
                "<XDSET version=\"1.0\"><TABLE name=\"Basic Information\"><INFOMATION name=\"Title - 1\" value=\"Demo\"/></TABLE>" +
                "<RESOURCE name=\"Pipes\"><TABLE name=\"Pipe results\"><FIELD name=\"Pipe\"/><FIELD name=\"Flow\"/>" +
                "<TR><TD>P1</TD><TD>2.5</TD></TR></TABLE></RESOURCE></XDSET>");
            string output = Path.ChangeExtension(input, null) + "-excel.xml";
            using (var form = Open(input, output))
            {
                var label = Get<Label>(form, "lblResults");
                // Valid input and an .xml output give this message before any click.
                Assert.Equal("Ready to convert.", label.Text);
                Get<Button>(form, "butConvert").PerformClick();
                // Refreshes the label and buttons after the click, as an idle tick would.
                form.IdleUpdate();
                Assert.Contains("Pipe results", label.Text);
                Assert.Equal(Color.Blue, label.ForeColor);
                Assert.True(Get<Button>(form, "butViewExcelFile").Enabled);

                XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                var sheets = XDocument.Load(output).Root.Elements(ss + "Worksheet").ToList();
                // One Worksheet per TABLE, named after it and in document order, including the
                // table inside the Pipes RESOURCE; the cells run header fields first, then the
                // row.
                Assert.Equal(new[] { "Basic Information", "Pipe results" }, sheets.Select(s => (string)s.Attribute(ss + "Name")));
                Assert.Equal(new[] { "Pipe", "Flow", "P1", "2.5" }, sheets[1].Descendants(ss + "Data").Select(d => d.Value));

                // No Excel here: View reports its error in the label.
                Get<Button>(form, "butViewExcelFile").PerformClick();
                Assert.StartsWith("ERROR: opening " + output, label.Text);
            }
        }

        [Fact]
        public void EmptyOrWrongFields_AreReported()
        {
            using (var form = new CollectParams())
            {
                form.Show();
                // The form is shown, but no input is typed and IdleUpdate is not run, so the
                // Convert click itself reports the empty field.
                Get<TextBox>(form, "txbOPF").Text = TempFile("out.xml", null);
                Get<Button>(form, "butConvert").PerformClick();
                Assert.Equal("Please specify an input file.", Get<Label>(form, "lblResults").Text);
            }
            string input = TempFile("in.xml", "<XDSET/>");
            // The input path names no existing file (the directory name plus .xml) and the output
            // ends in .txt. Both messages appear, each ending in a newline, and Convert stays
            // disabled.
            using (var form = Open(Path.GetDirectoryName(input) + ".xml", Path.ChangeExtension(input, ".txt")))
            {
                Assert.Equal("Please enter a valid input file.\nOutput file name must have .xml extension or else Excel will not open it properly.\n",
                    Get<Label>(form, "lblResults").Text);
                Assert.False(Get<Button>(form, "butConvert").Enabled);
            }
        }

        [Fact]
        public void ConverterFailure_TurnsTheLabelRed()
        {
            string input = TempFile("broken.xml", "not XML");
            using (var form = Open(input, Path.ChangeExtension(input, null) + "-excel.xml"))
            {
                Get<Button>(form, "butConvert").PerformClick();
                form.IdleUpdate();
                var label = Get<Label>(form, "lblResults");
                Assert.StartsWith("Cannot read " + input, label.Text);
                // A failed conversion starts the label with 'Cannot read' and the input path,
                // turns it red and keeps View disabled.
                Assert.Equal(Color.Red, label.ForeColor);
                Assert.False(Get<Button>(form, "butViewExcelFile").Enabled);
            }
        }

        [Fact]
        public void Exit_ClosesTheForm()
        {
            // Not wrapped in using: Exit closes the form, which the check on Visible confirms.
            var form = new CollectParams();
            form.Show();
            Get<Button>(form, "butExit").PerformClick();
            Assert.False(form.Visible);
        }
    }
}
