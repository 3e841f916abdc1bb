/*
 * Walks the loaded template tree depth first to delete elements. Each visit first deletes its
 * children, drops from the parent's collection every child whose DeleteNodeAndControls reports
 * true, and then returns the result of deleting its own node. visitXDSET and visitGROUP return
 * false, so the XDSET's own node is not deleted by this walk and groups are left alone. Setting
 * NewFile reloads XMLManager.Document from that file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportGeneratorTemplate.DTOs;

namespace ReportGeneratorTemplate.PageCreators
{
    public class PageRemoverVisitor : IVisitor
    {
        private string mNewFile = "";
        public string NewFile
        {
            get 
            {
                return mNewFile; 
            }
            set
            {
                mNewFile = value;
                // This setter has a side effect: assigning a path parses that file into
                // XMLManager's static Document and namespace, which every XMLManager query then
                // reads.
                XMLManager.Initialise(mNewFile);
            }
        }

        public bool visitINFO(ReportGeneratorTemplate.DTOs.INFO info)
        {
            return info.DeleteNodeAndControls();
        }

        public bool visitPARAM(ReportGeneratorTemplate.DTOs.PARAM parm)
        {
            return parm.DeleteNodeAndControls();
        }

        public bool visitRESOURCE(ReportGeneratorTemplate.DTOs.RESOURCE resource)
        {
            // Iterating a reversed copy lets Remove run inside the loop without breaking the
            // enumeration, and children are handled last to first. A child whose deletion reports
            // false stays in the list.
            foreach (INFO info in resource.Informations.Reverse())
            {
                if (visitINFO(info))
                {
                    resource.Informations.Remove(info);
                }
            }

            foreach (PARAM param in resource.Parameters.Reverse())
            {
                if (visitPARAM(param))
                {
                    resource.Parameters.Remove(param);
                }
            }

            foreach (TABLE table in resource.Tables.Reverse())
            {
                if (visitTABLE(table))
                {
                    resource.Tables.Remove(table);
                }
            }

            // Nested resources recurse through this same method, so a whole subtree is cleared
            // from the bottom up before this resource deletes its own node.
            foreach (RESOURCE nested in resource.Resources.Reverse())
            {
                if (visitRESOURCE(nested))
                {
                    resource.Resources.Remove(nested);
                }
            }
            // The resource's own deletion runs even when some children could not be removed, and
            // its result decides whether the caller drops this resource.
            return resource.DeleteNodeAndControls();
        }

        public bool visitXDSET(ReportGeneratorTemplate.DTOs.XDSET xdset)
        {
            foreach (INFO info in xdset.Information.Reverse())
            {
                if (visitINFO(info))
                {
                    xdset.Information.Remove(info);
                }
            }

            foreach (RESOURCE resource in xdset.Resources.Reverse())
            {
                if (visitRESOURCE(resource))
                {
                    xdset.Resources.Remove(resource);
                }
            }
            // Only the INFO and RESOURCE children are deleted here; the XDSET itself is always
            // reported as kept.
            return false;
        }

        public bool visitGROUP(ReportGeneratorTemplate.DTOs.GROUP group)
        { 
            return false;
        }

        public bool visitTABLE(ReportGeneratorTemplate.DTOs.TABLE table)
        {
            foreach (FIELD field in table.Fields.Reverse())
            {
                if (visitFIELD(field))
                {
                    table.Fields.Remove(field);
                }
            }

            // Each row deletes its TD cells through visitTR before deleting itself, and only then
            // does the table delete its own node.
            foreach (TR tr in table.TRs.Reverse())
            {
                if (visitTR(tr))
                {
                    table.TRs.Remove(tr);
                }
            }
            return table.DeleteNodeAndControls();
        }

        public bool visitFIELD(ReportGeneratorTemplate.DTOs.FIELD field)
        {
            return field.DeleteNodeAndControls();
        }

        public bool visitTD(ReportGeneratorTemplate.DTOs.TD td)
        {
            return td.DeleteNodeAndControls();
        }

        public bool visitTR(ReportGeneratorTemplate.DTOs.TR tr)
        {
            foreach (TD td in tr.TDs.Reverse())
            {
                if (visitTD(td))
                {
                    tr.TDs.Remove(td);
                }
            }            
            return tr.DeleteNodeAndControls();
        }
    }
}
