/*
 * Table row model node whose cells are held as an ordered collection of TD.
 */
using ReportGeneratorTemplate.PageCreators;
using ReportGeneratorTemplate.Lists;

namespace ReportGeneratorTemplate.DTOs
{
    public class TR : Element
    {
        public TR() : base()
        {
        }

        public SObservableCollection<TD> TDs
        { get; set; }
    }
}
