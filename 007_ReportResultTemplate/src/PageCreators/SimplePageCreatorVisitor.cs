using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System;
using ReportGeneratorTemplate.Lists;
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.Extensions;
using Microsoft.Office.Interop.Word;

namespace ReportGeneratorTemplate.PageCreators
{
    /// <summary>
    /// Inserts Word content controls bound to XPaths in the XDSET document. wordTable, column,
    /// fieldIndex and row are shared between visitTABLE, visitFIELD, visitTR and visitTD, so one
    /// table is built at a time. visitFIELD and visitTD work only inside visitTABLE, after
    /// wordTable is created.
    /// </summary>
    public class SimplePageCreatorVisitor : IVisitor
    {

        private Table wordTable = null;
        private int column = 0, fieldIndex = 0, row = 0;

        /// <summary>
        /// Fügt ein INFO-Element in eine MS Word-Template ein.
        /// Bei INFO-Element, gibt es zwei Inhaltssteuerelemente, die eine Position für die Name und den Value enthalten.
        /// 
        /// Jedes Inhaltssteuerelement enthält den absolute XPath von ihren entsprechende Werte im XDSET-Dokument.
        /// Ein XPath zum Beispiel "XDSET/RESOURCE[@name = "resource1"]/INFO[1]/@name"
        /// </summary>
        /// <param name="info"></param>
        public bool visitINFO(INFO info)
        {
            // absolute xpath
            string xpath = info.XPath;

            // Die zwei Inhaltssteuerelemente von eine INFO-Element
            ThisDocument doc = Globals.ThisDocument;

            // The DTO's Guid is set as the tag of every control, so controls can be traced back to
            // the DTO they came from.
            doc.AddBoundTextControls(
                xpath + "/@name",
                xpath + "/@value")
                .ForEach(cc => cc.Tag = info.Guid);

            return true;
        }

        /// <summary>
        /// Das Vorgehen des Einfügen von PARAM-Element im MS Word-Datei ist analog zum INFO-Element.
        /// Wobei das PARAM-Element wegen des XDSET-Struktur, hat ein Unit-Element mit einem @name-Attribut.
        ///     z.B. "XDSET/RESOURCE[@name = "resource1"]/PARAM[@name = "param3"]/@unit"
        /// Dieser @name bezieht sich auf den @name-Attributwert eines unit-Element.
        ///     z.B. <UNIT name="m/s">
        /// Man muss den XPath von unit-Element finden.
        ///     z.B. "XDSET/UNIT[@name = "m/s"]/@value"
        /// </summary>
        /// <param name="param"></param>
        public bool visitPARAM(PARAM param)
        {

            // absolute xpath
            string xpath = param.XPath;
            // Only two controls when there is no unit, or no UNIT element has that name. Otherwise
            // a third control is bound to the UNIT element's attribute.
            if (String.IsNullOrEmpty(param.Unit) || XMLManager.SelectUnitAttrtibuteFromName(param.Unit) == null)
            {
                Globals.ThisDocument.AddBoundTextControls(
                    xpath + "/@name",
                    xpath + "/@value")
                    .ForEach(cc => cc.Tag = param.Guid);
            }
            else
            {
                XAttribute unitAttrtibute = XMLManager.SelectUnitAttrtibuteFromName(param.Unit);
                Globals.ThisDocument.AddBoundTextControls(
                    xpath + "/@name",
                    xpath + "/@value",
                    unitAttrtibute.GetAbsoluteXPath())
                    .ForEach(cc => cc.Tag = param.Guid);
            }

            return true;
        }

        /// <summary>
        /// Das RESOURCE-Element hat einen @name-Attribut und einer der folgenden Sequencen:
        ///  INFO | PARAM | TABLE | RESOURCE.
        /// Die Vorgehen des Einfügen von RESOURCE-Element im MS Word-Datei ist analog zum INFO-Element.
        /// </summary>
        /// <param name="resource"></param>
        public bool visitRESOURCE(RESOURCE resource)
        {
            // absolute xpath
            string xpath = resource.XPath;

            // Name-Element von RESOURCE
            ThisDocument doc = Globals.ThisDocument;

            doc.AddBoundTextControls(
                xpath + "/@name")
                .ForEach(cc => cc.Tag = resource.Guid);

            // INFOs with an empty value get no controls. PageUpdaterVisitor uses the same filter.
            foreach (INFO info in resource.Informations)
            {
                if (!String.IsNullOrEmpty(info.Value))
                {
                    this.visitINFO(info);
                }
            }

            foreach (PARAM param in resource.Parameters)
            {
                this.visitPARAM(param);
            }

            foreach (TABLE table in resource.Tables)
            {
                this.visitTABLE(table);
            }

            foreach (RESOURCE rs in resource.Resources)
            {
                this.visitRESOURCE(rs);
            }

            return true;
        }

        
        public bool visitTABLE(TABLE table)
        {
           
            try
            {
                // absolute xpath eines TABLE-Element
                string xpath = table.XPath;

                string xpathForTableDescription = xpath + "/DESCRIPTION";
                // A description control is added only when the table has a DESCRIPTION element,
                // since binding to a missing node would show nothing.
                if (XMLManager.SelectFromXPath(xpathForTableDescription) != null)
                {
                    Globals.ThisDocument.AddBoundTextControls(
                        xpathForTableDescription)
                        .ForEach(cc => cc.Tag = table.Guid);
                }

                // Zielement, welches ein TABLE-Element darstellt
                var tableNode = XMLManager.SelectFromXPath(xpath);

                // TR-Elemente des TABLE-Elements
                var trNodes = XMLManager.SelectAllTRsFrom(tableNode);

                // Zuerst wird eine Tabelle mit Header als die erste Reihe im Dokument eingefügt.
                // Neue Reihen werden dann in die Tabelle eingefügt.

                // Die Anzal der TR-Element
                int rows = trNodes.Count();

                // Anzahl der Spalten von Table = Anzahl der Felder 
                int columns = table.Fields.Count(c => c.Enable == true);

                // Die erste Reihe wird erstellt.
                wordTable = Globals.ThisDocument.NewTable(
                            rows: rows + 1, // eine Reihe für TABLE-Element mit einem Header.
                            columns: columns
                            );
              
                // Die Table Id  wird gesetzt.
                table.TableId = wordTable.ID;

                // Die Headers von Tabellen werden erzeugt
                column = 1;
                // fieldIndex counts every field, while column counts only enabled ones. The Word
                // table was created with one column per enabled field.
                fieldIndex = 0;  // Initial-Wert der Spalten

                // Fills header row 1, one cell per enabled field.
                foreach (FIELD field in table.Fields)
                {
                    this.visitFIELD(field);
                }
                // ContentControls werden in den ersten Reiche erstellt lt. Schablone


                row = 2;   // row soll mit TR-Element synkron sein.

                // Row 1 holds the headers, so data starts at row 2. The table was created with one
                // row per TR plus one, e.g. 3 TRs give 4 rows. That count came from the XML TR
                // nodes, while this loop walks table.TRs, so both must hold the same TRs.
                foreach (TR tr in table.TRs)
                {
                    this.visitTR(tr);
                }

            }
            catch (Exception e)
            {
                throw e;
            }

            return true;
        }

        public bool visitXDSET(XDSET xdset)
        {

            // Die Description-Element von XDSET
            ThisDocument doc = Globals.ThisDocument;

            // Fixed path, matching the path XDSET.Description writes to.
            doc.AddBoundTextControls(
                "/XDSET/DESCRIPTION")
                .ForEach(cc => cc.Tag = xdset.Guid);

            foreach (INFO info in xdset.Information)
            {
                if (!String.IsNullOrEmpty(info.Value))
                {
                    this.visitINFO(info);
                }
            }

            foreach (RESOURCE rs in xdset.Resources)
            {
                this.visitRESOURCE(rs);
            }

            return true;
        }

        public bool visitGROUP(GROUP group)
        {
            throw new NotSupportedException();
        }

        public bool visitFIELD(FIELD aField)
        {
            if (aField.Enable)
            {
                if (!String.IsNullOrEmpty(aField.Unit))
                {
                    // Zwei Inhaltssteuerelemente in einer Zelle
                    //siehe http://msdn.microsoft.com/en-us/library/ms445522.aspx
                    // Ein Zeilenumbruch wird mit \n eingefügt.
                    wordTable.Rows[1].Cells[column].Range.Text = "" +
                        "one\n" +
                        "two";

                    // The +3 offsets are the length of "one" and "two", and the line break takes
                    // one position. With a cell start of 100: name range 100–103, unit range
                    // 104–107.
                    int rn1Start = wordTable.Rows[1].Cells[column].Range.Start;
                    int rn1End = rn1Start + 3; // Anzahl der Buchstaben von dem Namen 
                    int rn2Start = rn1End + 1;
                    int rn2End = rn2Start + 3; // Anzahl der Buchstaben von dem Unit

                    object r1Start = rn1Start;
                    object r1End = rn1End;

                    object r2Start = rn2Start;
                    object r2End = rn2End;

                    Microsoft.Office.Interop.Word.Range rn1Span = Globals.ThisDocument.Range(ref r1Start, ref r1End);
                    Microsoft.Office.Interop.Word.Range rn2Span = Globals.ThisDocument.Range(ref r2Start, ref r2End);

                    Globals.ThisDocument.CreateContentControl(rn1Span, aField.XPath + "/@name").Tag = aField.Guid;
                    XAttribute unitAttrtibute = XMLManager.SelectUnitAttrtibuteFromName(aField.Unit);
                    // Without a matching UNIT element the second range stays as plain placeholder
                    // text.
                    if (unitAttrtibute != null)
                    {
                        Globals.ThisDocument.CreateContentControl(rn2Span, unitAttrtibute.GetAbsoluteXPath()).Tag = aField.Guid;
                    }
                }
                else
                {
                    // Without a unit, the whole header cell is bound to the field name.
                    Globals.ThisDocument.CreateContentControl(wordTable.Rows[1].Cells[column].Range, aField.XPath + "/@name").Tag = aField.Guid;
                }

                column++;

            }

            // fieldIndex steht für der n-ste Feld oder für der n-ste TD des TR.
            fieldIndex++; // columns

            return true;
        }

        public bool visitTD(TD td)
        {
            // Disabled fields got no header column, so their TDs are skipped and column stays
            // aligned with the headers.
            if (td.Field.Enable)
            {
            Globals.ThisDocument.CreateContentControl(wordTable.Rows[row].Cells[column].Range, td.XPath).Tag = td.Guid;

            column++;
            }
            return true;
        }

        public bool visitTR(TR tr)
        {
            // Each row starts again at the first column.
            column = 1;
            fieldIndex = 0;

            foreach (TD td in tr.TDs)
            {
                this.visitTD(td);
            }

            // Advanced after the row so the next TR fills the next Word row.
            row++; // TR should be consisstent

            return true;

        }

    }
}
