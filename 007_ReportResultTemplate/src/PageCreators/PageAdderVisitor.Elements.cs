/*
 * Fills report DTOs from the results XML. Each visit method locates its node by XPath through
 * XMLManager, and its return value reports whether the node was found. Only RESOURCE and TABLE
 * gain children here; the other node kinds accept the visit unchanged.
 */
using System.Xml.Linq;
using ReportGeneratorTemplate.DTOs;

namespace ReportGeneratorTemplate.PageCreators
{
    partial class PageAdderVisitor
    {
        public bool visitRESOURCE(RESOURCE resource)
        {
            // A missing node leaves the resource untouched, and false tells the caller the path
            // did not resolve.
            XElement element = XMLManager.SelectFromXPath(resource.XPath);
            if (element == null)
            {
                return false;
            }
            // Each child list is rebuilt from the element, with the current list and the
            // resource's Root passed in, and the result replaces the old list.
            resource.Informations = GetInformationsFromElement(element, resource.Informations, resource.Root);
            resource.Parameters = GetParametersFromElement(element, resource.Parameters, resource.Root);
            resource.Tables = GetTablesFromElement(element, resource.Tables, resource.Root);
            resource.Resources = GetResourcesFomElement(element, resource.Resources, resource.Root);

            return true;
        }

        public bool visitTABLE(TABLE table)
        {
            XElement element = XMLManager.SelectFromXPath(table.XPath);
            // Fields are replaced only when the node exists. Otherwise the table keeps its fields
            // and the visit returns false.
            if (element != null)
            {
                table.Fields = GetFieldsFromElement(element, table.Fields, table.Root);
            }
            return element != null;
        }

        // GROUP, INFO, PARAM, FIELD, TR and TD come whole with their table or parent: nothing is added below them.
        public bool visitGROUP(GROUP group)
        {
            return true;
        }

        public bool visitINFO(INFO info)
        {
            return true;
        }

        public bool visitPARAM(PARAM parm)
        {
            return true;
        }

        public bool visitFIELD(FIELD field)
        {
            return true;
        }

        public bool visitTR(TR tr)
        {
            return true;
        }

        public bool visitTD(TD td)
        {
            return true;
        }
    }
}
