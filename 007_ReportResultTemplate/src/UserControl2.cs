/*
 * Hosts the WPF UserControl1 through the designer-built ElementHost, then calls
 * setResultsCollection on it.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace ReportGeneratorTemplate
{
    public partial class UserControl2 : UserControl
    {
        public UserControl2()
        {
            InitializeComponent();
            userControl11.setResultsCollection();
        }
    }
}
