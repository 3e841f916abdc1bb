/*
 * Refreshes an already built report model from a new XML results file. Setting NewFile loads that
 * file into XMLManager. Each visit method then looks up its element's XPath there and copies
 * attributes and DESCRIPTION text onto the model object, descending from XDSET through resources
 * into tables, fields, rows and cells. Where the model's setters write through, as FIELD's do,
 * these assignments also update the document's custom XML part.
 */
using System;
using System.Xml.Linq;
using System.Windows;
using ReportGeneratorTemplate.DTOs;


namespace ReportGeneratorTemplate.PageCreators
{
    public class PageUpdaterVisitor : IVisitor
    {

        public bool visitINFO(ReportGeneratorTemplate.DTOs.INFO info)
        {
            // An XPath absent from the new file leaves the object untouched. Each attribute is
            // copied only if present, so a missing one keeps its old value.
            XElement node = XMLManager.SelectFromXPath(info.XPath);
            if (node != null)
            {
                if( node.Attribute("name") != null)
                    info.Name = node.Attribute("name").Value;
                if( node.Attribute("value") != null)
                    info.Value = node.Attribute("value").Value;                
            }
            return true;
        }

        public bool visitPARAM(ReportGeneratorTemplate.DTOs.PARAM parm)
        {
            XElement node = XMLManager.SelectFromXPath(parm.XPath);
            if (node != null)
            {
                // The description is a DESCRIPTION child element of the parameter and is trimmed
                // here, whereas resources, tables and fields keep its whitespace.
                XElement descrNode = XMLManager.SelectFromXPath(parm.XPath + "/DESCRIPTION");
                if (node.Attribute("name") != null)
                    parm.Name = node.Attribute("name").Value;
                if (node.Attribute("value") != null)
                    parm.Value = node.Attribute("value").Value;
                if (node.Attribute("datatype") != null)
                    parm.Datatype = node.Attribute("datatype").Value;
                if (node.Attribute("precision") != null)
                    parm.Precision = node.Attribute("precision").Value;
                if (node.Attribute("unit") != null)
                    parm.Unit = node.Attribute("unit").Value;
                if (node.Attribute("width") != null)
                    parm.Width = node.Attribute("width").Value;
                if (descrNode != null)
                    parm.Description = descrNode.Value.Trim();

            }
            return true;
        }

        public bool visitRESOURCE(ReportGeneratorTemplate.DTOs.RESOURCE resource)
        {
            XElement node = XMLManager.SelectFromXPath(resource.XPath);
            if (node != null)
            {
                XElement descrNode = XMLManager.SelectFromXPath(resource.XPath + "/DESCRIPTION");
                if (descrNode != null)
                    resource.Description = descrNode.Value;
                if (node.Attribute("name") != null)
                    resource.Name = node.Attribute("name").Value;
                // Children are visited only when the resource's own node exists in the new file. A
                // resource absent from the file leaves its whole subtree unchanged.
                foreach (ReportGeneratorTemplate.DTOs.INFO info in resource.Informations)
                {
                    visitINFO(info);
                }
                foreach (ReportGeneratorTemplate.DTOs.PARAM param in resource.Parameters)
                {
                    visitPARAM(param);
                }
                foreach (ReportGeneratorTemplate.DTOs.TABLE t in resource.Tables)
                {
                    visitTABLE(t);
                }
                foreach (ReportGeneratorTemplate.DTOs.RESOURCE r in resource.Resources)
                {
                    visitRESOURCE(r);
                }
            }
            return true;
        }

        public bool visitTABLE(ReportGeneratorTemplate.DTOs.TABLE table)
        {
            // Tables follow the resource pattern: when the node is missing, their fields and rows
            // are not visited.
            XElement node = XMLManager.SelectFromXPath(table.XPath);
            if (node != null)
            {
                XElement descrNode = XMLManager.SelectFromXPath(table.XPath + "/DESCRIPTION");
                if (descrNode != null)
                    table.Description = descrNode.Value;
                if (node.Attribute("name") != null)
                    table.Name = node.Attribute("name").Value;
                foreach (ReportGeneratorTemplate.DTOs.FIELD f in table.Fields)
                {
                    visitFIELD(f);
                }
                // Rows carry no data of their own, so visitTR only forwards to each cell.
                foreach (ReportGeneratorTemplate.DTOs.TR tr in table.TRs)
                {
                    visitTR(tr);
                }
            }
            return true;
        }

        public bool visitXDSET(ReportGeneratorTemplate.DTOs.XDSET xdset)
        {
            // NewFile must already be set, because its setter is what loads the file that every
            // later lookup reads. The report name becomes that file path.
            xdset.Name = NewFile;
            xdset.Description =  XMLManager.SelectDescriptionFrom(XMLManager.GetRootElement());

            // UpDate Information
            foreach (ReportGeneratorTemplate.DTOs.INFO info in xdset.Information)
            {
                // Information entries with an empty Value are skipped and keep what they had.
                if (!string.IsNullOrEmpty(info.Value))
                {
                    visitINFO(info);
                }
            }
            // UpDate Ressource
            foreach(ReportGeneratorTemplate.DTOs.RESOURCE r in xdset.Resources)
            {
                visitRESOURCE(r);
            }
            return true;
        }


        public string NewFile
        {
            get
            {
                return _NewFile;
            }
            set
            {
                _NewFile = value;
                // Every assignment reloads XMLManager, so it has to happen before any visit call.
                XMLManager.Initialise(_NewFile);
            }
        }
        private string _NewFile = "";

        public bool visitGROUP(DTOs.GROUP group)
        {
            throw new NotSupportedException();
        }

        public bool visitFIELD(DTOs.FIELD field)
        {
            XElement node = XMLManager.SelectFromXPath(field.XPath);
            if (node != null)
            {
                XElement descrNode = XMLManager.SelectFromXPath(field.XPath + "/DESCRIPTION");
                if (node.Attribute("name") != null)
                    field.Name = node.Attribute("name").Value;
                if (node.Attribute("value") != null)
                    field.Value = node.Attribute("value").Value;
                if (node.Attribute("datatype") != null)
                    field.Datatype = node.Attribute("datatype").Value;
                if (node.Attribute("precision") != null)
                    field.Precision = node.Attribute("precision").Value;
                if (node.Attribute("unit") != null)
                    field.Unit = node.Attribute("unit").Value;
                if (node.Attribute("width") != null)
                    field.Width = node.Attribute("width").Value;
                if (descrNode != null)
                    field.Description = descrNode.Value;                
            }
            return true;
        }

        public bool visitTD(DTOs.TD td)
        {
            XElement node = XMLManager.SelectFromXPath(td.XPath);
            if (node != null)
            {
                // A cell takes the element's whole text content, which includes the text of any
                // nested elements.
                td.Value = node.Value;
            }
            return true;
        }

        public bool visitTR(DTOs.TR tr)
        {
            foreach (ReportGeneratorTemplate.DTOs.TD td in tr.TDs)
            {
                visitTD(td);
            }
            return true;
        }

    }
}
