/*
 * Holds one name/value element of the template. Each setter stores the text, then calls
 * UpdateCustomNode with XPath plus the attribute path, such as /@name or /@value, and then raises
 * PropertyChanged for that property. Accept double-dispatches to the visitor's visitINFO.
 */
using ReportGeneratorTemplate.PageCreators;

namespace ReportGeneratorTemplate.DTOs
{
    public class INFO : Element
    {
        private string mName = "";
        private string mValue = "";

        public INFO() : base() { }

        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                UpdateCustomNode(value, XPath + "/@name");
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Name"));
            }
        }

        public string Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                UpdateCustomNode(value, XPath + "/@value");
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Value"));
            }
        }

        public override void Accept(IVisitor visitor)
        {
            visitor.visitINFO(this);
        }

    }
}
