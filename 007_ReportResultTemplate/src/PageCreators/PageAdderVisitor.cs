/*
 * Merges the XML loaded into XMLManager into an existing XDSET tree, adding DTOs and matching
 * custom XML nodes for elements not yet present. visitXDSET starts at the root element and fills
 * information and resources; resources recurse into their infos, parameters, tables and nested
 * resources. Matching is by attribute values, so an element already represented keeps its DTO,
 * while every table element is rebuilt. Each new node is appended in the Word custom XML part
 * under its parent's absolute XPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.Extensions;
using System.Xml.Linq;
using ReportGeneratorTemplate.DocumentCreators;
using Word = Microsoft.Office.Interop.Word;
using ReportGeneratorTemplate.Factories;
using ReportGeneratorTemplate.Lists;

namespace ReportGeneratorTemplate.PageCreators
{
    partial class PageAdderVisitor : IVisitor
    {
        public bool visitXDSET(XDSET xdset)
        {
            XElement element = XMLManager.GetRootElement();
            // Infos are merged before resources, and the same root element feeds both.
            xdset.Information = GetInformationsFromElement(element, xdset.Information, xdset);

            xdset.Resources = GetResourcesFomElement(element, xdset.Resources, xdset);

            return true;
        }

        private SObservableCollection<RESOURCE> GetResourcesFomElement(XElement parent, SObservableCollection<RESOURCE> resources, XDSET xdset)
        {
            IEnumerable<XElement> elements = XMLManager.SelectAllResourcesFrom(parent);
            foreach (XElement resourceElement in elements)
            {
                RESOURCE resource = null;
                // Resources match by name. Exactly one match is updated in place recursively and
                // no match creates a new resource. Two or more same-named resources leave the
                // element unhandled.
                IEnumerable<RESOURCE> items = from a in resources where a.Name == resourceElement.Attribute("name").Value select a;
                if (items.Count() == 1)
                {
                    resource = items.First();
                    resource.Informations = GetInformationsFromElement(resourceElement, resource.Informations, xdset);
                    resource.Parameters = GetParametersFromElement(resourceElement, resource.Parameters, xdset);
                    resource.Tables = GetTablesFromElement(resourceElement, resource.Tables, xdset);
                    resource.Resources = GetResourcesFomElement(resourceElement, resource.Resources, xdset);
                }
                else if(items.Count()==0)
                {
                    resource = DTOCreationFactory.CreateResource(resourceElement, xdset);
                    // The new node is appended under the parent's path in the custom part
                    // identified by the root id, copying the subtree XMLManager finds at the
                    // resource's XPath.
                    AddNodeToCustomXML(parent, resource.XPath, resource.Root.Id);
                    resources.Add(resource);
                }

            }
            return resources;
        }


        private void AddNodeToCustomXML(XElement parentElement, string XPath, string id)
        {
            // The parent's XPath is taken from the in-memory XElement and reused inside the Word
            // part, so both trees must share the same shape for the lookup to hit.
            string selectFrom = parentElement.GetAbsoluteXPath();
            Microsoft.Office.Core.CustomXMLPart part = Globals.ThisDocument.CustomXMLParts.SelectByID(id);
            Microsoft.Office.Core.CustomXMLNode node = part.DocumentElement.SelectSingleNode(selectFrom);
            // AppendChildSubtree takes XML text, so the selected element is serialized with
            // ToString.
            node.AppendChildSubtree(XMLManager.SelectFromXPath(XPath).ToString());
            
        }

        private void RemoveNodeFromCustomXML(string XPath, string id)
        {
            Microsoft.Office.Core.CustomXMLPart part = Globals.ThisDocument.CustomXMLParts.SelectByID(id);
            // The XPath is evaluated against the document element of the part with this id, and
            // the node found there is deleted.
            Microsoft.Office.Core.CustomXMLNode node = part.DocumentElement.SelectSingleNode(XPath);
            node.Delete();
            
        }

        private SObservableCollection<INFO> GetInformationsFromElement(XElement parent, SObservableCollection<INFO> infos, XDSET xdset)
        {
            IEnumerable<XElement> elements = XMLManager.SelectAllInfosFrom(parent);
            foreach (XElement element in elements)
            {
                INFO info = null;
                // An info counts as present only when both name and value match, so a changed
                // value adds a second INFO beside the old one.
                IEnumerable<INFO> items = from a in infos where a.Name == XMLManager.SelectNameFromElement(element) && a.Value == XMLManager.SelectValueFromElement(element) select a;
                if (items.Count() == 0)
                {
                    info = DTOCreationFactory.CreateInfo(element, xdset);
                    AddNodeToCustomXML(parent, info.XPath, info.Root.Id);
                    infos.Add(info);
                }
            }
            return infos;
        }

        private SObservableCollection<PARAM> GetParametersFromElement(XElement parent, SObservableCollection<PARAM> parms, XDSET xdset)
        {
            IEnumerable<XElement> elements = XMLManager.SelectAllParamsFrom(parent);
            foreach (XElement element in elements)
            {
                PARAM param = null;
                // All seven attributes must match. Any difference, such as a new Value, yields a
                // new PARAM beside the existing one.
                IEnumerable<PARAM> items = from a in parms where 
                                               a.Description == XMLManager.SelectDescriptionFrom(element) &&
                                               a.Name == XMLManager.SelectNameFromElement(element) &&
                                               a.Datatype == XMLManager.SelectDatatypeFromElement(element) &&
                                               a.Precision == XMLManager.SelectPrecisionFromElement(element) &&
                                               a.Width == XMLManager.SelectWidthFromElement(element) &&
                                               a.Value == XMLManager.SelectValueFromElement(element) &&
                                               a.Unit == XMLManager.SelectUnitFromElement(element)
                                           select a;

                if (items.Count() == 1)
                {
                    param = items.First();
                }
                else if(items.Count() == 0)
                {
                    param = DTOCreationFactory.CreateParam(element, xdset);
                    AddNodeToCustomXML(parent, param.XPath, param.Root.Id);
                    parms.Add(param);
                }
                
            }
            return parms;
        }
        
        private SObservableCollection<TABLE> GetTablesFromElement(XElement parent, SObservableCollection<TABLE> tables, XDSET xdset)
        {
            IEnumerable<XElement> elements = XMLManager.SelectAllTablesFrom(parent);
            foreach (XElement element in elements)
            {
                TABLE table = null;
                IEnumerable<TABLE> items = from a in tables where 
                                               (a.Description == XMLManager.SelectDescriptionFrom(element) || a.Description == a.Name) &&
                                               a.Name == XMLManager.SelectNameFromElement(element)
                                           select a;
                
                if (items.Count() == 1)
                {
                    table = items.First();
                    // A single match is removed from the list and from the custom part before the
                    // replacement is created, so the table comes back with freshly built rows.
                    tables.Remove(table);
                    RemoveNodeFromCustomXML(table.XPath, xdset.Id);
                }
                table = DTOCreationFactory.CreateTable(element, xdset);
                // The rows come from the factory using the new table's Fields collection.
                table.TRs = DTOCreationFactory.GetTRsForTable(element, xdset, table.Fields);
                AddNodeToCustomXML(parent, table.XPath, table.Root.Id);
                    tables.Add(table);
                
            }
            return tables;
        }

        private SObservableCollection<TR> GetTRsForTable(XElement element, XDSET xdset, SObservableCollection<FIELD> fields)
        {
            SObservableCollection<TR> Trs = new SObservableCollection<TR>();
            
            foreach (XElement ele in XMLManager.SelectAllTRsFrom(element))
            {
                // A row is taken only when its IndexPosition equals the field count. For example,
                // with 3 fields only the row at position 3 is added.
                int index = ele.IndexPosition();
                int size = fields.Count;
                if (index == size)
                {
                    TR tr = DTOCreationFactory.CreateTR(element, ele, xdset, fields);
                    Trs.Add(tr);
                }
            }
            return Trs;
        }

        private SObservableCollection<TD> GetTdsForTable(XElement element, XDSET xdset, SObservableCollection<FIELD> fields)
        {
            SObservableCollection<TD> tds = new SObservableCollection<TD>();
            int index = 0;
            foreach (XElement ele in XMLManager.SelectAllTDFrom(element))
            {
                // Cells pair with fields by order: the first TD gets fields[0] and the second gets
                // fields[1], so there must be at least as many fields as TDs.
                TD td = DTOCreationFactory.CreateTD(ele, xdset, fields[index++]);
                tds.Add(td);
            }
            return tds;
        }

        private SObservableCollection<GROUP> GetGroupsFromElement(XElement parent, SObservableCollection<GROUP> grps, XDSET xdset)
        {
            IEnumerable<XElement> elements = XMLManager.SelectAllGroupsFrom(parent);
            foreach (XElement element in elements)
            {

            }
            return grps;
        }
       
        
        private SObservableCollection<FIELD> GetFieldsFromElement(XElement parent, SObservableCollection<FIELD> fields, XDSET xdset)
        {
            foreach (XElement element in XMLManager.SelectAllFieldsFrom(parent))
            {
                // Only elements whose IndexPosition exceeds the current count are added. With 2
                // fields, an element at position 2 is skipped and one at 3 is added, which raises
                // the count to 3 for the next check.
                int index = element.IndexPosition();
                int size = fields.Count;
                if (index > size)
                {
                    FIELD field = DTOCreationFactory.CreateField(element, xdset);
                    AddNodeToCustomXML(parent, field.XPath, field.Root.Id);
                    fields.Add(field);
                }                
            } 
            return fields;
        }

        private string GetDescriptionFormElement(XElement element)
        {
            // Returns the description XMLManager reads from the element.
            return XMLManager.SelectDescriptionFrom(element);
        }
    }
}
