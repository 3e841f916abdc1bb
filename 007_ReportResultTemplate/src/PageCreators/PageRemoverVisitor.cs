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
                XMLManager.Initialise(mNewFile);
            }
        }

        public bool visitINFO(ReportGeneratorTemplate.DTOs.INFO info)
        {
            bool deleted = false;
            deleted = info.DeleteNodeAndControls();
            return deleted;
        }

        public bool visitPARAM(ReportGeneratorTemplate.DTOs.PARAM parm)
        {
            bool deleted = false;
            deleted = parm.DeleteNodeAndControls();
            return deleted;
        }

        public bool visitRESOURCE(ReportGeneratorTemplate.DTOs.RESOURCE resource)
        {
            bool deleted = false;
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

            foreach (RESOURCE nested in resource.Resources.Reverse())
            {
                if (visitRESOURCE(nested))
                {
                    resource.Resources.Remove(nested);
                }
            }
            deleted = resource.DeleteNodeAndControls();
            return deleted;
        }

        public bool visitXDSET(ReportGeneratorTemplate.DTOs.XDSET xdset)
        {
            bool deleted = false;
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
            return deleted;
        }

        public bool visitGROUP(ReportGeneratorTemplate.DTOs.GROUP group)
        { 
            bool deleted = false;            
            return deleted;
        }

        public bool visitTABLE(ReportGeneratorTemplate.DTOs.TABLE table)
        {
            bool deleted = false;
            foreach (FIELD field in table.Fields.Reverse())
            {
                if (visitFIELD(field))
                {
                    table.Fields.Remove(field);
                }
            }

            foreach (TR tr in table.TRs.Reverse())
            {
                if (visitTR(tr))
                {
                    table.TRs.Remove(tr);
                }
            }
            deleted = table.DeleteNodeAndControls();
            return deleted;
        }

        public bool visitFIELD(ReportGeneratorTemplate.DTOs.FIELD field)
        {
            bool deleted = false;
            deleted = field.DeleteNodeAndControls();
            return deleted;
        }

        public bool visitTD(ReportGeneratorTemplate.DTOs.TD td)
        {
            bool deleted = false;
            deleted = td.DeleteNodeAndControls();
            return deleted;
        }

        public bool visitTR(ReportGeneratorTemplate.DTOs.TR tr)
        {
            bool deleted = false;
            foreach (TD td in tr.TDs.Reverse())
            {
                if (visitTD(td))
                {
                    tr.TDs.Remove(td);
                }
            }            
            deleted = tr.DeleteNodeAndControls();
            return deleted;
        }
    }
}
