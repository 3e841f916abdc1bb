/*
 * A window that shows a paginated document in its _viewer control; the Document property passes
 * straight through to that viewer.
 */
using System.Windows;
using System.Windows.Documents;

namespace GraphViewer.Print
{
    /// <summary>
    /// Interaction logic for PrintPreview.xaml
    /// </summary>
    public partial class PrintPreview : Window
    {
        public PrintPreview()
        {
            InitializeComponent();
        }

        public IDocumentPaginatorSource Document
        {
            get
            {
                return _viewer.Document;
            }
            set
            {
                _viewer.Document = value;
            }
        }
    }
}
