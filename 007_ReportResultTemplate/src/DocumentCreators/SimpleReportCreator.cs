/*
 * Drives report documents from XML files. Opening builds an XDSET from a file and registers its
 * XML as a custom part. Updating runs updater, remover and adder visitors over an existing report,
 * and inserting renders a resource into the document. Each entry point first initialises
 * XMLManager and sets the document's current XML id, because the visitors and the factory read
 * that shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.Factories;
using ReportGeneratorTemplate.PageCreators;
using Word = Microsoft.Office.Interop.Word;
using System.Xml.Linq;
using ReportGeneratorTemplate.Lists;

namespace ReportGeneratorTemplate.DocumentCreators
{
    public class SimpleReportCreator : AbstractDocumentCreator
    {
        internal void UpdateReport(IElement item, string fileName)
        {
            XMLManager.Initialise(fileName);
            Globals.ThisDocument.SetCurrentXMLId(item.Root.Id);
            PageRemoverVisitor removerVisitor = new PageRemoverVisitor();
            PageUpdaterVisitor updaterVisitor = new PageUpdaterVisitor();
            PageAdderVisitor adderVisitor = new PageAdderVisitor();

            // The visitors run in a fixed order (update, remove, add), each over the whole item
            // tree. Only the first two receive the new file name; the adder reads the file already
            // loaded into XMLManager.
            updaterVisitor.NewFile = fileName;
            item.Accept(updaterVisitor);

            removerVisitor.NewFile = fileName;
            item.Accept(removerVisitor);

            item.Accept(adderVisitor);
            // Refreshes every Word field in the document body so computed fields reflect the
            // changed content.
            Globals.ThisDocument.Content.Fields.Update();
        }

        internal void InsertResource(IElement item)
        {
            // XMLManager is initialised with the root's Name, so Name must be a value Initialise
            // accepts, as the file names passed elsewhere are.
            XMLManager.Initialise(item.Root.Name);
            Globals.ThisDocument.SetCurrentXMLId(item.Root.Id);
            try
            {
                SimplePageCreatorVisitor visitor = new SimplePageCreatorVisitor();
                item.Accept(visitor);
            }
            catch (Exception ex)
            {
                // Any failure while rendering is shown to the user and swallowed, so a partial
                // insertion can remain.
                MessageBox.Show(ex.Message);
            }

        }

        internal void OpenReport(string fileName)
        {
            XMLManager.Initialise(fileName);
            string root = XMLManager.GetRoot();
            string customPartId = Globals.ThisDocument.AddCustomXmlPartToDictionary(root);
            Globals.ThisDocument.SetCurrentXMLId(customPartId);
            XElement element = XMLManager.GetRootElement();
            XDSET xdset = DTOCreationFactory.CreateXdset(element, customPartId, fileName);
            Globals.ThisDocument.results.Add(xdset);
            Globals.ThisDocument.SetDefaultContentControls();
        }

        internal void CloseReport(XDSET report)
        {
            Globals.ThisDocument.results.Remove(report);
        }

        private string getType(XElement ele)
        {
            string type = "";
            IEnumerable<XElement> tables = XMLManager.SelectAllTablesFrom(ele);
            // More than one table under the element classifies it as TABLE; otherwise its name
            // attribute, which must exist, is returned.
            if (tables.Count() > 1)
            {
                type = "TABLE";
            }
            else
            {
                type = ele.Attribute("name").Value;
            }
            return type;
        }

        private void UpdateTableofContents()
        {
            Globals.ThisDocument.UpdateTableofContents();
        }

        private void CreateTableOfContents()
        {
            Globals.ThisDocument.AddTablesOfContents();
        }

        private void CreateFirstPage()
        {
            Globals.ThisDocument.AddEvenFooter();
            Globals.ThisDocument.AddOddFooter();
            ContentControl control = Globals.ThisDocument.AddEvenHeader();
            Globals.ThisDocument.BindControlsToCustomXmlPart(control, "/XDSET/DESCRIPTION");
            control = Globals.ThisDocument.AddOddHeader();
            Globals.ThisDocument.BindControlsToCustomXmlPart(control, "/XDSET/DESCRIPTION");
            Globals.ThisDocument.AddTitleText("PIPENET MKV");
            Globals.ThisDocument.AddSubTitleText("\tPIPE  NETWORK  ANALYSIS  PROGRAM\n\n");
            // These header controls bind the name and value attributes of fixed INFO positions in
            // the custom XML.
            Globals.ThisDocument.AddHeaderTextControl("/XDSET[1]/INFO[8]/@name", "/XDSET[1]/INFO[8]/@value");
            Globals.ThisDocument.AddHeaderTextControl("/XDSET[1]/INFO[9]/@name", "/XDSET[1]/INFO[9]/@value");
            Globals.ThisDocument.AddHeaderTextControl("/XDSET[1]/INFO[6]/@name", "/XDSET[1]/INFO[6]/@value");
            Globals.ThisDocument.AddHeaderTextControl("/XDSET[1]/INFO[7]/@name", "/XDSET[1]/INFO[7]/@value");
        }

    }
}
