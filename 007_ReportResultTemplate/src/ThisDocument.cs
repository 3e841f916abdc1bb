/*
 * Builds the Word report document. At startup it makes sure the cached results collection exists,
 * adds a UserControl2 to the actions pane and passes a RootAdderVisitor to each cached XDSET. The
 * other methods insert paragraphs, page breaks, tables, headers, footers and plain-text content
 * controls, and bind those controls by XPath to the custom XML part held in resultsXMLPart.
 * SetCurrentXMLId must select that part before any binding method runs, using an id returned by
 * AddCustomXmlPartToDictionary or AddCustomXmlPartToDictionaryFromFile, because every SetMapping
 * call reads resultsXMLPart. SetDefaultContentControls reaches the document through
 * Globals.ThisDocument, the single instance that Initialize stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.PageCreators;

namespace ReportGeneratorTemplate
{
    public partial class ThisDocument
    {
        private void ThisDocument_Startup(object sender, System.EventArgs e)
        {

            // Initialize calls InitializeCachedData before startup, so results may already hold
            // values restored from the document cache. Creating an empty collection only when it
            // is null keeps those values, and on a new document the loop below simply runs zero
            // times.
            if (results == null)
            {
                results = new ReportGeneratorTemplate.Lists.SObservableCollection<XDSET>();
            }

            this.ActionsPane.Controls.Add(new UserControl2());

            // Each XDSET's Accept calls visitXDSET on this one visitor instance, which is reused
            // for every cached item in order.
            ReportGeneratorTemplate.PageCreators.RootAdderVisitor rootAdder = new ReportGeneratorTemplate.PageCreators.RootAdderVisitor();
          foreach (var item in results)
          {
              item.Accept(rootAdder);
          }                   
                      

        }

        private void ThisDocument_Open()
        {
        }

        private void ThisDocument_Shutdown(object sender, System.EventArgs e)
        {
        }

        # region VSTO designer generated code

        /// <summary>
        /// FinishInitialization calls this before OnStartup, so both handlers are attached before
        /// startup runs.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisDocument_Startup);
            this.Shutdown += new System.EventHandler(ThisDocument_Shutdown);
        }

        /// <summary>
        /// Stores xmlData as a new custom XML part and returns the part's Id for later use with
        /// SetCurrentXMLId. If xmlData is null, no part is added and the empty string is returned.
        /// </summary>
        internal string AddCustomXmlPartToDictionary(string xmlData)
        {
            string xmlId = "";
            if (xmlData != null)
            {
                Microsoft.Office.Core.CustomXMLPart xmlPart =
                    this.CustomXMLParts.Add(xmlData, missing);
                xmlId = xmlPart.Id;
            }
            return xmlId;
        }

        /// <summary>
        /// Finds the part by the id that AddCustomXmlPartToDictionary returned and deletes it. A
        /// null id does nothing.
        /// </summary>
        internal void RemoveCustomXmlPartToDictionary(string id)
        {
            if (id != null)
            {
                Microsoft.Office.Core.CustomXMLPart xmlPart =
                    this.CustomXMLParts.SelectByID(id);
                xmlPart.Delete();
            }
        }

        /// <summary>
        /// Adds right-aligned page numbers to the even-page footer of the first section; Word
        /// collections are 1-based. The 0 passed as FirstPage is read as false, so no number is
        /// added on the first page.
        /// </summary>
        internal Microsoft.Office.Interop.Word.ContentControl AddEvenFooter()
        {

            Microsoft.Office.Interop.Word.ContentControl footerCntrl = null;

            object firstPage = 0;
            object alignEvenDeafult = Microsoft.Office.Interop.Word.WdPageNumberAlignment.wdAlignPageNumberRight;

            this.Sections[1].Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].PageNumbers
                .Add(ref  alignEvenDeafult, ref firstPage);

            return footerCntrl;

        }

        /// <summary>
        /// Works like AddEvenFooter, but puts left-aligned page numbers in the primary footer,
        /// which Word uses for odd pages.
        /// </summary>
        internal Microsoft.Office.Interop.Word.ContentControl AddOddFooter()
        {
            Microsoft.Office.Interop.Word.ContentControl footerCntrl = null;

            object firstPage = 0;
            object alignOdd = Microsoft.Office.Interop.Word.WdPageNumberAlignment.wdAlignPageNumberLeft;

            this.Sections[1].Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers
                .Add(ref  alignOdd, ref firstPage);

            return footerCntrl;
        }

        /// <summary>
        /// Wraps the whole even-page header range of section 1 in a plain-text content control
        /// titled "Header Text" and returns it. ClearDocumentContents later deletes the controls in
        /// this header.
        /// </summary>
        internal Microsoft.Office.Interop.Word.ContentControl AddEvenHeader()
        {
            Microsoft.Office.Interop.Word.ContentControl headerCntrl = null;
            object range = this.Sections[1].Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range;

            headerCntrl = this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref range);
            headerCntrl.Title = "Header Text";
            return headerCntrl;
        }

        /// <summary>
        /// Same as AddEvenHeader, but uses the primary (odd-page) header of section 1.
        /// </summary>
        internal Microsoft.Office.Interop.Word.ContentControl AddOddHeader()
        {
            Microsoft.Office.Interop.Word.ContentControl headerCntrl = null;
            object range = this.Sections[1].Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;

            headerCntrl = this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref range);
            headerCntrl.Title = "Header Text";
            return headerCntrl;
        }

        /// <summary>
        /// Range called with missing arguments covers the whole main text, so the new empty
        /// paragraph goes at the end of the document. The page break then goes into that last
        /// paragraph, not at the cursor.
        /// </summary>
        internal void InsertPageBreak()
        {
            object wdPageBreak = Microsoft.Office.Interop.Word.WdBreakType.wdPageBreak;

            this.Range(ref missing, ref missing).InsertParagraphAfter();

            this.Paragraphs.Last.Range.InsertBreak(ref wdPageBreak);
        }

        /// <summary>
        /// Appends a paragraph at the end of the document, wraps it in a text control titled "text"
        /// and maps it to xpath in resultsXMLPart. Because the prefix-mapping string is empty, the
        /// XPath uses unprefixed names, as in the /XDSET/INFO paths below.
        /// </summary>
        internal Microsoft.Office.Interop.Word.ContentControl AddBoundTextControl(string xpath)
        {
            Microsoft.Office.Interop.Word.ContentControl cCntrl =
                null;
           
            this.Content.InsertParagraphAfter();

            Microsoft.Office.Interop.Word.Range range = this.Paragraphs.Last.Range;

            object range1 = range;
            cCntrl = this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref range1);
            cCntrl.Title = "text";

            cCntrl.XMLMapping.SetMapping(xpath,
                "", resultsXMLPart);

            return cCntrl;
        }

        /// <summary>
        /// The placeholder text "title value" is split by fixed offsets. For example, with
        /// range.Start = 100 the name control covers 100–105 ("title") and the value control covers
        /// 106–111 ("value"). These numbers depend on the placeholder, so changing the text means
        /// changing the offsets too.
        /// </summary>
        internal void AddHeaderTextControl(string xpathName, string xpathValue)
        {
            Microsoft.Office.Interop.Word.Range range = NewParagraph();

            range.Text = "title value";

            int rangeStart = range.Start;
            int rangeNameEnd = rangeStart + 5;
            int rangeValueStart = rangeNameEnd + 1;
            int rangeValueEnd = rangeValueStart + 5;

            object start1 = rangeStart;
            object end1 = rangeNameEnd;

            object start2 = rangeValueStart;
            object end2 = rangeValueEnd;

            Microsoft.Office.Interop.Word.Range nameRange = this.Range(ref start1, ref end1);
            Microsoft.Office.Interop.Word.Range valueRange = this.Range(ref start2, ref end2);

            object name = nameRange;
            object value = valueRange;

            Microsoft.Office.Interop.Word.ContentControl cCntrl =
                this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref name);
            cCntrl.Title = "Plain Text Control1";

            cCntrl.XMLMapping.SetMapping(xpathName,
                "", resultsXMLPart);

            cCntrl = this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref value);

            cCntrl.Title = "Plain Text Control";

            cCntrl.XMLMapping.SetMapping(xpathValue,
                "", resultsXMLPart);
        }

        internal void AddThreeBoundTextControls(string xpathName, string xpathValue, string xpathUnit)
        {
            Microsoft.Office.Interop.Word.Range range = NewParagraph();

            range.Text = "title value unit";

            // With range.Start = 100, the shifted start is 101. The name control then spans
            // 101–105, the value control 106–111 and the unit control 112–116 within "title value
            // unit". The three controls are bound in that order to xpathName, xpathValue and
            // xpathUnit.
            int rangeStart = range.Start;
            rangeStart = rangeStart + 1;//for margin 
            int rangeNameEnd = rangeStart + 4;
            int rangeValueStart = rangeNameEnd + 1;
            int rangeValueEnd = rangeValueStart + 5;
            int rangeUnitStart = rangeValueEnd + 1;
            int rangeUnitEnd = rangeUnitStart + 4;

            object start1 = rangeStart;
            object end1 = rangeNameEnd;

            object start2 = rangeValueStart;
            object end2 = rangeValueEnd;

            object start3 = rangeUnitStart;
            object end3 = rangeUnitEnd;

            Microsoft.Office.Interop.Word.Range nameRange = this.Range(ref start1, ref end1);
            Microsoft.Office.Interop.Word.Range valueRange = this.Range(ref start2, ref end2);
            Microsoft.Office.Interop.Word.Range unitRange = this.Range(ref start3, ref end3);

            object name = nameRange;
            object value = valueRange;
            object unit = unitRange;

            Microsoft.Office.Interop.Word.ContentControl cCntrl =
                this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref name);
            cCntrl.Title = "Plain Text Control1";

            cCntrl.XMLMapping.SetMapping(xpathName,
                "", resultsXMLPart);

            cCntrl = this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref value);

            cCntrl.Title = "Plain Text Control";

            cCntrl.XMLMapping.SetMapping(xpathValue,
                "", resultsXMLPart);

            cCntrl = this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref unit);

            cCntrl.Title = "Plain Text Control";

            cCntrl.XMLMapping.SetMapping(xpathUnit,
                "", resultsXMLPart);
        }

        /// <summary>
        /// Goes through every content control in every story. A control whose Tag equals one of
        /// nine fixed names, compared without case using the current culture, is mapped to the
        /// value attribute of the INFO element whose name attribute matches that tag. Controls with
        /// no tag, or with any other tag, stay unbound.
        /// </summary>
        internal void SetDefaultContentControls()
        {
            List<Microsoft.Office.Interop.Word.ContentControl> ccList = GetAllContentControls();
            foreach (var cc in ccList)
            {
                if (cc.Tag != null)
                {
                    if (cc.Tag.Equals("Title-1", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Title-1\"]/@value");
                    }
                    else if (cc.Tag.Equals("Calculator", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Calculator\"]/@value");
                    }
                    else if (cc.Tag.Equals("Title-2", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Title-2\"]/@value");
                    }
                    else if (cc.Tag.Equals("Title-3", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Title-3\"]/@value");
                    }
                    else if (cc.Tag.Equals("Title-4", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Title-4\"]/@value");
                    }
                    else if (cc.Tag.Equals("Time", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Time\"]/@value");
                    }
                    else if (cc.Tag.Equals("Date", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Date\"]/@value");
                    }
                    else if (cc.Tag.Equals("Version", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Version\"]/@value");
                    }
                    else if (cc.Tag.Equals("Customer", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.ThisDocument.AddMappingToContentControl(cc, "/XDSET/INFO[@name = \"Customer\"]/@value");
                    }
                }
            }
        }

        /// <summary>
        /// StoryRanges gives only the first range of each story type. Linked ranges of the same
        /// type, such as the headers of later sections, are reached by following NextStoryRange
        /// until it returns null. Any exception while reading one range's ContentControls is
        /// swallowed, so that range adds nothing and the walk continues.
        /// </summary>
        internal List<Microsoft.Office.Interop.Word.ContentControl> GetAllContentControls()
        {
            List<Microsoft.Office.Interop.Word.ContentControl> contentControls = new List<Microsoft.Office.Interop.Word.ContentControl>();
            // Evaluate each Range object in the StoryRanges collection.
            foreach (Microsoft.Office.Interop.Word.Range storyRange in this.StoryRanges)
            {
                Microsoft.Office.Interop.Word.Range range = storyRange;
                // Evaluate each related range
                do
                {
                    try
                    {
                        // Evaluate the ContentControls collection.
                        foreach (Microsoft.Office.Interop.Word.ContentControl cc in range.ContentControls)
                        {
                            contentControls.Add(cc);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    range = range.NextStoryRange;
                }
                while (range != null);
            }
            return (contentControls);

        }

        /// <summary>
        /// Maps the control into resultsXMLPart, so SetCurrentXMLId must already have run.
        /// </summary>
        internal void AddMappingToContentControl(Microsoft.Office.Interop.Word.ContentControl cntl,string xpath)
        {
            cntl.XMLMapping.SetMapping(xpath, "", resultsXMLPart);
        }
        /// <summary>
        /// Worked example: if range.End is 50 and the selection ends at 41, moveCount is 50 − 40 =
        /// 10 characters forward. A paragraph mark is then typed there.
        /// </summary>
        private void MoveSelectionToEndOfRange(Microsoft.Office.Interop.Word.Range range)
        {
            object moveUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
            object moveCount = range.End - (this.Application.Selection.Range.End - 1);

            this.Application.Selection.Move(ref moveUnit, ref moveCount);
            this.Application.Selection.TypeParagraph();
        }
        /// <summary>
        /// Inserts at the current selection, not at the end of the document; NewParagraphAtCursor
        /// returns the selection range without adding a paragraph.
        /// </summary>
        internal List<Microsoft.Office.Interop.Word.ContentControl> AddBoundTextControls(params string[] xpaths)
        {
            Microsoft.Office.Interop.Word.Range range = NewParagraphAtCursor();

            return InsertContentControlsInRange(xpaths, range);
       
        }

        /// <summary>
        /// For each xpath, the range collapses to its end and the placeholder "12 " is inserted.
        /// InsertAfter grows the range over the new text, and the control covers only the two
        /// digits. For example, starting at 200 the control spans 200–202 and the next pass
        /// collapses to 203. The last xpath (count == length) gets "12" with no trailing space, so
        /// three xpaths give "12 12 12" with three controls. An empty array returns an empty list.
        /// </summary>
        private List<Microsoft.Office.Interop.Word.ContentControl> InsertContentControlsInRange(string[] xpaths, Microsoft.Office.Interop.Word.Range range)
        {
            List<Microsoft.Office.Interop.Word.ContentControl> controls = new List<Microsoft.Office.Interop.Word.ContentControl>();
            try
            {
                object collapse = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;

                int count = 1;
                int length = xpaths.Count<string>();

                foreach (var xpath in xpaths)
                {
                    object rangeStart = range.Start;
                    object rangeEnd = range.End;

                    range.Collapse(ref collapse);

                    if (count == length)
                    {
                        range.InsertAfter("12");
                        rangeEnd = range.End;
                    }
                    else
                    {
                        range.InsertAfter("12 ");
                        rangeEnd = range.End - 1;
                    }

                    rangeStart = range.Start;

                    Microsoft.Office.Interop.Word.Range currRange =
                        this.Range(ref rangeStart, ref rangeEnd);

                    object currRangeObj = currRange;

                    Microsoft.Office.Interop.Word.ContentControl localCntrl =
                        this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref currRangeObj);

                    localCntrl.Title = "Plain Text";

                    localCntrl.XMLMapping.SetMapping(xpath, "", resultsXMLPart);

                    controls.Add(localCntrl);

                    count++;
                }
            }
            catch(Exception ex)
            {
                range.Text = "";
                MessageBox.Show("Cannot insert text inside existing control. Please change insertion point", ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                throw;
            }
            return controls;
        }

        internal Microsoft.Office.Interop.Word.Range NewParagraphAtCursor()
        {

            return this.Application.Selection.Range;
        }

        /// <summary>
        /// Appends an empty paragraph at the end of the document and returns its range.
        /// AddTitleText, AddSubTitleText, AddTablesOfContents, AddHeaderTextControl and
        /// AddThreeBoundTextControls all write into it.
        /// </summary>
        internal Microsoft.Office.Interop.Word.Range NewParagraph()
        {
            this.Content.InsertParagraphAfter();

            return this.Paragraphs.Last.Range;
        }

        /// <summary>
        /// The paragraph is added after the selection and the range is collapsed to its end. This
        /// places the table in the new paragraph, so the selected content is not replaced.
        /// </summary>
        internal Microsoft.Office.Interop.Word.Table NewTable(int rows, int columns)
        {
            object collapse = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;

            Microsoft.Office.Interop.Word.Range range = NewParagraphAtCursor();
            range.InsertParagraphAfter();
            range.Collapse(ref collapse);

            return this.Tables.Add(range, rows, columns);
        }

        internal void AddTablesOfContents()
        {
            this.TablesOfContents.Add(NewParagraph());
        }

        internal void AddTitleText(string text)
        {
            NewParagraph().Text = text;
        }

        internal void AddSubTitleText(string text)
        {
            NewParagraph().Text = text;
        }

        /// <summary>
        /// True when the current selection contains one or more content controls.
        /// </summary>
        internal bool isContentControlSelected()
        {
            return this.Application.Selection.ContentControls.Count > 0;
        }

        internal void BindControlsToCustomXmlPart(Microsoft.Office.Interop.Word.ContentControl cntrl, string xpath)
        {
            cntrl.XMLMapping.SetMapping(xpath, "", resultsXMLPart);
        }

        /// <summary>
        /// This overload binds the new control to xpath right away and sets no title. The overload
        /// below sets a title and binds nothing.
        /// </summary>
        internal Microsoft.Office.Interop.Word.ContentControl CreateContentControl(Microsoft.Office.Interop.Word.Range range, string xpath)
        {
            object range1 = range;
            Microsoft.Office.Interop.Word.ContentControl cntrl =
                this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref range1);

            cntrl.XMLMapping.SetMapping(xpath, "", resultsXMLPart);

            return cntrl;
        }

        internal Microsoft.Office.Interop.Word.ContentControl CreateContentControl(Microsoft.Office.Interop.Word.Range range)
        {
            object range1 = range;
            Microsoft.Office.Interop.Word.ContentControl cntrl =
                this.ContentControls.Add(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText, ref range1);

            cntrl.Title = "Plain Text Control";

            return cntrl;
        }

        /// <summary>
        /// Updates the first table of contents (1-based), which AddTablesOfContents creates.
        /// </summary>
        internal void UpdateTableofContents()
        {
            this.TablesOfContents[1].Update();
        }

        /// <summary>
        /// The field is assigned before the check, so if no part has this id, resultsXMLPart is
        /// left null and an ArgumentException is thrown.
        /// </summary>
        internal void SetCurrentXMLId(string xmlId)
        {
            resultsXMLPart = this.CustomXMLParts.SelectByID(xmlId);

            if (resultsXMLPart == null)
            {
                throw new ArgumentException("xmlId not valid");
            }
        }

        /// <summary>
        /// Removes the content controls from both section-1 headers. Delete(true) also deletes the
        /// text inside each control, and the document body is not changed here.
        /// </summary>
        internal void ClearDocumentContents()
        {

            Microsoft.Office.Interop.Word.Range headerRange = this.Sections[1].Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages].Range;
            foreach (Microsoft.Office.Interop.Word.ContentControl cntrl in headerRange.ContentControls)
            {
                cntrl.Delete(true);
            }

            headerRange = this.Sections[1].Headers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
            foreach (Microsoft.Office.Interop.Word.ContentControl cntrl in headerRange.ContentControls)
            {
                cntrl.Delete(true);
            }

            this.Range(ref missing, ref missing).Collapse(ref missing);
        }

        /// <summary>
        /// Shows message in Word's application status bar.
        /// </summary>
        internal void SetStatusBar(String message)
        {

            this.Application.StatusBar = message;
        }
        /// <summary>
        /// Adds an empty part and then loads the XML from fileName into it, returning the new
        /// part's Id for SetCurrentXMLId. A null or empty file name adds no part and returns the
        /// empty string.
        /// </summary>
        internal String AddCustomXmlPartToDictionaryFromFile(String fileName)
        {
            String xmlId = "";
            if (!String.IsNullOrEmpty(fileName))
            {
                Microsoft.Office.Core.CustomXMLPart xmlPart =
                    this.CustomXMLParts.Add(null, missing);
                xmlPart.Load(fileName);
                xmlId = xmlPart.Id;
            }
            return xmlId;
        }
        #endregion
    }
}
