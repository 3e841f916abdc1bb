/*
 * Contract for report nodes tied by XPath to an XDSET root's XML: they update or delete that node
 * and accept visitors.
 */
using ReportGeneratorTemplate.PageCreators;
using Word = Microsoft.Office.Interop.Word;

namespace ReportGeneratorTemplate.DTOs
{
    public interface IElement
    {

        string XPath { get; set; }

        XDSET Root { get; set; }

        void UpdateCustomNode(string value, string xpath);

        void DeleteCustomNode();

        bool DeleteNodeAndControls();

        void Accept(IVisitor visitor);
    }
}
