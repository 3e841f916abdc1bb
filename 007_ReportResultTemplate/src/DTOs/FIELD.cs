/*
 * Field node of the report model, whose string properties each mirror one place in the document's
 * custom XML part. Every setter stores the value, writes it through UpdateCustomNode at a path
 * built from XPath, and then raises PropertyChanged. XPath and Root must therefore be set before
 * these properties for the writes to reach the part.
 */
using ReportGeneratorTemplate.PageCreators;
using System.ComponentModel;

namespace ReportGeneratorTemplate.DTOs
{
    public class FIELD : Element
    {
        public FIELD() : base()
        {
        }

        private string mUnit = "";
        public string Unit
        {
            get
            {
                return mUnit;
            }
            set
            {
                mUnit = value;
                // The target is an attribute under the element at XPath: for XPath "/A/B" this
                // writes to "/A/B/@unit". The write and the notification happen on every set, even
                // when the value is unchanged.
                UpdateCustomNode(value, XPath + "/@unit");
                OnPropertyChanged(new PropertyChangedEventArgs("Unit"));
            }
        }

        private string mDatatype = "";
        public string Datatype
        {
            get
            {
                return mDatatype;
            }
            set
            {
                mDatatype = value;
                UpdateCustomNode(value, XPath + "/@datatype");
                OnPropertyChanged(new PropertyChangedEventArgs("Datatype"));
            }
        }

        private string mPrecision = "";
        public string Precision
        {
            get
            {
                return mPrecision;
            }
            set
            {
                mPrecision = value;
                UpdateCustomNode(value, XPath + "/@precision");
                OnPropertyChanged(new PropertyChangedEventArgs("Precision"));
            }
        }

        private string mWidth = "";
        public string Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
                UpdateCustomNode(value, XPath + "/@width");
                OnPropertyChanged(new PropertyChangedEventArgs("Width"));
            }
        }

        private string mValue = "";
        public string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
                // Value and Name pass the backing field rather than value, but both hold the same
                // string at this point.
                UpdateCustomNode(mValue, XPath + "/@value");
                OnPropertyChanged(new PropertyChangedEventArgs("Value"));
            }
        }


        private string mName = "";
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                UpdateCustomNode(mName, XPath + "/@name");
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        private string mDescription = "";
        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
                // Unlike the other properties, this one targets a DESCRIPTION child element, so
                // the element's text is replaced rather than an attribute.
                UpdateCustomNode(mDescription, XPath + "/DESCRIPTION");
                OnPropertyChanged(new PropertyChangedEventArgs("Description"));
            }
        }

        private bool mEnable = true;
        public bool Enable
        {
            get
            {
                return mEnable;
            }
            set
            {
                // Enable lives only on the object: it raises a change notice but writes nothing to
                // the custom XML part.
                mEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Enable"));
            }
        }

    }
}
