/*
 * Turns an XDSET XML tree into the bindable DTO tree by recursive descent. CreateXdset collects
 * the root's resources and infos, and CreateResource recurses into infos, parameters, tables and
 * nested resources. Tables and groups collect fields and groups, and table rows are built last so
 * each cell can be paired with its field. XMLManager selects child nodes and reads values, while
 * this class wires the results together. Every DTO gets its absolute XPath from GetAbsoluteXPath
 * and a Root reference to the single XDSET object passed down from CreateXdset.
 */
using System;
using System.Xml.Linq;
using ReportGeneratorTemplate.DTOs;
using ReportGeneratorTemplate.Extensions;
using ReportGeneratorTemplate.Lists;

namespace ReportGeneratorTemplate.Factories
{
    public static class DTOCreationFactory
    {
        /// <summary>
        /// Erstellt ein XDSET-Document.
        /// XDSET hat RESOURCE | INFORMATION Sequenz.
        /// RESOURCE und INFORMATION Element werden von ihrem entsprechende Methode erstellt.
        /// In diese von INFORMATION und RESOURCE erstellten XDSET wird dann eingefügt.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="id"></param>
        /// <param name="fileName"></param>
        public static XDSET CreateXdset(XElement root, string id, string fileName)
        {
            // The xdset is handed to the child builders before its own XPath, Name and Description
            // are set; children store the reference, so they see those later assignments through
            // Root.
            XDSET xdset = new XDSET();

            // Id ist eine von Aktiv X zugegeben Id.
            xdset.Id = id;
            // RESOURCEs eine von XDSET.
            xdset.Resources = GetResourcesFomElement(root, xdset);
            // INFO eine von XDSET
            xdset.Information = GetInformationsFromElement(root, xdset);
            // absoluter XPath
            xdset.XPath = root.GetAbsoluteXPath();
            // Name des XDSET
            xdset.Name = fileName;
            // Description des Documentes.
            xdset.Description = GetDescriptionFormElement(root);

            // Pointing the top object at itself lets code reach the XDSET through Root from any
            // DTO, this one included.
            xdset.Root = xdset;

            return xdset;
        }

        public static RESOURCE CreateResource(XElement element, XDSET xdset)
        {
            
            // A RESOURCE element without a name attribute makes the Name line throw
            // NullReferenceException. Nested resources are built depth-first within this
            // initializer, so a resource's whole subtree is complete when it is returned.
            RESOURCE resource = new RESOURCE
            {
                XPath = element.GetAbsoluteXPath(),
                Name = element.Attribute("name").Value,
                Description = GetDescriptionFormElement(element),
                Informations = GetInformationsFromElement(element, xdset),
                Parameters = GetParametersFromElement(element, xdset),
                Tables = GetTablesFromElement(element, xdset),
                Resources = GetResourcesFomElement(element, xdset),
                Root = xdset
            };

            return resource;
        }

        public static INFO CreateInfo(XElement element, XDSET xdset)
        {
            INFO info = new INFO
            {
                XPath = element.GetAbsoluteXPath(),
                Name = XMLManager.SelectNameFromElement(element),
                Value = XMLManager.SelectValueFromElement(element),
                Root = xdset
            };

            return info;
        }

        public static PARAM CreateParam(XElement element, XDSET xdset)
        {
            // XPath comes first in the initializer so each later PARAM setter already finds the
            // element path when it passes XPath plus an attribute step to UpdateCustomNode.
            var param = new PARAM
            {
                XPath = element.GetAbsoluteXPath(),
                Description = GetDescriptionFormElement(element),
                Name = XMLManager.SelectNameFromElement(element),
                Datatype = XMLManager.SelectDatatypeFromElement(element),
                Precision = XMLManager.SelectPrecisionFromElement(element),
                Width = XMLManager.SelectWidthFromElement(element),
                Value = XMLManager.SelectValueFromElement(element),
                Unit = XMLManager.SelectUnitFromElement(element),
                Root = xdset
            };

            return param;
        }

        public static TABLE CreateTable(XElement element, XDSET xdset)
        {
            // TRs are not filled here; GetTablesFromElement adds them afterwards from
            // table.Fields, so calling this method directly leaves TRs unassigned.
            var table = new TABLE
            {
                XPath = element.GetAbsoluteXPath(),
                Name = XMLManager.SelectNameFromElement(element),
                Fields = GetFieldsFromElement(element, xdset),
                Groups = GetGroupsFromElement(element, xdset),
                Root = xdset
            };

            string tableDescription = GetDescriptionFormElement(element);

            // A missing or empty description falls back to the name: a table named "t1" without
            // DESCRIPTION gets Description "t1".
            if (!String.IsNullOrEmpty(tableDescription))
            {
                table.Description = tableDescription;
            }
            else
            {
                table.Description = table.Name;
            }

            return table;
        }

        /// <summary>
        /// Cells come from the row element trEle, each matched to the field at the same position.
        /// </summary>
        public static TR CreateTR(XElement element, XElement trEle, XDSET xdset, SObservableCollection<FIELD> fields)
        {
            var tr = new TR
            {
                XPath = trEle.GetAbsoluteXPath(),
                TDs = GetTdsForTable(trEle, xdset, fields),
                Root = xdset
            };

            return tr;
        }

        public static TD CreateTD(XElement tdelement, XDSET xdset, FIELD field)
        {

            // XElement.Value concatenates all descendant text, so nested markup in a TD is
            // flattened into one string. Field links the cell to its column definition, whose
            // Enable flag the page visitor checks.
            var td = new TD
            {
                XPath = tdelement.GetAbsoluteXPath(),
                Field = field,
                Value = tdelement.Value,
                Root = xdset
            };

            return td;
        }

        public static GROUP CreateGROUP(XElement element, XDSET xdset)
        {
            // Groups may hold groups, so this recurses through GetGroupsFromElement and also
            // gathers fields and parameters.
            var group = new GROUP
            {
                XPath = element.GetAbsoluteXPath(),
                Name = XMLManager.SelectNameFromElement(element),
                Description = GetDescriptionFormElement(element),
                Fields = GetFieldsFromElement(element, xdset),
                Groups = GetGroupsFromElement(element, xdset),
                Parameters = GetParametersFromElement(element, xdset),
                Root = xdset
            };

            return group;
        }

        private static SObservableCollection<RESOURCE> GetResourcesFomElement(XElement root, XDSET xdset)
        {

            // Each Get helper builds a new collection in the order XMLManager returns nodes; a
            // selection with no nodes yields an empty collection.
            var resourceCollection = new SObservableCollection<RESOURCE>();

            var resourcesNodes = XMLManager.SelectAllResourcesFrom(root);

            foreach (var resourcesnode in resourcesNodes)
            {

                RESOURCE resource = CreateResource(resourcesnode, xdset);
                resourceCollection.Add(resource);
            }

            return resourceCollection;
        }

        private static SObservableCollection<INFO> GetInformationsFromElement(XElement parent, XDSET xdset)
        {

            var infoCollection = new SObservableCollection<INFO>();

            var infoNodes = XMLManager.SelectAllInfosFrom(parent);

            foreach (var infonode in infoNodes)
            {

                INFO info = CreateInfo(infonode, xdset);
                infoCollection.Add(info);
            }

            return infoCollection;
        }

        private static SObservableCollection<PARAM> GetParametersFromElement(XElement parent, XDSET xdset)
        {

            var parameterCollection = new SObservableCollection<PARAM>();

            var paramNodes = XMLManager.SelectAllParamsFrom(parent);

            foreach (var paramNode in paramNodes)
            {

                PARAM param = CreateParam(paramNode, xdset);
                parameterCollection.Add(param);
            }

            return parameterCollection;
        }

        private static SObservableCollection<TABLE> GetTablesFromElement(XElement parent, XDSET xdset)
        {

            var tableCollection = new SObservableCollection<TABLE>();

            var tableNodes = XMLManager.SelectAllTablesFrom(parent);

            foreach (var tableNode in tableNodes)
            {
                TABLE table = CreateTable(tableNode, xdset);
                // Rows are built after CreateTable because they need table.Fields to pair each
                // cell with its column.
                table.TRs = GetTRsForTable(tableNode, xdset, table.Fields);
                tableCollection.Add(table);
            }

            return tableCollection;
        }

        /// <summary>
        /// Each TR node under element becomes a TR whose cells are paired with the given fields.
        /// </summary>
        public static SObservableCollection<TR> GetTRsForTable(XElement element, XDSET xdset, SObservableCollection<FIELD> fields)
        {

            var trCollection = new SObservableCollection<TR>();

            var trNodes = XMLManager.SelectAllTRsFrom(element);

            foreach (var trNode in trNodes)
            {

                TR tr = CreateTR(element, trNode, xdset, fields);
                trCollection.Add(tr);
            }

            return trCollection;
        }

        private static SObservableCollection<TD> GetTdsForTable(XElement element, XDSET xdset, SObservableCollection<FIELD> fields)
        {

            var tdCollection = new SObservableCollection<TD>();

            var tdNodes = XMLManager.SelectAllTDFrom(element);
            // i pairs the n-th TD with the n-th field: cells must not outnumber fields, while
            // fewer cells leave trailing fields without a cell. Example: three fields and two TDs
            // pair TD1 with field 1 and TD2 with field 2.
            int i = 0;

            foreach (var tdNode in tdNodes)
            {

                TD td = CreateTD(tdNode, xdset, fields[i++]);
                tdCollection.Add(td);
            }

            return tdCollection;
        }

        private static SObservableCollection<GROUP> GetGroupsFromElement(XElement parent, XDSET xdset)
        {

            var groupCollection = new SObservableCollection<GROUP>();

            var groupNodes = XMLManager.SelectAllGroupsFrom(parent);

            foreach (var groupNode in groupNodes)
            {

                GROUP group = CreateGROUP(groupNode, xdset);
                groupCollection.Add(group);
            }

            return groupCollection;
        }

        public static FIELD CreateField(XElement element, XDSET xdset)
        {

            // Every field starts enabled; the page visitor adds a table column only for enabled
            // fields and skips cells whose field is disabled.
            var field = new FIELD
            {
                Root = xdset,
                XPath = element.GetAbsoluteXPath(),
                Enable = true,
                Datatype = XMLManager.SelectDatatypeFromElement(element),
                Description = GetDescriptionFormElement(element),
                Name = XMLManager.SelectNameFromElement(element),
                Precision = XMLManager.SelectPrecisionFromElement(element),
                Width = XMLManager.SelectWidthFromElement(element),
                Value = XMLManager.SelectValueFromElement(element),
                Unit = XMLManager.SelectUnitFromElement(element)
            };

            return field;
        }

        private static SObservableCollection<FIELD> GetFieldsFromElement(XElement parent, XDSET xdset)
        {

            var fieldCollection = new SObservableCollection<FIELD>();

            var fieldNodes = XMLManager.SelectAllFieldsFrom(parent);

            foreach (var fieldNode in fieldNodes)
            {

                FIELD field = CreateField(fieldNode, xdset);
                fieldCollection.Add(field);
            }

            return fieldCollection;
        }

        /// <summary>
        /// Keeps description lookup in one place for every DTO type built here.
        /// </summary>
        private static string GetDescriptionFormElement(XElement element)
        {

            return XMLManager.SelectDescriptionFrom(element);
        }
    }
}
