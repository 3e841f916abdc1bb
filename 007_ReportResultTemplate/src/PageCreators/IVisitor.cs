/*
 * Double-dispatch contract: each DTO type's Accept calls its matching visit method, letting
 * separate visitors process document content per node type.
 */
using System;
using ReportGeneratorTemplate.DTOs;

namespace ReportGeneratorTemplate.PageCreators
{
    public interface IVisitor
    {
        Boolean visitINFO(INFO info);

        Boolean visitPARAM(PARAM parm);

        Boolean visitRESOURCE(RESOURCE resource);

        Boolean visitTABLE(TABLE table);

        Boolean visitXDSET(XDSET xdset);
        Boolean visitGROUP(GROUP group);
        Boolean visitFIELD(FIELD field);
        Boolean visitTD(TD td);
        Boolean visitTR(TR tr);
    }
}
