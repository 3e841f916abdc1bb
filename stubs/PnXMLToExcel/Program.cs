// Stand-in for the product's converter PnXMLToExcel.exe, which PnXMLToExcelGUI runs from its own
// folder as: PnXMLToExcel.exe "<PIPENET results .xml>" "<Excel .xml>".
// It reads the PIPENET XML results file (root XDSET) and writes an Excel XML Spreadsheet 2003
// workbook with one worksheet per TABLE: a header of the FIELD names and one row per TR of TD texts
// where the table has them, otherwise one row per element of its attribute values.
// It prints what it converted and exits 0; on an input it cannot read it prints why and exits 1.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace PnXMLToExcel
{
    static class Program
    {
        static readonly XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";

        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: PnXMLToExcel.exe \"<input PIPENET .xml>\" \"<output Excel .xml>\"");
                return 1;
            }
            XDocument input;
            try
            {
                input = XDocument.Load(args[0]);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cannot read " + args[0] + ":\n" + ex.Message);
                return 1;
            }
            if (input.Root.Name.LocalName != "XDSET")
            {
                Console.WriteLine("Cannot read " + args[0] + ":\nit is not a PIPENET XML results file (root XDSET).");
                return 1;
            }

            var workbook = new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss.NamespaceName), new XAttribute("xmlns", ss.NamespaceName));
            Console.WriteLine("Converting " + args[0]);
            foreach (var table in input.Root.Descendants().Where(e => e.Name.LocalName == "TABLE"))
            {
                var fields = Elements(table, "FIELD").ToList();
                var rows = fields.Count > 0
                    ? new[] { fields.Select(f => (string)f.Attribute("name")) }
                        .Concat(Elements(table, "TR").Select(tr => Elements(tr, "TD").Select(td => td.Value.Trim())))
                    : table.Descendants().Select(e => e.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => a.Value));
                var sheet = new XElement(ss + "Table", rows.Select(r => new XElement(ss + "Row", r.Select(Cell))));
                workbook.Add(new XElement(ss + "Worksheet", new XAttribute(ss + "Name", (string)table.Attribute("name") ?? ""), sheet));
                Console.WriteLine("  " + (string)table.Attribute("name") + ": " + sheet.Elements().Count() + " rows");
            }
            try
            {
                new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""), workbook).Save(args[1]);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cannot write " + args[1] + ":\n" + ex.Message);
                return 1;
            }
            Console.WriteLine("Written " + args[1]);
            return 0;
        }

        static System.Collections.Generic.IEnumerable<XElement> Elements(XElement parent, string name)
        {
            return parent.Descendants().Where(e => e.Name.LocalName == name);
        }

        static XElement Cell(string text)
        {
            bool number = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
            return new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", number ? "Number" : "String"), text));
        }
    }
}
