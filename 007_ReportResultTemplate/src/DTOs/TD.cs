/*
 * Table cell whose Value setter stores the text, writes it back to the custom XML node at XPath
 * through UpdateCustomNode, then raises a change notification; Field is kept out of serialization.
 */
using System.Xml.Serialization;
using ReportGeneratorTemplate.PageCreators;

namespace ReportGeneratorTemplate.DTOs
{
    public class TD : Element
    {
        string mValue ="";
        public TD()
        {
        }

        [XmlIgnore]
        public FIELD Field { get; set; }
        public string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
                UpdateCustomNode(value, XPath);
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Value"));
            }
        }
    }
}
