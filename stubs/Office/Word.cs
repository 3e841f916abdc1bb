// Stand-in for the Word interop (Microsoft.Office.Interop.Word). Word is a host program and is not here:
// these are plain objects with only the members that 007 uses, enough for its code to run without Word.
// Ranges keep their own text and positions; nothing is laid out or shown.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdPageNumberAlignment { wdAlignPageNumberLeft, wdAlignPageNumberRight }

    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary, wdHeaderFooterEvenPages }

    public enum WdContentControlType { wdContentControlText }

    public enum WdBreakType { wdPageBreak }

    public enum WdUnits { wdCharacter }

    public enum WdCollapseDirection { wdCollapseStart, wdCollapseEnd }

    public class Application
    {
        public Selection Selection { get; } = new Selection();

        public string StatusBar { get; set; }
    }

    public class Selection
    {
        public Range Range { get; set; } = new Range();

        public ContentControls ContentControls { get; } = new ContentControls();

        /// <summary>
        /// The unit is ignored: the count is added to the range's end as characters, with no bound,
        /// and comes back as given, while Word moves by the unit and returns how far it moved.
        /// </summary>
        public int Move(ref object unit, ref object count)
        {
            Range.Start = Range.End = Range.End + (int)count;
            return (int)count;
        }

        public void TypeParagraph()
        {
            Range.InsertParagraphAfter();
        }
    }

    public class Range
    {
        private string text = "";

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; End = Start + text.Length; }
        }

        public int Start { get; set; }

        public int End { get; set; }

        public ContentControls ContentControls { get; internal set; } = new ContentControls();

        public Range NextStoryRange { get; set; }

        public Fields Fields { get; } = new Fields();

        public void InsertAfter(string value)
        {
            text += value;
            End += value.Length;
        }

        public void InsertParagraphAfter()
        {
            InsertAfter("\r");
        }

        public void InsertBreak(ref object type)
        {
            InsertAfter("\f");
        }

        public void Collapse(ref object direction)
        {
            if (direction is WdCollapseDirection && (WdCollapseDirection)direction == WdCollapseDirection.wdCollapseEnd)
                Start = End;
            else
                End = Start;
            text = "";
        }
    }

    public class Fields
    {
        public int Update()
        {
            return 0;
        }
    }

    public class XMLMapping
    {
        /// <summary>
        /// Nothing is stored, so the control's text never follows the node, while Word keeps a
        /// mapped control and its node in step.
        /// </summary>
        public bool SetMapping(string xPath, string prefixMapping, CustomXMLPart source)
        {
            return source != null && source.DocumentElement.SelectSingleNode(xPath) != null;
        }
    }

    public class ContentControl
    {
        internal ContentControls Owner;

        public string Title { get; set; }

        public string Tag { get; set; }

        public XMLMapping XMLMapping { get; } = new XMLMapping();

        /// <summary>
        /// The argument is ignored and no text is removed, since a control here holds no range.
        /// </summary>
        public void Delete(bool deleteContents)
        {
            Owner.Remove(this);
        }
    }

    public class ContentControls : IEnumerable
    {
        private readonly List<ContentControl> controls = new List<ContentControl>();

        public int Count
        {
            get { return controls.Count; }
        }

        /// <summary>
        /// Type and range are ignored: the control sits at no position and adds no text, unlike
        /// Word, which places it over the range.
        /// </summary>
        public ContentControl Add(WdContentControlType type, ref object range)
        {
            var control = new ContentControl { Owner = this };
            controls.Add(control);
            return control;
        }

        internal void Remove(ContentControl control)
        {
            controls.Remove(control);
        }

        internal ContentControls Select(System.Predicate<ContentControl> match)
        {
            var selected = new ContentControls();
            selected.controls.AddRange(controls.FindAll(match));
            return selected;
        }

        public IEnumerator GetEnumerator()
        {
            return controls.ToArray().GetEnumerator();
        }
    }

    public class Cell
    {
        public Range Range { get; } = new Range();
    }

    // Word counts rows and cells from 1.
    public class Cells
    {
        private readonly Cell[] cells;

        internal Cells(int count)
        {
            cells = new Cell[count];
            for (int c = 0; c < count; c++) cells[c] = new Cell();
        }

        public Cell this[int index]
        {
            get { return cells[index - 1]; }
        }
    }

    public class Row
    {
        public Cells Cells { get; internal set; }
    }

    public class Rows
    {
        private readonly Row[] rows;

        internal Rows(int count, int columns)
        {
            rows = new Row[count];
            for (int r = 0; r < count; r++) rows[r] = new Row { Cells = new Cells(columns) };
        }

        public Row this[int index]
        {
            get { return rows[index - 1]; }
        }
    }

    public class Table
    {
        public string ID { get; set; }

        public Rows Rows { get; internal set; }
    }

    public class Tables
    {
        public Table Add(Range range, int numRows, int numColumns)
        {
            return new Table { Rows = new Rows(numRows, numColumns) };
        }
    }

    public class TableOfContents
    {
        public int Update()
        {
            return 0;
        }
    }

    public class TablesOfContents
    {
        private readonly List<TableOfContents> items = new List<TableOfContents>();

        public TableOfContents this[int index]
        {
            get { return items[index - 1]; }
        }

        public TableOfContents Add(Range range)
        {
            var toc = new TableOfContents();
            items.Add(toc);
            return toc;
        }
    }

    public class PageNumbers
    {
        /// <summary>
        /// Nothing is added and nothing is returned, where Word inserts a page number field.
        /// </summary>
        public void Add(ref object pageNumberAlignment, ref object firstPage)
        {
        }
    }

    public class HeaderFooter
    {
        public Range Range { get; } = new Range();

        public PageNumbers PageNumbers { get; } = new PageNumbers();
    }

    public class HeadersFooters
    {
        private readonly Dictionary<WdHeaderFooterIndex, HeaderFooter> items = new Dictionary<WdHeaderFooterIndex, HeaderFooter>();

        public HeaderFooter this[WdHeaderFooterIndex index]
        {
            get
            {
                HeaderFooter item;
                if (!items.TryGetValue(index, out item)) items[index] = item = new HeaderFooter();
                return item;
            }
        }
    }

    public class Section
    {
        public HeadersFooters Headers { get; } = new HeadersFooters();

        public HeadersFooters Footers { get; } = new HeadersFooters();
    }

    public class Sections
    {
        private readonly Section section = new Section();

        // One section: a new document has a single one.
        public Section this[int index]
        {
            get { return section; }
        }
    }

    public class Paragraph
    {
        public Range Range { get; internal set; }
    }

    public class Paragraphs
    {
        private readonly Range content;

        internal Paragraphs(Range content)
        {
            this.content = content;
        }

        public Paragraph Last
        {
            get { return new Paragraph { Range = new Range { Start = content.End, End = content.End } }; }
        }
    }
}
