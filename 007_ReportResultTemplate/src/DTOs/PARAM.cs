/*
 * Holds one parameter's unit, datatype, precision, width, value, name and description as bindable
 * strings. Each setter stores the new value, hands it to UpdateCustomNode with XPath plus the
 * matching step, and then raises PropertyChanged. XPath must therefore be set before any other
 * property; DTOCreationFactory.CreateParam does this by listing XPath first in its initializer.
 * Accept passes the instance to the visitor's visitPARAM.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using ReportGeneratorTemplate.PageCreators;

namespace ReportGeneratorTemplate.DTOs { 
    public class PARAM : Element
    {
        /// <summary>
        /// Every backing field starts as an empty string, so getters return "" rather than null
        /// until a value is set.
        /// </summary>
        private string mUnit = "";
        private string mDatatype = "";
        private string mPrecision = "";
        private string mWidth = "";
        private string mValue = "";
        private string mName = "";
        private string mDescription = "";

        public PARAM()
        {
        }

        public string Unit
        {
            get { return mUnit; }
            set
            {
                mUnit = value;
                // With XPath "/XDSET/RESOURCE[@name = "r1"]/PARAM[@name = "p1"]" the path given
                // here is that string followed by "/@unit".
                UpdateCustomNode(value, XPath + "/@unit");
                OnPropertyChanged(new PropertyChangedEventArgs("Unit"));
            }
        }

        public string Datatype
        {
            get { return mDatatype; }
            set
            {
                mDatatype = value;
                UpdateCustomNode(value, XPath + "/@datatype");
                OnPropertyChanged(new PropertyChangedEventArgs("Datatype"));
            }
        }

        public string Precision
        {
            get { return mPrecision; }
            set
            {
                mPrecision = value;
                UpdateCustomNode(value, XPath + "/@precision");
                OnPropertyChanged(new PropertyChangedEventArgs("Precision"));
            }
        }

        public string Width
        {
            get { return mWidth; }
            set
            {
                mWidth = value;
                UpdateCustomNode(value, XPath + "/@width");
                OnPropertyChanged(new PropertyChangedEventArgs("Width"));
            }
        }

        public string Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                UpdateCustomNode(value, XPath + "/@value");
                OnPropertyChanged(new PropertyChangedEventArgs("Value"));
            }
        }

        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                UpdateCustomNode(value, XPath + "/@name");
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        public string Description
        {
            get { return mDescription; }
            set
            {
                mDescription = value;
                // Unlike the other setters, the description goes to a DESCRIPTION child element,
                // not an attribute.
                UpdateCustomNode(value, XPath + "/DESCRIPTION");
                OnPropertyChanged(new PropertyChangedEventArgs("Description"));
            }
        }

        /// <summary>
        /// Double dispatch: the visitor picks its PARAM handling without a type test.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            visitor.visitPARAM(this);
        }
    }
}
