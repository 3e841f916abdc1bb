using System.Xml.Linq;
using ReportGeneratorTemplate.DTOs;

namespace ReportGeneratorTemplate.PageCreators
{
    partial class PageAdderVisitor
    {
        public bool visitRESOURCE(RESOURCE resource)
        {
            XElement element = XMLManager.SelectFromXPath(resource.XPath);
            if (element == null)
            {
                return false;
            }
            resource.Informations = GetInformationsFromElement(element, resource.Informations, resource.Root);
            resource.Parameters = GetParametersFromElement(element, resource.Parameters, resource.Root);
            resource.Tables = GetTablesFromElement(element, resource.Tables, resource.Root);
            resource.Resources = GetResourcesFomElement(element, resource.Resources, resource.Root);

            return true;
        }

        public bool visitTABLE(TABLE table)
        {
            XElement element = XMLManager.SelectFromXPath(table.XPath);
            if (element == null)
            {
                return false;
            }
            table.Fields = GetFieldsFromElement(element, table.Fields, table.Root);
            table.Groups = GetGroupsFromElement(element, table.Groups, table.Root);

            return true;
        }

        public bool visitGROUP(GROUP group)
        {
            XElement element = XMLManager.SelectFromXPath(group.XPath);
            if (element == null)
            {
                return false;
            }
            group.Parameters = GetParametersFromElement(element, group.Parameters, group.Root);
            group.Fields = GetFieldsFromElement(element, group.Fields, group.Root);
            group.Groups = GetGroupsFromElement(element, group.Groups, group.Root);

            return true;
        }

        // INFO, PARAM, FIELD, TR and TD come whole with their parent: nothing is added below them.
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
