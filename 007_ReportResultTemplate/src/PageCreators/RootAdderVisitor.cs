/*
 * Walks the template tree from the XDSET down, setting Root on every element it reaches to the
 * XDSET, and binds each table cell to its column definition. visitTABLE stores the table's FIELD
 * collection in Fields. visitTR resets FieldIndex, and visitTD takes the field at FieldIndex and
 * then advances it, so the nth TD in a row is bound to the nth FIELD of the enclosing table. Every
 * visit returns true.
 */
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.Lists;

namespace ReportGeneratorTemplate.PageCreators
{    
    public class RootAdderVisitor : IVisitor
    {
        /// <summary>
        /// visitTABLE sets this before visiting any rows, and visitTD reads it, so calling visitTR
        /// or visitTD directly needs Fields assigned first.
        /// </summary>
        public SObservableCollection<FIELD> Fields { get; set; }
        
        public bool visitINFO(ReportGeneratorTemplate.DTOs.INFO info)
        {
            return true;
        }

        public bool visitPARAM(ReportGeneratorTemplate.DTOs.PARAM parm)
        {
            return true;
        }

        public bool visitRESOURCE(ReportGeneratorTemplate.DTOs.RESOURCE resource)
        {
            foreach (INFO info in resource.Informations)
            {
                info.Root = resource.Root;
                visitINFO(info);
            }

            foreach (PARAM param in resource.Parameters)
            {
                param.Root = resource.Root;
                visitPARAM(param);
            }

            foreach (TABLE table in resource.Tables)
            {
                table.Root = resource.Root;
                visitTABLE(table);
            }
            return true;
        }

        public bool visitTABLE(ReportGeneratorTemplate.DTOs.TABLE table)
        {
            Fields = table.Fields;

            foreach (FIELD field in table.Fields)
            {
                field.Root = table.Root;
                visitFIELD(field);
            }

            foreach (TR tr in table.TRs)
            {
                tr.Root = table.Root;
                visitTR(tr);
            }
            return true;
        }

        public bool visitXDSET(ReportGeneratorTemplate.DTOs.XDSET xdset)
        {
            // The XDSET is its own Root, and each level below copies Root from its parent, so the
            // same object is passed down unchanged.
            xdset.Root = xdset;

            foreach (INFO info in xdset.Information)
            {
                info.Root = xdset.Root;
                visitINFO(info);
            }
            foreach (RESOURCE resource in xdset.Resources)
            {
                resource.Root = xdset.Root;
                visitRESOURCE(resource);
            }
            return true;
        }

        public bool visitGROUP(ReportGeneratorTemplate.DTOs.GROUP group)
        {
            return true;
        }        

        public bool visitFIELD(ReportGeneratorTemplate.DTOs.FIELD field)
        {
            return true;
        }

        public  bool visitTD(ReportGeneratorTemplate.DTOs.TD td)
        {
            // Example: fields A, B, C and a row of two TDs give A, then B, leaving FieldIndex at
            // 2. A row with more TDs than fields throws ArgumentOutOfRangeException from the
            // collection indexer.
            td.Field = Fields[FieldIndex++];
            return true;
        }

        public int FieldIndex { get; set; }

        public bool visitTR(ReportGeneratorTemplate.DTOs.TR tr)
        {
            // Reset for each row, so every row starts again at the table's first FIELD.
            FieldIndex = 0;
            foreach (TD td in tr.TDs)
            {
                td.Root = tr.Root;
                visitTD(td);
            }
            return true;
        }
    }
}
